/*
 * Runs a trigger that shows an ACTIVATE prompt at msgboxPos and, when activated with the inventory
 * menu closed and the player in the Normal state, passes SeatPos to its lifter. base.Activateable
 * runs before those checks, so it runs on every activation.
 */
using UnityEngine;

public class SmallPlatformController : OnTriggerSoundbase {

    [SerializeField]
    private SmallPlatformLifter sml;
    [SerializeField]
    private Transform SeatPos;
    [SerializeField]
    private Transform msgboxPos;

    protected override void OnTriggerEnter2DExtra(Collider2D c) {
        DOCanvas._DO.teleport(msgboxPos.position);
        DOCanvas._DO.FadeIn("ACTIVATE");
    }//OnTriggerEnter2DExtra

    protected override void OnTriggerExit2DExtra(Collider2D c) {
        DOCanvas._DO.FadeOut();
    }//OnTriggerExit2DExtra

    protected override void Activateable() {
        base.Activateable();
        if (CanvasInventory._CVI.GetMenuState() == CanvasInventory.MenuStates.MenuDeactivated) {
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
                ActivatePlatforms();
            }
        }
    }//Activatable

    private void ActivatePlatforms() {
        sml.ActivateLift(SeatPos);
    }//ActivatePlatforms
}
