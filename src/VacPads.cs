/*
 * Boarding pad for a lift that is ON. Entering shows a RIDE prompt. Activating it while the menu
 * is closed and the player is Normal switches the player to Shuffle and calls
 * Shuffle.ShuffleTowards with this pad. ReturnFromShuffle then puts the player on the pad, locks
 * the inventory and starts the lift to Destination.
 */
using UnityEngine;

public class VacPads : OnTriggerSoundbase
{
    [SerializeField]
    VacLift vac;
    [SerializeField]
    Transform textBoxPos;
    [SerializeField]
    Transform Destination;


    protected override void OnTriggerEnter2DExtra(Collider2D c)
    {
        if (vac.GetVacuumState() == VacLift.VacuumStatus.ON && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Play(0);
            DOCanvas._DO.FadeIn("RIDE  ");
            DOCanvas._DO.teleport(textBoxPos.position);
        }
    }

    protected override void OnTriggerExit2DExtra(Collider2D c)
    {
        if (vac.GetVacuumState() == VacLift.VacuumStatus.ON && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Stop(0);
            DOCanvas._DO.FadeOut();
        }
    }

    protected override void Activateable()
    {
        // base.Activateable runs whenever the lift is ON, even if the menu or player state then
        // blocks the ride.
        if (vac.GetVacuumState() == VacLift.VacuumStatus.ON)
        {
            base.Activateable();

            if (CanvasInventory._CVI.GetMenuState() == CanvasInventory.MenuStates.MenuDeactivated && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
            {
                PlayerInfo._PI.SetState(PlayerInfo.playerStates.Shuffle);
                Shuffle._shuffle.ShuffleTowards(transform.position, this);
                Stop(0);
            }
        }
    }

    /// <summary>
    /// The inventory stays locked until VacLift.MotionLift unlocks it at the end of the ride.
    /// </summary>
    public void ReturnFromShuffle()
    {
        CanvasInventory._CVI.SetInvetoryCanBeOpened(false);
        PlayerInputs._PI.transform.position = transform.position;
        vac.UseLift(Destination);
        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
    }
}
