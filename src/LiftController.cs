/*
 * Drives a cable lift between two floors by scaling a cable object and snapping the cage to the
 * cable's bottom point, with a gate at each end. Start restores the saved end position.
 * CallLiftUp/Down or PlayerGoingUp/Down set a travelling state, enable the no-player zone and
 * start the rotateLift coroutine. That coroutine shuts the departure gate and waits for it, then
 * calls LiftPosition each fixed update until the end scale is reached. It then switches to the
 * matching idle state, opens the arrival gate and gives control back if the player is riding. The
 * static _lc holds the lift the player last boarded.
 */
using UnityEngine;

public class LiftController : SoundBase
{
    /// <summary>
    /// Point the cage is moved to after every cable scale change, so the cage follows the end of
    /// the cable.
    /// </summary>
    [SerializeField] Transform CableBottom;
    [SerializeField] GameObject Cable; //the cable controller that makes the lift move
    [SerializeField] GameObject Cage; //the game object that moves to travel the floors
    [SerializeField] GameObject Cog; //the game object that spins the lift

    [SerializeField]
    //the box collider that decides if the player pressed down in or out of the lift
    BoxCollider2D NoPlayerZone;
    [SerializeField]
    private float liftSpeed; //speed the lift operates at
    /// <summary>
    /// Y scale at the top stop; goingUp shrinks the scale toward it, so it must be below
    /// cableMaxYScale for a ride to take more than one step.
    /// </summary>
    [SerializeField]
    //at the furthest up the scale can go
    private float cableMinYScale;
    [SerializeField]
    //as the furthest down the scale can go
    private float cableMaxYScale;

    /// <summary>
    /// Key passed to SaveLoad for this lift's stored end position; lifts given the same number
    /// share one stored position.
    /// </summary>
    [SerializeField]
    private int liftNumber; //number of lift to save position in

    public enum liftStates { DEFAULT, idleUp, idleDown, goingUp, goingDown, };
    /// <summary>
    /// Starts as idleDown, and Start keeps that value when the saved state is neither idle state.
    /// </summary>
    private liftStates currentLiftState = liftStates.idleDown;

    /// <summary>
    /// Set only by DisableControls, so it names the lift the player last rode, not one that was
    /// merely called.
    /// </summary>
    public static LiftController _lc;
    public GameObject PlayerSeatedPos; //where the player moves too once they enter the cockpit

    [SerializeField]
    private GateController GCTop;
    [SerializeField]
    private GateController GCBottom;

    /// <summary>
    /// Snaps cable, cage and both gates straight to an end position with no animation; only idleUp
    /// and idleDown move anything, and other states are stored without touching the lift.
    /// </summary>
    void ForceLiftIntoPosition(liftStates pos)
    {
        currentLiftState = pos;

        switch (pos)
        {
            case liftStates.idleUp:
                {
                    Cable.transform.localScale = new Vector3(Cable.transform.localScale.x, cableMinYScale, Cable.transform.localScale.z);
                    // Done after the scale change so the cage lands on the end of the already
                    // resized cable.
                    Cage.transform.position = CableBottom.transform.position;
                    GCTop.ForceGatePosition(GateController.state.open);
                    GCBottom.ForceGatePosition(GateController.state.shut);
                    break;
                }

            case liftStates.idleDown:
                {
                    Cable.transform.localScale = new Vector3(Cable.transform.localScale.x, cableMaxYScale, Cable.transform.localScale.z);
                    Cage.transform.position = CableBottom.transform.position;
                    GCTop.ForceGatePosition(GateController.state.shut);
                    GCBottom.ForceGatePosition(GateController.state.open);
                    break;
                }
                
        }
    }

    private void Start()
    {
        // The stored value is the destination written when a ride began, so a reload places the
        // lift at the end that ride was heading to.
        switch (SaveLoad.LoadLiftState(liftNumber))
        {
            case liftStates.idleUp:
                {
                    ForceLiftIntoPosition(liftStates.idleUp);
                    break;
                }

            case liftStates.idleDown:
                {
                    ForceLiftIntoPosition(liftStates.idleDown);
                    break;
                }

        }

        // Kept off while idle; it is switched on only for the length of a ride.
        NoPlayerZone.enabled = false;

    }

    public liftStates GetState()
    { return currentLiftState; }

    /// <summary>
    /// Moves the cable one step for the current travelling state and reports whether the end was
    /// reached. The step is half liftSpeed per second: with liftSpeed 2 and deltaTime 0.02, goingUp
    /// lowers the Y scale by 0.02, say from 1.00 to 0.98. While still above cableMinYScale the new
    /// scale is applied and false is returned. Once a step would reach or pass the limit, the scale
    /// is clamped to it and true is returned. In an idle state no step is taken and true is
    /// returned.
    /// </summary>
    bool LiftPosition()
    {
        bool cont = true;
        Vector2 newScale = Cable.transform.localScale;

        switch (currentLiftState)
        {
            case liftStates.goingUp:
                {
                    newScale.y -= liftSpeed  / 2 * Time.deltaTime;
                    if (newScale.y > cableMinYScale)
                    {
                        Cable.transform.localScale = newScale;
                        Cage.transform.position = CableBottom.transform.position;
                        cont = false;
                    }
                    break;
                }
            case liftStates.goingDown:
                {
                    newScale.y += liftSpeed / 2 * Time.deltaTime;
                    if (newScale.y < cableMaxYScale)
                    {
                        Cable.transform.localScale = newScale;
                        Cage.transform.position = CableBottom.transform.position;
                        cont = false;
                    }
                    break;
                }
        }

        // Reached when the step hit or passed the limit, or when no travelling state is set;
        // clamping stops the cable from ending slightly past its limit.
        if (cont)
        {
            switch (currentLiftState)
            {
                case liftStates.goingUp:
                    {
                        newScale.y = cableMinYScale;
                        break;
                    }
                case liftStates.goingDown:
                    {
                        newScale.y = cableMaxYScale;
                        break;
                    }
            }

            Cable.transform.localScale = newScale;
            Cage.transform.position = CableBottom.transform.position;

        }
        return cont;
    }


