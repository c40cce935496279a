using UnityEngine;

public class ReflectionGrid : MonoBehaviour
{
    [SerializeField] Camera reflectionCams; //The camera rendering to the render texture
    [SerializeField] GameObject projection; //the QUAD which has the RenderTexture applied to it and is the mirror

    Collider2D zone;    //zone collider

    void Start()
    {
        zone = GetComponent<Collider2D>();  //Get the collider.

        // At quality level 0 the trigger is turned off, so the mirror never switches on.
        if (QualitySettings.GetQualityLevel() == 0)     //If we are on low quality,
        {
            //We need to renerate a render texture which we can't really change dependent on the size of the quad renderer
            //we don't need it - mwahahaha
            zone.enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D c)     //If the player enters our Trigger
    {
        // Both enter and exit only react in the Normal player state. Leaving in another state can
        // leave the mirror rendering.
        if (c.tag == "Player" && (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)) //that is the player, and the player is in normal mode to fix the bug.
        {
            reflectionCams.enabled = true;  //Render out the mirror camera
            projection.SetActive(true); //Show the quad
        }
    }

    void OnTriggerExit2D(Collider2D c)  //if the player exits our trigger
    {
        if (c.tag == "Player" && (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)) //that is the player, and the player is in normal mode, to fix the bug
        {
            reflectionCams.enabled = false; //Don't render the camera.
            projection.SetActive(false);    //don't render the quad
        }
    }
}
