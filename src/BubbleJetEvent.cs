/*
 * Shared clock for all bubble jets. Every two seconds its coroutine raises one of the two static
 * events, alternating between them. currentEmission starts false, so the first event raised is
 * OnTurnOffJets, and true is what leads to OnTurnOnJets next time.
 */
using UnityEngine;
using System.Collections;

public class BubbleJetEvent : MonoBehaviour {

    public delegate void JetoBubble();
    public static event JetoBubble OnTurnOffJets;
    public static event JetoBubble OnTurnOnJets;

    bool currentEmission;
    bool jetActive = true;
    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    void Start()
    {
        StartCoroutine(bubbleCycle(2f));
    }

    IEnumerator bubbleCycle(float t)
    {
        float tmax = t;

        while (jetActive)
        {
            t -= Time.deltaTime;
            if (t <= 0)
            {
                if (currentEmission)
                {
                    // The event is copied to a local before the null check, so an unsubscribe
                    // between the check and the call cannot leave it null.
                    JetoBubble turnOn = OnTurnOnJets;
                    if (turnOn != null)
                    {
                        turnOn();
                    }
                    currentEmission = false;
                }
                else if (currentEmission == false)
                {
                    JetoBubble turnOff = OnTurnOffJets;
                    if (turnOff != null)
                    {
                        turnOff();
                    }
                    currentEmission = true;
                }
                // The countdown restarts at tmax after each event, so events alternate at a fixed
                // interval.
                t = tmax;
            }
            yield return wfu;
        }
    }
}
