/*
 * A single bubble jet that, while enabled, follows the static on and off events from
 * BubbleJetEvent. Turning on plays a random clip, enables its collider and starts particle
 * emission. Turning off clears the flag, disables the collider, stops emission and stops clip 0.
 * BubbleJetZone reads thrust from it to push the player.
 */
using UnityEngine;
using System.Collections;

public class BubbleJet : SoundMultiChoice {

    [SerializeField]
    ParticleSystem jet;

    [SerializeField] Collider2D col;
    public float thrust = 1f;
    bool currentEmission;

    [SerializeField]
    bool jetActive = true;

    [SerializeField]
    float interValSeconds = 2;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps disabled or destroyed jets out of
        // the static event lists.
        BubbleJetEvent.OnTurnOnJets += Bubbles;
        BubbleJetEvent.OnTurnOffJets += NoBubbles;
    }

    void OnDisable()
    {
        BubbleJetEvent.OnTurnOnJets -= Bubbles;
        BubbleJetEvent.OnTurnOffJets -= NoBubbles;
    }

    IEnumerator bubbleCycle(float t)
    {
        float tmax = t;

        while (jetActive)
        {
            t -= Time.deltaTime;
            if (t <= 0)
            {
                // Each time the countdown expires, the jet flips to the opposite of its current
                // emission state, then the timer restarts at tmax.
                if (currentEmission)
                {
                    NoBubbles();
                }
                else if (currentEmission == false)
                {
                    Bubbles();
                }
                t = tmax;
            }
            yield return wfu;
        }
    }

    void NoBubbles()
    {
        currentEmission = false;
        col.enabled = false;
        jet.SetEmission(false);
        Stop(0);
    }



    void Bubbles()
    {
        PlayRandomClip (0, 0, 8);
        currentEmission = true;
        col.enabled = true;
        jet.SetEmission(true);
    }
}
