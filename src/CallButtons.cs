/*
 * Drives one of two lift call buttons. While the player is in the Normal state, a button reacts
 * only when the lift is idle at the end it would call away from. Entering the trigger plays sound
 * 0 and shows a call prompt at textBoxPos; leaving stops the sound and hides the prompt;
 * activating hides the prompt, calls the lift and stops the sound. Any other lift state or player
 * state leaves the button inert.
 */
using UnityEngine;

public class CallButtons : OnTriggerSoundbase {

    enum buttons { CallLiftDown, CallLiftUp}
    [SerializeField]
    private buttons LiftButton;

    [SerializeField]
    private LiftController lc;

    [SerializeField]
    private Transform textBoxPos;

    /// <summary>
    /// A CallLiftDown button responds only to idleUp and a CallLiftUp button only to idleDown; the
    /// empty cases do nothing.
    /// </summary>
    protected override void OnTriggerEnter2DExtra(Collider2D c) {
        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
            switch (LiftButton) {
                case buttons.CallLiftDown:
                    switch (lc.GetState()) {
                        case LiftController.liftStates.idleUp:
                            Play(0);
                            DOCanvas._DO.FadeIn("CALL DOWN");
                            DOCanvas._DO.teleport(textBoxPos.position);
                            break;
                        case LiftController.liftStates.idleDown:

                            break;
                    }
                    break;
                case buttons.CallLiftUp:
                    switch (lc.GetState()) {
                        case LiftController.liftStates.idleUp:

                            break;
                        case LiftController.liftStates.idleDown:
                            Play(0);
                            DOCanvas._DO.FadeIn("CALL UP");
                            DOCanvas._DO.teleport(textBoxPos.position);

                            break;
                    }
                    break;
            }
        }
    }//OnTriggerEnter2DExtra

    /// <summary>
    /// Mirrors the enter cases, so for the same lift state leaving undoes what entering showed and
    /// played.
    /// </summary>
    protected override void OnTriggerExit2DExtra(Collider2D c) {
        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
            switch (LiftButton) {
                case buttons.CallLiftDown:
                    switch (lc.GetState()) {
                        case LiftController.liftStates.idleUp:
                            Stop(0);
                            DOCanvas._DO.FadeOut();
                            break;
                        case LiftController.liftStates.idleDown:

                            break;
                    }
                    break;
                case buttons.CallLiftUp:
                    switch (lc.GetState()) {
                        case LiftController.liftStates.idleUp:

                            break;
                        case LiftController.liftStates.idleDown:
                            Stop(0);
                            DOCanvas._DO.FadeOut();
                            break;
                    }
                    break;
            }
        }
    }//OnTriggerExit2DExtra

    /// <summary>
    /// Sends the lift towards this button's end: down from idleUp, or up from idleDown.
    /// </summary>
    protected override void Activateable() {
        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
            switch (LiftButton) {
                case buttons.CallLiftDown:
                    switch (lc.GetState()) {
                        case LiftController.liftStates.idleUp:
                            DOCanvas._DO.FadeOut();
                            lc.CallLiftDown();
                            Stop(0);
                            break;
                        case LiftController.liftStates.idleDown:

                            break;
                    }
                    break;
                case buttons.CallLiftUp:
                    switch (lc.GetState()) {
                        case LiftController.liftStates.idleUp:

                            break;
                        case LiftController.liftStates.idleDown:
                            DOCanvas._DO.FadeOut();
                            lc.CallLiftUp();
                            Stop(0);
                            break;
                    }
                    break;
            }
        }
    }//Activatable
}
