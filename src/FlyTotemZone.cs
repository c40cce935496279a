/*
 * Switches the player in and out of flight around a totem. StartFlying acts only from notFlying:
 * it gives the zone collider to rbPhysics, turns on the particle links on both totem and player,
 * and sets a short input delay that callers can read through isDelayed. StopFlying reverses all of
 * this without checking the current state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyTotemZone : SoundBase
{
    public enum flightState { notFlying, flying };

    [SerializeField]
    private CircleCollider2D flightZone;
    [SerializeField]
    private TotemParticleController tot;

    private flightState currentState;

    /// <summary>
    /// True for about half a second after flight starts, while inputDelay runs.
    /// </summary>
    private bool delay = false;


    public void StartFlying()
    {
        switch (currentState)
        {
            case flightState.notFlying:
                Play(0);
                StartCoroutine(inputDelay(0.5f));
                // The player physics gets this circle collider as the area it may fly in.
                rbPhysics._rb.SetFlyZone(flightZone);
                tot.ConnectTotem();
                rbPhysics._rb.GetComponent<PlayerTotemParticles>().ConnectTotem(tot.transform);
                currentState = flightState.flying;
                break;
            case flightState.flying:
                break;
            default:
                break;
        }
    }

    public bool isDelayed()
    {
        return delay;
    }

    public flightState GetCurrentFlightState()
    {
        return currentState;
    }

    /// <summary>
    /// Counts t down in 0.1 s steps and waits 0.1 s per step, so the flag stays set for roughly t
    /// seconds.
    /// </summary>
    IEnumerator inputDelay(float t)
    {
        delay = true;
        while (t > 0)
        {
            t -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        delay = false;
    }

    /// <summary>
    /// Plays sound 1, where StartFlying plays sound 0. It runs even when not flying and resets the
    /// state to notFlying.
    /// </summary>
    public void StopFlying()
    {
        Play(1);
        rbPhysics._rb.LeaveFlyZone();
        tot.DisconnectTotem();
        rbPhysics._rb.GetComponent<PlayerTotemParticles>().DisconnectTotem();
        currentState = flightState.notFlying;
    }

}
