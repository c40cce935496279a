/*
 * Interaction zone for the big lift. Entering shows an ACTIVATE prompt at msg. Interacting while
 * the lift is down and the player is Normal disables the zone, hides the prompt and calls
 * ActivateBigLift.
 */
using UnityEngine;

public class LargePlatformBox : OnTriggerSoundbase {


	[SerializeField]
	LargePlatformController lpc;

	[SerializeField]
	BoxCollider2D zone;

	[SerializeField]
	Transform msg;


	protected override void OnTriggerEnter2DExtra(Collider2D c){
		DOCanvas._DO.teleport (msg.position);
		DOCanvas._DO.FadeIn ("ACTIVATE");

	}
	protected override void OnTriggerExit2DExtra(Collider2D c){
		DOCanvas._DO.FadeOut ();


	}

	protected override void Activateable(){
		base.Activateable ();
		if (lpc.IsLiftActive() && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {


			zone.enabled = false;
			DOCanvas._DO.FadeOut ();
			lpc.ActivateBigLift ();



		}


	}


}
