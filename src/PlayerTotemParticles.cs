/*
 * Player-side half of the totem link. While Connected, each physics step turns playerTarget to
 * face the totem and sets the jet's particle lifetime from the distance between them.
 * TotemParticleController mirrors this from the totem side.
 */
using UnityEngine;

public class PlayerTotemParticles : MonoBehaviour
{
    public Transform playerTarget;

    [SerializeField]
    Transform totemTarget;
    [SerializeField]
    ParticleSystem jet;
    [SerializeField]
    ParticleSystem bubble;

    float distance;
    totemState currentTotemState = totemState.Disconnected;
    

    enum totemState { Disconnected, Connected};

    void JetFacer()
    {
        // LookAt turns playerTarget so that its forward axis points at the totem.
        playerTarget.LookAt(totemTarget);
        CalcDistance();
    }

    /// <summary>
    /// Quarter of the distance is the Lerp factor, which Mathf.Lerp clamps to 0..1. At 2 units the
    /// factor is 0.5 and the lifetime is 0.42. At 4 units or more it is 0.84.
    /// </summary>
    void CalcDistance()
    {
        distance = Vector2.Distance(totemTarget.position, playerTarget.position);
        distance = 0.25f * distance;
        jet.startLifetime = Mathf.Lerp(0f, 0.84f, distance);
    }

    /// <summary>
    /// Sets the target before switching to Connected, so FixedUpdate never aims at an old totem.
    /// </summary>
    public void ConnectTotem(Transform t)
    {
        totemTarget = t;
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
