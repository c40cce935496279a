/*
 * Trigger pad beside a lift. An Enter pad prompts RIDE UP or RIDE DOWN depending on which end the
 * lift idles at. Activating it with the menu closed and the player in the Normal state hands the
 * player to Shuffle, which passes this pad along for the later ReturnFromShuffle call. That call
 * disables the Enter pad and starts the ride toward the other end. Leaving an Exit pad while in
 * the Normal state re-enables its linked pad.
 */
using UnityEngine;

public class Pads : OnTriggerSoundbase
{
    enum padTypes { Enter, Exit };
    [SerializeField] private padTypes myPad;
    [SerializeField] LiftController lc;
    [SerializeField] BoxCollider2D linkedPad;
    BoxCollider2D thisPad;
    [SerializeField] Transform boxPos;

    private void Start()
    {
        thisPad = GetComponent<BoxCollider2D>();
    }

    protected override void OnTriggerEnter2DExtra(Collider2D c)
    {
        switch (myPad)
        {
            case padTypes.Enter:
                {
                    switch (lc.GetState())
                    {
                        case LiftController.liftStates.idleDown:
                            // The sound index reuses the padTypes values: 0 for the ride-up
                            // prompt, 1 for ride-down.
                            Play((int)padTypes.Enter);
                            DOCanvas._DO.FadeIn("RIDE UP");
                            DOCanvas._DO.teleport(boxPos.position);
                            break;

                        case LiftController.liftStates.idleUp:
                            Play((int)padTypes.Exit);
                            DOCanvas._DO.FadeIn("RIDE DOWN");
                            DOCanvas._DO.teleport(boxPos.position);
                            break;
                    }
                    break;
                }
        }

    }

    protected override void OnTriggerExit2DExtra(Collider2D c)
    {
        DOCanvas._DO.FadeOut();
        Stop((int)padTypes.Enter);
        Stop((int)padTypes.Exit);

        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            switch (myPad)
            {
                case padTypes.Enter:
                    break;
                case padTypes.Exit:
                    {
                        linkedPad.enabled = true;
                        break;
                    }
            }

        }
    }

    protected override void Activateable()
    {
        // thisPad.enabled must be true, so an Enter pad disabled by ReturnFromShuffle stays inert
        // until something re-enables it, such as an Exit pad whose linkedPad it is.
        if (CanvasInventory._CVI.GetMenuState() == CanvasInventory.MenuStates.MenuDeactivated && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal && thisPad.enabled && myPad == padTypes.Enter)
        {
            base.Activateable();

            PlayerInfo._PI.SetState(PlayerInfo.playerStates.Shuffle);
            CanvasInventory._CVI.SetInvetoryCanBeOpened(false);
            DOCanvas._DO.FadeOut();

            Shuffle._shuffle.ShuffleTowards(lc.PlayerSeatedPos.transform.position, this);
        }
    }

    public void ReturnFromShuffle()
    {
        switch (myPad)
        {
            case padTypes.Enter:
                {
                    Stop((int)padTypes.Enter);
                    Stop((int)padTypes.Exit);

                    thisPad.enabled = false;
                    // A lift in a travelling state starts no ride.
                    switch (lc.GetState())
                    {
                        case LiftController.liftStates.idleDown:
                            lc.PlayerGoingUp();
                            break;
                        
                        case LiftController.liftStates.idleUp:
                            lc.PlayerGoingDown();
                            break;
                    }
                    break;
                }
        }
    }

}
