/*
 * Animator state behaviour that loads the MainMenu scene when its state is exited.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BevFinalQuit : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SceneManager.LoadScene("MainMenu");
    }

}
