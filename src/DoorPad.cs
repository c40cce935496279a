/*
 * A door trigger that shows an enter prompt and, on activation, moves the player between outside
 * and inside a shack. bInsideShack records which side the player is on. Going in fades out toward
 * sceneName, plays sound 0, stops snow and switches to the inside snapshot. Coming out fades back,
 * plays sound 1 and restarts snow. Both directions start a 1.3 s player delay, which blocks
 * another activation until it ends.
 */
using UnityEngine;

public class DoorPad : OnTriggerSoundbase {
    [SerializeField]
    private Transform Msgbox;
     protected override void OnTriggerEnter2DExtra(Collider2D c) {
        EnterCanvas._EC.teleport(Msgbox.position);
        EnterCanvas._EC.FadeIn();
    }

     protected override void OnTriggerExit2DExtra(Collider2D c) {
        EnterCanvas._EC.FadeOut();
    }

    [SerializeField]
    private string sceneName = string.Empty;
    private bool delay;
    private bool bInsideShack;
    /// <summary>
    /// The base behaviour runs before either transition.
    /// </summary>
    protected override void Activateable() {
        base.Activateable();
        // Both branches require a closed menu, no active delay and the Normal state. The first
        // sets bInsideShack and starts a 1.3 s delay, so the second branch is skipped in the same
        // call.
        if (CanvasInventory._CVI.GetMenuState() == CanvasInventory.MenuStates.MenuDeactivated && !PlayerInfo._PI.IsDelayed() && !bInsideShack && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
            bInsideShack = true;
            // Jumping is turned off during each transition.
            rbPhysics._rb.SetJump(false);
            // Outside is set before Trans, so later prompt fades pick the inside snapshots.
            SnapShotManager._snap.Outside = false;
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Inside_Reading_Text_Box, 2f);
            PlayerInfo._PI.StartDelay(1.3f);
            FadeCanvas._FC.SetDoorSettings(sceneName);
            FadeCanvas._FC.FadeOut();
            Play(0);
            EnterCanvas._EC.LocateWhilstInside();
            SnowEffects._Snow.SetSnowTrigger(false);
        }

        if (CanvasInventory._CVI.GetMenuState() == CanvasInventory.MenuStates.MenuDeactivated && !PlayerInfo._PI.IsDelayed() && bInsideShack && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
            rbPhysics._rb.SetJump(false);
            SnapShotManager._snap.Outside = true;
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 2f);
            PlayerInfo._PI.StartDelay(1.3f);
            FadeCanvas._FC.FadeOutFromMain();
            Play(1);
            EnterCanvas._EC.LocateRevert();
            SnowEffects._Snow.SetSnowTrigger(true);
            // Reset last, so the next activation after the delay takes the player back in.
            bInsideShack = false;
        }
    }

}
