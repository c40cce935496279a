using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This drives the Twirl image effect angle back and forth between 0 and about 180 forever.
/// </summary>
public class PortalSpin : MonoBehaviour       //Spins the Twirl Script on our Twirl object.
{
    [SerializeField] UnityStandardAssets.ImageEffects.Twirl t;  //Reference to the twirl script

    float angle = 0; //angle for the twirl itself

    [SerializeField] float warpSpeed = 1;   //How fast the orbs spin/swap direction    

    bool foward = true;     //for the orb swapping shtuff

    void Start()
    {
        StartCoroutine(angluar());  //Starts the warp coroutine.
    }

    IEnumerator angluar()   //the warp coroutine, i am bad at this shit but hey testTesttTstTS
    {
        while (true)    //Forever
        {
            if (foward)     //Bool so we know if we are spinning one way or the other (This might be faster with a quick Extenstion called -x).
            {
                // Time.deltaTime is read here after WaitForFixedUpdate. Going from 0 to 180 at a
                // warpSpeed of 1 takes 180 seconds of game time.
                angle += Time.deltaTime * warpSpeed;  //Every 1/60th of a second, increase by 1/60th of a second so we get a smooth fade from 0 to 180
                // The angle can overshoot past 180 or below 0 by one step before the direction
                // flips.
                if (angle >= 180)   //Flip to negative
                {
                    foward = false;
                }
            }
            else if (!foward)
            {
                angle -= Time.deltaTime * warpSpeed;  //Every 1/60th of a second, decrease by 1/60th of a second so we get a smooth fade from 180 to 0
                if (angle <= 0)     //Flip to positive
                {
                    foward = true;
                }
            }

            t.angle = angle;    //Set the angle.
            // The loop stops when the object is disabled or destroyed.
            yield return new WaitForFixedUpdate(); //Wait for next fixed frame and continue forever forever and forever
        }
    }
}