    /// <summary>
    /// Runs one whole ride. The gate at the end being left is shut and remembered, and movement
    /// begins only once that gate reports IsLiftWaiting as false. After that, each fixed update
    /// plays sound 0, turns the cog by liftSpeed degrees per second (forward going up, back going
    /// down) and moves the cable through LiftPosition.
    /// </summary>
    System.Collections.IEnumerator rotateLift()
    {
        bool destinationReached = false;

        GateController currentShutter = null;
       
        
        switch (currentLiftState)
        {
            case liftStates.goingUp:
                {
                    GCBottom.ShutGate();
                    currentShutter = GCBottom;
                    break;
                }
            case liftStates.goingDown:
                {
                    GCTop.ShutGate();
                    currentShutter = GCTop;
                    break;
                }
        }

        while (destinationReached == false)
        {
            if ( currentShutter.IsLiftWaiting() == false ) //don't move to destination until the Shutter is gone
            {
                {
                    Play(0);
                    Mute(0, false);

                    switch (currentLiftState)
                    {
                        case liftStates.goingUp:
                            {
                                Cog.transform.Rotate(Vector3.forward, liftSpeed * Time.deltaTime);
                                destinationReached = LiftPosition();
                                if (destinationReached)
                                {
                                    // Switching to the idle state here also ends the loop, since
                                    // destinationReached is now true; the motor sound is stopped
                                    // and muted.
                                    currentLiftState = liftStates.idleUp;
                                    Stop(0);
                                    Mute(0, true);
                                }
                                break;
                            }
                        case liftStates.goingDown:
                            {
                                Cog.transform.Rotate(Vector3.back, liftSpeed * Time.deltaTime);
                                destinationReached = LiftPosition();
                                if (destinationReached)
                                {
                                    currentLiftState = liftStates.idleDown;
                                    Stop(0);
                                    Mute(0, true);
                                }
                                break;
                            }
                    }


                }
                
            }
            // Yields on every pass, including while waiting on the gate, so the wait never blocks
            // a frame.
            yield return new WaitForFixedUpdate();
        }

        //open up the gate
        switch (currentLiftState)
        {
            case liftStates.idleUp:
                {
                    GCTop.OpenGate();
                    break;
                }
            case liftStates.idleDown:
                {
                    GCBottom.OpenGate();
                    break;
                }
        }

        NoPlayerZone.enabled = false;

        // Controls come back only if the player's environmental status says they are in a lift; a
        // lift called from outside leaves the player's controls alone.
        if (rbPhysics._rb.GetEnviromentalStatus() == rbPhysics.playerEnviromentalStatus.InLift)
        {
            EnableControls();
        }

    }


    /// <summary>
    /// Called-lift path: unlike PlayerGoingDown it saves nothing and leaves the player's controls
    /// alone, so the stored position is not updated by this ride.
    /// </summary>
    public void CallLiftDown()
    {
        currentLiftState = liftStates.goingDown;
        NoPlayerZone.enabled = true;
        StartCoroutine(rotateLift());
    }

    public void CallLiftUp()
    {
        currentLiftState = liftStates.goingUp;
        NoPlayerZone.enabled = true;
        StartCoroutine(rotateLift());
    }

    void DisableControls()
    {
        _lc = this; //when disabling the controls we can capture the details from this lift, this way we know where to move when in the shuffle zone next
        rbPhysics._rb.SetLiftMode();
    }

    void EnableControls()
    {
        rbPhysics._rb.LeaveLiftMode();
        CanvasInventory._CVI.SetInvetoryCanBeOpened(true);
    }

    /// <summary>
    /// Ride started by the player: controls are locked and the destination idleUp is stored before
    /// the lift moves, so the stored state already names the arrival end while travelling.
    /// </summary>
    public void PlayerGoingUp()
    {
        DisableControls();
        SaveLoad.SaveLiftPosition(liftNumber, liftStates.idleUp);
        currentLiftState = liftStates.goingUp;
        NoPlayerZone.enabled = true;
        StartCoroutine(rotateLift());
    }
    public void PlayerGoingDown()
    {
        DisableControls();
        SaveLoad.SaveLiftPosition(liftNumber, liftStates.idleDown);
        currentLiftState = liftStates.goingDown;
        NoPlayerZone.enabled = true;
        StartCoroutine(rotateLift());
    }
}
