/*
 * Reacts to the player on a patch of ground. Entering while falling faster than 1 unit/s plays a
 * shared landing particle effect and the landing sound. Staying switches walking as horizontal
 * speed crosses 1, and leaving ends walking. The moving flag makes LandWalk fire only on those
 * changes.
 */
using UnityEngine;

public class InternalLand : MonoBehaviour
{
    Collider2D col;
    bool onLand = false;
    Rigidbody2D rb;
     ParticleSystem Land;

    bool moving = false;
    private void Awake()
    {
        Land = LandEffect._LE.GetEffect();
    }
    private void Start()
    {
        col = GetComponent<Collider2D>();

        rb = rbPhysics._rb.GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        
        if (c.gameObject.tag == "Player")
        {
            onLand = true;
            if (rb.velocity.y < -1)
            {
                var pos = c.transform.position;
                Landing(pos);
                rbPhysics._rb.PlayLandingSound();
            }
            
            
        }
    }

    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            // A speed of exactly 1 matches neither branch, so the current state holds. For
            // example, slowing from 3 to 0.8 stops walking, and the stop-tail effect plays only if
            // vertical speed is exactly 0.
            if (Mathf.Abs(rb.velocity.x) > 1 && !moving)
            {
                moving = true;
                rbPhysics._rb.LandWalk(false);
            }
            else if (Mathf.Abs(rb.velocity.x) < 1 && moving)
            {
                moving = false;

                if (Mathf.Abs(rb.velocity.y) == 0)
                {
                    rbPhysics._rb.PlayStopTail();
                }

                rbPhysics._rb.LandWalk(true);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            if (Mathf.Abs(rb.velocity.y) == 0)
            {
                rbPhysics._rb.PlayStopTail();
            }

            rbPhysics._rb.LandWalk(true);
            // Walking starts again on the next entry, whatever the speed on leaving.
            moving = false;
        }
    }

    void Landing(Vector3 pos)
    {
        
            
            Land.transform.position = rbPhysics._rb.transform.position;
            

            Land.Play();
        
    }
}
