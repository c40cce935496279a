/*
 * On leaving its state, picks gesture 1, 2 or 3, plays that gesture's sound at index 0 to 2, and
 * sets the Gusture integer for the animator.
 */
using UnityEngine;

public class DeityAnimation : StateMachineBehaviour {

    int wakeUpCode = Animator.StringToHash("Gusture");

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int anim = Random.Range(1, 4);
        DeitySoundAnimation._DSA.PlayAnimationSound(anim - 1);
        animator.SetInteger(wakeUpCode, anim);
    }

}
