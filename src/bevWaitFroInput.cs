/*
 * On entering its state, lets the credits input reader accept input.
 */
using UnityEngine;

public class bevWaitFroInput : StateMachineBehaviour {

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        CreditInputReader._cred.AllowInput();
    }
}
