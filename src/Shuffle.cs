using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks the player to a spot over a lerp, then hands control back to whichever script requested it
/// through ReturnFromShuffle.
/// </summary>
public class Shuffle : MonoBehaviour
{

	//Referene to accessing the each of the below scripts, there is borrowed from the pads scripts
    private enum ScriptType { None, Pads, ArchLock, SmallPlatformLifter, LargePlatformLifter, Awaken, VacPads } // scripts that can call this class

    public static Shuffle _shuffle;

    ScriptType currentType = ScriptType.None;
    /// <summary>
    /// Only one shuffle is tracked at a time. A second call before the first finishes overwrites
    /// current and currentType.
    /// </summary>
    MonoBehaviour current;

    float shuffleTime = .5f;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();
    
    void Awake()
    {
        _shuffle = this;
    }
	/// <summary>
	/// Shuffles the player towards a different position
	/// </summary>
    public void ShuffleTowards(Vector3 d, MonoBehaviour s)
    {
        rbPhysics._rb.SetCanMove(false);    //No control
        
		//this is the generic movemetn and lerping script, 
        #region hudicrousTummy
        //The if statements to check which script we came from
        if (s.GetType() == typeof(Pads))
        {
            currentType = ScriptType.Pads;
        }

        else if(s.GetType() == typeof(ArchLock))
        {
            currentType = ScriptType.ArchLock;
        }

        else if (s.GetType() == typeof(SmallPlatformLifter))
        {
            currentType = ScriptType.SmallPlatformLifter;
        }

        else if (s.GetType() == typeof(LargePlatformController))
        {
            currentType = ScriptType.LargePlatformLifter;
        }

        else if (s.GetType() == typeof (DeityController))
        {
            currentType = ScriptType.Awaken;
        }

        else if (s.GetType() == typeof(VacPads))
        {
            currentType = ScriptType.VacPads;
        }

        //Set the temp monobehaviour.
        current = s;

        //Then start the coroutine
        StartCoroutine(walkToDestination(d, shuffleTime));

        #endregion
    }

    IEnumerator walkToDestination(Vector3 d, float t)
    {
        Vector3 currentDestination = PlayerInfo._PI.transform.position; //Get the player position
        currentDestination.z = -1.5f;   //Fix the z-axis
        d.z = -1.5f;    //Fix Z-axis

        float amount = 0; //lerpAmount for the transformation
        float distance = Vector3.Distance(d, currentDestination);   //Get the distance between the two points

        float directionCheck = d.x - currentDestination.x;  //Get the global direcion of the player

        //Play the correct animation for the player the player only
        if (directionCheck > 0)
        {
            PlayerAnimationController._pac.UseCustomAnimation(true, PlayerAnimationController.playerAnimations.Running, true);
        }
        else if (directionCheck < 0)
        {
            PlayerAnimationController._pac.UseCustomAnimation(true, PlayerAnimationController.playerAnimations.Running, false);
        }

        // The duration is distance divided by 1, so it moves at 1 unit per second. The passed
        // shuffleTime is ignored.
        t = distance / 1f; //Get the totla time to move

        float tmax = t; //set a max time for the mover


        while (amount < 1) //while the lerp is < 1 (because we dont want to go grove shopping)
        {

            // amount = 1 - t/tmax rises from 0 toward 1 as t counts down. With a distance of 0,
            // tmax is 0 and this gives NaN, which the check below skips.
            amount = 1f - ((1f / tmax) * t); //taking our lerp amount and time elsapse to determin the lerp amount
            Vector3 temp = Vector3.Lerp(currentDestination, d, amount); //Execute the lerp

            // IsNaN guards against that zero-length case. The loop then only exits when t goes
            // negative and amount becomes positive infinity.
            if(!temp.IsNaN()) //Small sanity check
            {
                PlayerInfo._PI.transform.position = temp;   //Then move the player to it.
            }
            // deltaTime read after a fixed wait is the fixed timestep.
            t -= Time.deltaTime;    //Take the tme away each fuckin second

           
            yield return wfu;   //wait fixed frame

        }

        //Once the loop terminates:

        PlayerAnimationController._pac.UseCustomAnimation(false); //Go back to normal animation stuff
        // Control is restored before the callback runs, so the callback can take it away again.
        rbPhysics._rb.SetCanMove(true); //Allow the player to move (Original)
        
        //Now the fun begins:

        switch (currentType) //check what type we are
        {

            //Return the correct information to the Pads script and then execute it.
            case ScriptType.Pads:
                {
                    //Explination for things are found in other scripts, but the generic stuff is here.
                    Pads hm = (Pads)current;
                    // Only pads reset the player state to Normal before calling back.
                    PlayerInfo._PI.SetState(PlayerInfo.playerStates.Normal);
                    hm.ReturnFromShuffle();
                    break;
                }

            case ScriptType.ArchLock:
                {
                    ArchLock hm = (ArchLock)current;
                    hm.ReturnFromShuffle();
                    break;
                }

            case ScriptType.SmallPlatformLifter:
                {
                    SmallPlatformLifter hm = (SmallPlatformLifter)current;
                    hm.ReturnFromShuffle();
                    break;
                }

            case ScriptType.LargePlatformLifter:
                {
                    LargePlatformController hm = (LargePlatformController)current;
                    hm.ReturnFromShuffle();
                    break;
                }

            case ScriptType.Awaken:
                {
                    DeityController hm = (DeityController)current;
                    hm.ReturnFromShuffle();
                    break;
                }

            case ScriptType.VacPads:
                {
                    VacPads hm = (VacPads)current;
                    hm.ReturnFromShuffle();
                    break;
                }
        }

        //And now restore these stuff

        current = null;
        currentType = ScriptType.None;
        //End of Generic Coroutine
    }
}
