/*
 * Runs the final encounter. When the player is in the Normal state and interacts inside the zone,
 * the zone is switched off and Shuffle.ShuffleTowards gets Travelpos and this object.
 * ReturnFromShuffle locks player input, triggers WakeUp and starts TimedFadeIn, which pans the
 * main camera to this object's x under a white overlay, shows the first phrase and then sets
 * startWords. From then on, FixedUpdate starts one TextTimer at a time, guarded by words, to
 * cross-fade each later phrase. After the last phrase, Final fades to white and loads Credits. All
 * three coroutines share and advance currentPhrase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DeityController : OnTriggerSoundbase {


	[SerializeField]
	Animator anim;

	[SerializeField]
	BoxCollider2D zone;

	[SerializeField]
	Transform Travelpos;

	[SerializeField]
	Transform msg;

	[SerializeField]
	Image textbox;

	[SerializeField]
	Text text;

	[SerializeField]
	Image WhiteFadeIn;

	[SerializeField]
	Camera SecondCam;

	public static DeityController _deity;

	int anim_TrigAwake;


	[SerializeField]
	Image FadeWhiteInQuit;

	bool words = false;

	/// <summary>
	/// Phrases needs at least one entry, because TimedFadeIn reads Phrases[currentPhrase] with no
	/// length check.
	/// </summary>
	[SerializeField]
	string[] Phrases;

	int currentPhrase = 0;

	bool startWords;

	Color alphaWhite = new Color(1,1,1,0);
	Color fullWhite = new Color(1,1,1,1);

	Color alphaBlack = new Color(0,0,0,0);
	Color fullBlack = new Color(0,0,0,1);

	WaitForFixedUpdate wfu = new WaitForFixedUpdate ();




	IEnumerator TimedFadeIn(float t){

		Camera2DFollow follow = Camera.main.GetComponent<Camera2DFollow> ();
		follow.FreeMode ();

		SecondCam.orthographicSize = Camera.main.orthographicSize;

		SecondCam.enabled = true;

		Vector3 cameraOldPos = Camera.main.transform.position;
		Vector3 cameraNewZone = Camera.main.transform.position;

		// Only x is replaced, so the pan keeps the camera's y and z.
		cameraNewZone.x = transform.position.x;

		text.text = Phrases [currentPhrase];
		currentPhrase++;

		// amount = 1 - t/tmax rises as t counts down: with t = 3 it is 0 at the start, 0.5 after
		// 1.5 s and near 1 at the end.
		float tmax = t;
		while (t > 0) {
			float amount = 1 - (1 / tmax) * t;
			WhiteFadeIn.color =  Color.Lerp(alphaWhite,fullWhite,amount);
			Camera.main.transform.position = Vector3.Lerp (cameraOldPos, cameraNewZone, amount);

			t -= Time.deltaTime;
			yield return wfu;

		}
		// The textbox fade reuses delaytiming (8 s), the same length as one TextTimer cycle.
		tmax = delaytiming;
		t = delaytiming;
		while (t > 0) {
			float amount = 1 - (1 / tmax) * t;
			textbox.color =  Color.Lerp(alphaWhite,fullWhite,amount);
			text.color =  Color.Lerp(alphaBlack,fullBlack,amount);

			t -= Time.deltaTime;
			yield return wfu;

		}


		startWords = true;
	}

	/// <summary>
	/// delaytiming is both the textbox fade length and the length of each phrase cycle.
	/// </summary>
	float delaytiming = 8;
	IEnumerator Final(){

		float t = 5f;
		float tmax = 5f;
		FadeWhiteInQuit.enabled = true;

		// The 5 s snapshot transition runs alongside the 5 s overlay fade.
		SnapShotManager._snap.Trans (SnapShotManager.SnapShotNames.End_Of_Game, 5f);

		while (t > 0) {
			float amount = 1 - (1 / tmax) * t;
			FadeWhiteInQuit.color =  Color.Lerp(alphaWhite,fullWhite,amount);

			t -= Time.deltaTime;
			yield return wfu;

		}

		SceneManager.LoadScene ("Credits");
	}

	void FixedUpdate(){
		// TextTimer sets words before its first yield, so no second timer starts on the next step
		// and only one runs at a time.
		if (startWords && !words &&  currentPhrase < Phrases.Length) {
			StartCoroutine (TextTimer (Phrases [currentPhrase], delaytiming));
		}
	}

	IEnumerator TextTimer(string s, float delay){
		words = true;
		currentPhrase++;
		float tmax = delay;
		// With delay 8, the text fades out over 4 s and the loop waits until delay reaches 4. The
		// new phrase is then snapped to alpha 0 and faded up over the remaining ~4 s.
		text.CrossFadeAlpha (0, delay / 2, false);
		float delaycheck = delay / 2;
		while (delay > delaycheck) {
			delay -= Time.deltaTime;
			yield return wfu;
		}
		text.text = s;
		text.CrossFadeAlpha (0, 0, true);
		text.CrossFadeAlpha (1, delay, false);


		while (delay > 0) {
			delay -= Time.deltaTime;
			yield return wfu;
		}


		// currentPhrase was advanced at the start, so this holds during the last phrase's timer.
		// words stays true, which stops FixedUpdate from starting another timer, and Final runs
		// after one more delaytiming.
		if (currentPhrase == Phrases.Length) {


			tmax = delaytiming;
			delay = delaytiming;
			while (delay > 0) {
				float amount = 1 - (1 / tmax) * delay;

				delay -= Time.deltaTime;
				yield return wfu;
			}


			StartCoroutine (Final ());
		} else {
			words = false;
		}




	}






	void Start () {

		anim_TrigAwake = Animator.StringToHash ("WakeUp");

	}


	public void ReturnFromShuffle(){

		HeadBody (1, 2, 12);
		PlayerInputs._PI.currentState = PlayerInputs.GameStates.NoControl;
		PlayerInputs._PI.NullMovement ();
		PlayerInputs._PI.SetControl (false);
		PlayerInputs._PI.UnSubscribeAll (PlayerInputs.ButtonTypes.OnLevelLoad);





		Play (5);
		anim.SetTrigger (anim_TrigAwake);
		PlayerAnimationController._pac.SetEndGame ();
		StartCoroutine (TimedFadeIn (3));

	}

	protected override void OnTriggerEnter2DExtra(Collider2D c){
		DOCanvas._DO.teleport (msg.position);
		DOCanvas._DO.FadeIn ("LISTEN");

	}
	protected override void OnTriggerExit2DExtra(Collider2D c){
		DOCanvas._DO.FadeOut ();


	}

	protected override void Activateable(){
		base.Activateable ();
		// The check needs zone.enabled, so switching the zone off makes this interaction happen
		// only once.
		if (zone.enabled && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal) {

			CanvasInventory._CVI.SetInvetoryCanBeOpened (false);


				zone.enabled = false;
				DOCanvas._DO.FadeOut ();

			Shuffle._shuffle.ShuffleTowards (Travelpos.position, this);



		}


	}

}
