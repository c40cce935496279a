/*
 * Each physics step, casts three short downward rays from the left, centre and right points
 * against the ground layers and stores whether any hit, which IsGrounded then reports.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    [SerializeField] private Transform L, Centre, R;
    [SerializeField] private LayerMask ground;
    private bool grounded;
    private Vector3 downLine = new Vector3(0, -0.025f, 0);

    public bool IsGrounded()
    {
        return grounded;
    }

    private void FixedUpdate()
    {
        if (Physics2D.Raycast(L.position, downLine, 0.025f, ground) || Physics2D.Raycast(R.position, downLine, 0.025f, ground) || Physics2D.Raycast(Centre.position, downLine, 0.025f, ground))
        {
            grounded = true;
        }
        else
        {
            grounded = false;
        }
    }
}
