using UnityEngine;

public class BirdBehIdle : StateMachineBehaviour {

    int totalIdle;
    int maxIdle;
	int isSquaak = Animator.StringToHash("IsSquaak");
    int fly = Animator.StringToHash("Fly");
    int idleLoops = Animator.StringToHash("IdleLoops");


    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // IdleLoops comes from idleCalcs, 10 to 19; after that many non-squawk entries, squawking
        // starts.
        maxIdle = animator.GetInteger(idleLoops);

        if(animator.GetBool(isSquaak) == false)
        {
            totalIdle++;
        }

        if(totalIdle >= maxIdle)
        {
            animator.SetBool(isSquaak, true);

        }
    }

    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Reset only once IsSquaak is set, so the next idle run counts from zero.
        if(animator.GetBool(isSquaak) == true)
        {
            totalIdle = 0;
        }

    }


}
