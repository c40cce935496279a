using UnityEngine;

public class BirdBeh : StateMachineBehaviour {

    int totalSqaaks;
    int maxSqaaks;
    int isSquaak = Animator.StringToHash("IsSquaak");
    int fly = Animator.StringToHash("Fly");
    int SquaksCounter = Animator.StringToHash("Squaks");

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Squaks is re-read on each entry; behSqauCalc sets it from 0 to 5, and 0 ends squawking
        // on the first entry.
        maxSqaaks = animator.GetInteger(SquaksCounter);

       

        if(animator.GetBool(isSquaak) == true)
        {
            totalSqaaks++;
        }


        if (totalSqaaks >= maxSqaaks)
        {

            animator.SetBool(isSquaak, false);
        }

    }

   

    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Counter resets only after IsSquaak went false, so the next squawk run counts from zero.
        if(animator.GetBool(isSquaak) == false)
        {
            totalSqaaks = 0;
        }

    }


}
