/*
 * Lifts a small platform with the player aboard. ActivateLift stores the seat and hands the player
 * to Shuffle; ReturnFromShuffle, once called, locks the inventory, seats the player, plays sound 0
 * and starts the climb. The platform moves from EndPos to TopPos at one unit per second. The sound
 * then stops, and controls come back only if the player is still in the FinalLifts status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmallPlatformLifter : SoundBase {

    public enum States { Down, Up }
    States currentLiftState;

    [SerializeField]
    private Transform TopPos;
    [SerializeField]
    private Transform EndPos;

    Transform seat;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    public void ActivateLift(Transform seatPosition) {
        seat = seatPosition;
        Shuffle._shuffle.ShuffleTowards(seatPosition.position,this);
    }//ActivateLift

    public void ReturnFromShuffle() {
        DisableControls();
        Play(0);
        StartCoroutine(rotateLift());
    }//ReturnFromShuffle

    private void DisableControls() {
        CanvasInventory._CVI.SetInvetoryCanBeOpened(false);
        rbPhysics._rb.SetFinalLift(seat);
    }//DisableControls

    private void EnableControls() {
        rbPhysics._rb.LeaveFinalLift();
        CanvasInventory._CVI.SetInvetoryCanBeOpened(true);
    }//EnableControls

    private bool LiftPosition() {
        //Right Position reached
        return true;
    }//LiftPosition

    private IEnumerator rotateLift() {
        float amount = 0;

        Vector3 vTop = TopPos.position;
        Vector3 vBottom = EndPos.position;

        // Duration equals distance at one unit per second, so a 3-unit climb takes 3 s.
        float t = Vector3.Distance(vTop,vBottom);
        t = t / 1f;
        float tmax = t;

        // amount reaches 1 once t drops to 0 or below, and Lerp clamps, so the last step places
        // the platform exactly on TopPos and marks it Up.
        while (amount < 1) {
            amount = 1 - 1f / tmax * (t);
            transform.position = Vector3.Lerp(vBottom, vTop, amount);

            if (amount >= 1) {
                currentLiftState = States.Up;
            }

            t -= Time.deltaTime;
            yield return wfu;
        }

        Stop(0);

        if (rbPhysics._rb.GetEnviromentalStatus() == rbPhysics.playerEnviromentalStatus.FinalLifts) {
            EnableControls();
        }
    }//rotateLift
}
