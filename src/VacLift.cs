/*
 * Holds a lift's state and carries the player to a target. UseLift sets INUSE, puts rbPhysics into
 * lift mode and starts MotionLift. MotionLift moves the player in a straight line at liftSpeed,
 * then leaves lift mode, sets ON and lets the inventory open again. Other scripts gate their
 * prompts on the state returned by GetVacuumState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VacLift : MonoBehaviour {

    public enum VacuumStatus { OFF, ON, INUSE, PoweringUp};

    [SerializeField]
    VacuumStatus StartState = VacuumStatus.OFF;
    [SerializeField]
    float liftSpeed = 2f;

    private IEnumerator MotionLift(Transform target, Vector3 startPos)
    {
        Vector3 targetVec = target.position;
        // Both ends are pinned to z = -1.5, so the move happens only in the XY plane.
        startPos.z = -1.5f;
        targetVec.z = -1.5f;
        float distance = Vector3.Distance(targetVec, startPos);
        // Duration is distance over speed. For 6 units at speed 2, that is 3 s. At zero distance
        // the loop is skipped and the lift finishes at once.
        float t = distance / liftSpeed;
        float maxT = t;
        float amount = 0;
        while (t > 0)
        {
            amount = 1.0f - (1.0f / maxT) * t;
            PlayerInfo._PI.transform.position = Vector3.Lerp(startPos, targetVec, amount);

            t = t - Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        rbPhysics._rb.LeaveLiftMode();
        StartState = VacuumStatus.ON;
        CanvasInventory._CVI.SetInvetoryCanBeOpened(true);
    }

    public VacuumStatus GetVacuumState()
    {
        return StartState;
    }

    public void TurnOnLift()
    {
        StartState = VacuumStatus.ON;
    }

    public void PowerUpLift()
    {
        StartState = VacuumStatus.PoweringUp;
    }

    /// <summary>
    /// INUSE makes VacPads ignore enter, exit and activation until MotionLift sets ON again.
    /// </summary>
    public void UseLift(Transform target)
    {
        StartState = VacuumStatus.INUSE;
        DOCanvas._DO.FadeOut();
        rbPhysics._rb.SetVacuumLiftMode();
        StartCoroutine(MotionLift(target, PlayerInfo._PI.transform.position));
    }
}
