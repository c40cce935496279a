/*
 * Trigger area for a bubble jet. Entering it plays a water effect, and staying in it pushes the
 * player up by the linked jet's thrust on each physics step, both only in the Normal state.
 */
using UnityEngine;

public class BubbleJetZone : MonoBehaviour {

    [SerializeField]
    BubbleJet bub;

	// Use this for initialization
	void Start () {
        // The zone's own collider is off from the start, so it has no effect until something else
        // enables it.
        GetComponent<Collider2D>().enabled = false;
	}

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
            {
                rbPhysics._rb.WaterWoosh();
            }
        }
    }

    void OnTriggerStay2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
            {
                rbPhysics._rb.UpThrust(bub.thrust);
            }
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
            {

            }
        }
    }
}
