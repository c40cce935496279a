/*
 * Runs a door trigger that shows an enter prompt at msgPos while the player stands in it, and on
 * activation starts leaving the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class EnterDoorToMain : OnTriggerSoundbase {

    [SerializeField]
    private Transform msgPos;

    protected override void OnTriggerEnter2DExtra(Collider2D c) {
        EnterCanvas._EC.teleport(msgPos.position);
        EnterCanvas._EC.FadeIn();
    }//OnTriggerEnter2DExtra

    protected override void OnTriggerExit2DExtra(Collider2D c) {
        EnterCanvas._EC.FadeOut();
    }//OnTriggerExit2DExtra

    protected override void Activateable() {
        // Activation only works while the game is Running; in any other state the call
        // does nothing.
        if (PauseMenu._PM.GetGameState() == PauseMenu.GameStates.Running) {
            base.Activateable();

            // Input is marked for destruction and jumping switched off, then SnapShotManager is
            // flagged Outside and moved to its outside snapshot, the player is delayed, the intro
            // fades and clip 1 plays.
            PlayerInputs._PI.SetForDestruction();
            rbPhysics._rb.SetJump(false);

            SnapShotManager._snap.Outside = true;
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 2f);
            PlayerInfo._PI.StartDelay(1.3f);

            FadeCanvas._FC.FadeOutIntro();

            Play(1);
        }
    }//Activateable
}
