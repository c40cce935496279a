/*
 * Switches the player's land-walk state when the player passes through this trigger:
 * LandWalk(false) on entry and LandWalk(true) on exit, with the stop-tail effect if the player
 * leaves with zero vertical speed.
 */
using UnityEngine;

public class DustTrigger : MonoBehaviour {
    
    [SerializeField] ParticleSystem Land;
    Collider2D col;
    Rigidbody2D rb;

    /// <summary>
    /// Stops a second entry before an exit from repeating the LandWalk(false) call.
    /// </summary>
    bool dustplaying = false;
    
    void Start () {
        col = GetComponent<Collider2D>();
        rb = rbPhysics._rb.GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag =="Player" && !dustplaying)
        {
            dustplaying = true;
            rbPhysics._rb.LandWalk(false);
        }

    }

    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag=="Player")
        {
            dustplaying = false;
            rbPhysics._rb.LandWalk(true);

            if (Mathf.Abs(rb.velocity.y) == 0)
            {
                rbPhysics._rb.PlayStopTail();
            }
        }
    }

    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.tag == "Player")
        {

        }
    }
}
