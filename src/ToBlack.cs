using UnityEngine;

public class ToBlack : StateMachineBehaviour {




	// OnStateExit is called before OnStateExit is called on any state inside this state machine
    //action for fading to black
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Starts the fade when leaving this state, not on entry.
        FadeCanvas._FC.FadeIn();
    }

}
