/*
 * While the player stays in this trigger in the Normal state, adds a leftward force of speedUp to
 * their Rigidbody2D on every physics step.
 */
using UnityEngine;

public class SpeedJet : MonoBehaviour {

    [SerializeField] float speedUp;

	void OnTriggerStay2D(Collider2D c)
    {
        if(c.tag == "Player")
        {
            
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
            {
                
                c.GetComponent<Rigidbody2D>().AddForce(Vector2.left * speedUp);
            }
        }
    }



    
}
