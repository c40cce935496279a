/*
 * Moves the big lift from StartT to EndT. ActivateBigLift sends the player toward seatPos through
 * Shuffle. ReturnFromShuffle seats the player, locks the inventory, plays sound 0 and starts
 * rotateLift. That coroutine raises the lift, stops the sound, pans the camera 2.5 up over 2 s and
 * sets a new clamp. It then hands controls back if the player is in the FinalLifts environment.
 * IsLiftActive is true only while currentState is Down, and only rotateLift changes it, to UP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LargePlatformController : SoundBase {

	

	[SerializeField]
	Transform StartT;


	[SerializeField]
	Transform EndT;


	[SerializeField]
	Transform seatPos;


	[SerializeField]
	BoxCollider2D awakeZone;


	public enum States{
		UP =0,
		Down =1
	}

	States currentState = States.Down;

	WaitForFixedUpdate wfu = new WaitForFixedUpdate();


	public bool IsLiftActive(){
			
		if (currentState == States.UP) {


			return false;
			}
		return true;
	}

	public void ActivateBigLift(){
		Shuffle._shuffle.ShuffleTowards (seatPos.position,this);


	}


	IEnumerator rotateLift(){
		float amount = 0;

		Vector3 vTop = EndT.position;
		Vector3 vBottom = StartT.position;

		// The duration equals the distance, giving one unit per second: a 6-unit rise takes 6 s.
		float t = Vector3.Distance (vTop, vBottom);
		t /= 1f;
		float tmax = t;
		while (amount < 1) {
			amount = 1 - (1 / tmax) * t;
			transform.position = Vector3.Lerp (vBottom, vTop, amount);

			// amount reaches 1 once t has counted down to 0 or below, which also ends the loop.
			if (amount >= 1) {
				currentState = States.UP;
			}


			t -= Time.deltaTime;
			yield return wfu;
		}
		Stop (0);

		//camera stuff
		t = 2f;
		tmax = 2f;

		Vector3 currentCamPos = Camera.main.transform.position;
		Vector3 destinationCamPos = currentCamPos;
		destinationCamPos.y += 2.5f;
		Camera2DFollow fol = Camera.main.GetComponent<Camera2DFollow> ();
		fol.FreeMode ();

		HeadBody (1, 2, 17);
		while (t > 0) {
			amount = 1 - (1 / tmax) * t;
			Camera.main.transform.position = Vector3.Lerp (currentCamPos, destinationCamPos, amount);

			t -= Time.deltaTime;
			yield return wfu;
		}

		fol.SetNewClamp (Camera.main.transform.position);
		fol.FinalFollowMode ();
		if (rbPhysics._rb.GetEnviromentalStatus () == rbPhysics.playerEnviromentalStatus.FinalLifts) {
			EnableControls ();
		}


	}


	public void ReturnFromShuffle(){
		DisableControls ();
		Play (0);
		StartCoroutine (rotateLift ());

	}

	void DisableControls(){
		CanvasInventory._CVI.SetInvetoryCanBeOpened (false);
		rbPhysics._rb.SetFinalLift (seatPos);
	}
	void EnableControls(){
		rbPhysics._rb.LeaveFinalLift ();
		CanvasInventory._CVI.SetInvetoryCanBeOpened (true);
		awakeZone.enabled = true;
	}


}
