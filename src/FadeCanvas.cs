/*
 * Drives a full-screen overlay through a FadeState machine. Public methods start a CrossFadeAlpha,
 * and FixedUpdate runs the next step once the overlay alpha reaches a threshold. A door trip goes
 * FadeOut (state IN), then FadeIn (state OUT), which loads sceneName additively and activates it,
 * then FadeDone. The return trip uses FadeOutFromMain (INTOMAIN) and then FadeInFromMain, which
 * unloads that scene. FadeOutIntro loads MainLevel asynchronously. Quit is polled in Update and
 * ends by loading MainMenu. ableToPause is false from FadeOut or FadeOutFromMain until FadeDone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeCanvas : MonoBehaviour {

    bool ableToPause = true;

	private enum FadeTypes{

		NONE = 0,
		IN,
		OUT,
        INTOMAIN,
        INTRO,
		QUIT


	}


	[SerializeField]
	Image overlay;
    [SerializeField]
    GraphicRaycaster gr;
	public static FadeCanvas _FC;
	int trigOut;
	int trigIn;


    /// <summary>
    /// Set in Start to whichever scene is active then; FadeInFromMain makes it active again.
    /// </summary>
    public Scene mainLevel;
	
	bool newSceneActive = false;
	bool camJig = false;
	FadeTypes FadeState;

	string sceneName = string.Empty;

   public bool CanPause(){
        return ableToPause;
    }

	public Image GetOverlay(){
		return overlay;
	}
    
    public void Quit(){
        SaveLoad.RESET();
		overlay.color = Color.white;
		// Snapping alpha to 0 first makes the white fade start from clear. ignoreTimeScale true
		// lets it run even when Time.timeScale is 0.
		overlay.CrossFadeAlpha (0, 0, true);
		overlay.CrossFadeAlpha (1, 1, true);
		FadeState = FadeTypes.QUIT;
	}

	void CompleteQuit(){
		PauseMenu._PM.QuitPause ();
		Destroy (rbPhysics._rb.gameObject);
		if (DOCanvas._DO != null) {
			Destroy (DOCanvas._DO);
		}
		SceneManager.LoadScene ("MainMenu");
	}





	void Awake(){
		_FC = this;
	}

	void Start () {
		overlay.color = Color.black;
		overlay.canvasRenderer.SetAlpha (0f);
		trigIn = Animator.StringToHash ("FadeIn");
		trigOut = Animator.StringToHash ("FadeOut");

        mainLevel = SceneManager.GetActiveScene();
	}

    public void FadeOut(){
        ableToPause = false;
		FadeState = FadeTypes.IN;
		overlay.CrossFadeAlpha (1, 1, false);
	}

    public void FadeOutFromMain(){
        ableToPause = false;
		FadeState = FadeTypes.INTOMAIN;
		overlay.CrossFadeAlpha (1, 1, false);
	}
	public void FadeOutIntro(){
		FadeState = FadeTypes.INTRO;
		overlay.color = Color.white;
		overlay.CrossFadeColor (Color.white,0,false,false);
        overlay.CrossFadeAlpha (1, 1, false);
		StartCoroutine (LoadBigScene ());

	}
	IEnumerator LoadBigScene(){

		yield return null;
		AsyncOperation async = SceneManager.LoadSceneAsync("MainLevel");
		// While allowSceneActivation is false, Unity holds an async load at progress 0.9;
		// activation is allowed once it gets there.
		async.allowSceneActivation = false;

		while (!async.isDone) {
			if (async.progress == 0.9f) {
				async.allowSceneActivation = true;
			}
		yield return null;
		}

	}

	void FadeInINTRO(){
		FadeState = FadeTypes.NONE;

		Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer ("Player"), LayerMask.NameToLayer ("Ground"), false);
		Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer ("Player"), LayerMask.NameToLayer ("Default"), false);

	}
	IEnumerator UnloadScene(string sc){
		yield return null;
		AsyncOperation async = SceneManager.UnloadSceneAsync (sc);

		yield return null;
	}

    public void FadeInFromMain(){
		FadeState = FadeTypes.OUT;
		PlayerInfo._PI.MainCamera.SetActive(true);
		PlayerInfo._PI.MainCamera.GetComponent<Camera2DFollow> ().Clamp (true);
		SceneManager.SetActiveScene (mainLevel);
		// The coroutine receives sceneName before the next line clears it, so the unload still
		// names the door scene.
		StartCoroutine(UnloadScene (sceneName));

		sceneName = string.Empty;
		overlay.CrossFadeAlpha(0, 1, false);
		Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer ("Player"), LayerMask.NameToLayer ("Ground"), false);
		Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer ("Player"), LayerMask.NameToLayer ("Default"), false);
	}

	public void FadeIn(){
		// Only a door scene is made active once it is in.
		newSceneActive = sceneName != string.Empty;
		FadeState = FadeTypes.OUT;
		// Reset so the IN-state camera step can run again on the next door fade.
		camJig = false;

		if (sceneName != string.Empty) {
			SceneManager.LoadScene (sceneName, LoadSceneMode.Additive);
		}
		overlay.CrossFadeAlpha (0, 1, false);

		// Player–Ground and Player–Default collisions stay off until FadeInFromMain or FadeInINTRO
		// turns them back on.
		Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer ("Player"), LayerMask.NameToLayer ("Ground"), true);
		Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer ("Player"), LayerMask.NameToLayer ("Default"), true);
			
	}

    void FadeDone(){
        ableToPause = true;
		FadeState = FadeTypes.NONE;
	}

	public void SetDoorSettings(string sName){
		sceneName = sName;
	}
		
	void FixedUpdate () {

		switch (FadeState) {

		case FadeTypes.IN:
			// camJig limits this to once per fade, because alpha stays at or above 0.9 for several
			// steps.
			if (overlay.canvasRenderer.GetAlpha() >= 0.9f && !camJig) {
				camJig = true;
				Camera.main.GetComponent<Camera2DFollow> ().Clamp (false);
				PlayerInfo._PI.MainCamera.SetActive (false);
			}
			// The exact comparisons with 1 and 0 only fire once the cross-fade has reached its end
			// value.
			if (overlay.canvasRenderer.GetAlpha() == 1f) {
				FadeIn ();
			}
			break;

		case FadeTypes.OUT:
			// The door scene is made active only after the overlay starts clearing, following the
			// additive load in FadeIn.
			if (overlay.canvasRenderer.GetAlpha () <= 0.99f && newSceneActive) {
				newSceneActive = false;

				SceneManager.SetActiveScene (SceneManager.GetSceneByName (sceneName));
			}
			// Jumping is handed back once the overlay is half clear.
			if (overlay.canvasRenderer.GetAlpha () <= 0.5f && !rbPhysics._rb.IsPlayerAbleToJump()) {
				rbPhysics._rb.SetJump (true);
			}
			if (overlay.canvasRenderer.GetAlpha () == 0) {
                FadeDone ();
			}
			break;
        case FadeTypes.INTOMAIN:
            if (overlay.canvasRenderer.GetAlpha() == 1f) {
                FadeInFromMain ();
            }
            break;
		case FadeTypes.INTRO:
			if (overlay.canvasRenderer.GetAlpha() == 1f) {
		
				FadeInINTRO ();
			}
			break;
		}

	}
		
	bool quitlock = false;

	/// <summary>
	/// Polled here because Update still runs when Time.timeScale is 0, unlike FixedUpdate. quitlock
	/// keeps CompleteQuit to a single call.
	/// </summary>
	void Update(){
		if (FadeState == FadeTypes.QUIT && overlay.canvasRenderer.GetAlpha () == 1f && !quitlock) {
			quitlock = true;
			CompleteQuit ();
		}
	}




}
