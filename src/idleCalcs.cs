/*
 * On entering its state, sets the IdleLoops animator integer to a random value from 10 to 19; the
 * integer upper bound is excluded.
 */
using UnityEngine;

public class idleCalcs : StateMachineBehaviour {

    int idleLoops = Animator.StringToHash("IdleLoops");

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {


        animator.SetInteger(idleLoops, Random.Range(10, 20));
    }
}
