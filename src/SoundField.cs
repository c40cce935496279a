/*
 * Checks DoorMasterControl's shared allTabletsPlaced flag, through the _DMC instance, when a 2D
 * collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class SoundField : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (DoorMasterControl._DMC.allTabletsPlaced)
        {

        }
    }

    private void OnTriggerLeave2D(Collider2D c)
    {
        if (DoorMasterControl._DMC.allTabletsPlaced)
        {
            
        }
    }
}
