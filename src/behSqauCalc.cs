/*
 * On entering its state, sets the Squaks animator integer to a random count from 0 to 5;
 * Random.Range excludes the integer upper bound.
 */
using UnityEngine;

public class behSqauCalc : StateMachineBehaviour {


    

    
    int squaaks = Animator.StringToHash("Squaks");

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger(squaaks, Random.Range(0, 6));

    }

}
