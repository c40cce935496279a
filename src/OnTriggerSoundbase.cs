/*
 * Base for interactables. While a player-layer object in the Normal state is inside the trigger,
 * Activateable handles PlayerInputs.OnCommandInteract. Derived classes add prompt behavior through
 * the Extra hooks.
 */
using UnityEngine;

public class OnTriggerSoundbase: SoundBase{

	protected void OnTriggerEnter2D(Collider2D collision){
		if (collision.gameObject.layer == Extensions.playerLayer && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
			// Clearing all interact subscribers first leaves only this trigger's handler, even if
			// another zone is still overlapped.
			PlayerInputs._PI.UnSubscribeAll (PlayerInputs.ButtonTypes.OnCommandInteract);
			OnTriggerEnter2DExtra (collision);
			PlayerInputs.OnCommandInteract += Activateable;
		}
	}

	protected virtual void OnTriggerEnter2DExtra(Collider2D c){

	}

	protected virtual void OnTriggerExit2DExtra(Collider2D c){

	}


	protected void OnTriggerExit2D(Collider2D collision){
		if (collision.gameObject.layer == Extensions.playerLayer ) {
			// Unsubscribing happens in any state, but the exit hook only runs in Normal.
			PlayerInputs.OnCommandInteract -= Activateable;
		}

		if (collision.gameObject.layer == Extensions.playerLayer && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {
			OnTriggerExit2DExtra (collision);
		}
	}

	protected virtual void Activateable(){

	}




}
