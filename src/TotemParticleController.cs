/*
 * Totem-side half of the particle link, mirroring PlayerTotemParticles. At Start it takes
 * playerTarget from the PlayerTotemParticles on the rbPhysics object. While Connected, each
 * physics step turns the totem to face that point and sets the jet lifetime from their distance.
 */
using UnityEngine;

public class TotemParticleController : MonoBehaviour
{
    [SerializeField]
    Transform totemTarget;
    [SerializeField]
    ParticleSystem jet;
    [SerializeField]
    ParticleSystem bubble;

    float distance;
    totemState currentTotemState = totemState.Disconnected;
    Transform playerTarget;

    enum totemState { Disconnected, Connected};

    private void Start()
    {
        // This needs a PlayerTotemParticles on the rbPhysics object, and its playerTarget must
        // already be assigned.
        playerTarget = rbPhysics._rb.GetComponent<PlayerTotemParticles>().playerTarget;
    }
    
    void JetFacer()
    {
        totemTarget.LookAt(playerTarget);
        CalcDistance();
    }

    /// <summary>
    /// Uses the same mapping as the player side: distance times 0.25, clamped to 0..1, then scaled
    /// by 0.84. At 3 units the lifetime is 0.63.
    /// </summary>
    void CalcDistance()
    {
        distance = Vector2.Distance(totemTarget.position, playerTarget.position);
        distance = 0.25f * distance;
        jet.startLifetime = Mathf.Lerp(0f, 0.84f, distance);
    }

    /// <summary>
    /// There is no target parameter because the player target is fixed at Start.
    /// </summary>
    public void ConnectTotem()
    {
        bubble.SetEmission(true);
        jet.SetEmission(true);
        currentTotemState = totemState.Connected;
    }

    public void DisconnectTotem()
    {
        currentTotemState = totemState.Disconnected;
        bubble.SetEmission(false);
        jet.SetEmission(false);
    }

    void FixedUpdate()
    {
        switch (currentTotemState)
        {
            case totemState.Disconnected:
                
                break;
            case totemState.Connected:
                JetFacer();
                break;
            default:
                break;
        }
    }
}
