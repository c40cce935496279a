/*
 * While the big door is ready, the pad is unpressed and the player is Normal, entering shows an "O
 * P E N" message at msgbox, leaving hides it, and activating hides it and opens the door.
 */
using UnityEngine;

public class EndDoorPad : OnTriggerSoundbase
{

    /// <summary>
    /// Never cleared, so the door opens once and no prompt appears afterwards.
    /// </summary>
    bool pressed;
    [SerializeField] Transform msgbox;

    protected override void OnTriggerEnter2DExtra(Collider2D c)
    {
        if (DoorMasterControl._DMC.IsBigDoorReady() && !pressed && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            DOCanvas._DO.teleport(msgbox.position);
            DOCanvas._DO.FadeIn("O P E N");
        }
    }

    protected override void OnTriggerExit2DExtra(Collider2D c)
    {
        if (DoorMasterControl._DMC.IsBigDoorReady() && !pressed && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            DOCanvas._DO.FadeOut();
        }
    }

    protected override void Activateable()
    {
        base.Activateable();
        if (DoorMasterControl._DMC.IsBigDoorReady() && !pressed && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            pressed = true;
            DOCanvas._DO.FadeOut();
            DoorMasterControl._DMC.OpenBigDoor();
        }
    }
}
