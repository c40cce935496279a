/*
 * Plays the closing of the final door. StartScene copies the given camera's position and size to
 * its own camera, tags that camera MainCamera and starts ShutBigDoor. Over 10 s the door moves
 * from the opened to the closed marker while whiteOut's y scale shrinks from 0.931 to 0.
 * Afterwards the player body is made non-kinematic and given full movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalLevelController : SoundBase {

	public static FinalLevelController _FLC;

	[SerializeField]
	Transform finalDoorOpened;

	[SerializeField]
	Transform finalDoorClosed;

	[SerializeField]
	GameObject FinalDoor;

	[SerializeField]
	Camera c;
	[SerializeField]
	Transform whiteOut;

	WaitForFixedUpdate wfu = new WaitForFixedUpdate ();

	Vector3 minTran = new Vector3 (1, 0, 1);
	Vector3 maxTran = new Vector3 (1, 0.931f, 1);

	void Awake(){
		_FLC = this;
		// Reads DOCanvas._DO, so that instance must already exist when this Awake runs.
		DOCanvas._DO.gameObject.layer = LayerMask.NameToLayer ("RoomForCam");
	}

	public void StartScene(Camera main){
		c.transform.position = main.transform.position;
		c.orthographicSize = main.orthographicSize;
		c.tag = "MainCamera";
		StartCoroutine (ShutBigDoor(10));
	}



	IEnumerator ShutBigDoor(float t){
		Play (0);
		Vector3 startPos = finalDoorOpened.position;
		Vector3 endPos = finalDoorClosed.position;

		float tmax = t;
		while (t > 0) {
			float amount = 1 - (1 / tmax) * t;

			FinalDoor.transform.position = Vector3.Lerp (startPos, endPos, amount);
			whiteOut.transform.localScale = Vector3.Lerp (maxTran, minTran, amount);



			t -= Time.deltaTime;
			yield return wfu;
		}
		rbPhysics._rb.SetKinematic (false);
		PlayerInputs._PI.currentState = PlayerInputs.GameStates.FullMovement;

	}




}
