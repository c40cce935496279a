/*
 * Shows a flight prompt when something enters this trigger while the player is in the Normal
 * state, and hides it on exit. Activating the trigger hides the prompt, stops its sound and hands
 * control to FlyTotemZone.StartFlying. Each of the three handlers does nothing unless the player
 * is in the Normal state.
 */
using UnityEngine;

public class FlyTotem : OnTriggerSoundbase {

    [SerializeField]
    private BoxCollider2D activation;
    [SerializeField]
    private FlyTotemZone ftz;
    [SerializeField]
    private Transform msgBox;


    protected override void OnTriggerEnter2DExtra(Collider2D c)
    {
        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Play(0);
            DOCanvas._DO.FadeIn("FLIGHT");
            DOCanvas._DO.teleport(msgBox.position);
        }
    }

    protected override void OnTriggerExit2DExtra(Collider2D c)
    {
        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Stop(0);
            DOCanvas._DO.FadeOut();
        }
    }

    protected override void Activateable()
    {
        if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            base.Activateable();
            DOCanvas._DO.FadeOut();
            Stop(0);
            ftz.StartFlying();
        }
    }
}
