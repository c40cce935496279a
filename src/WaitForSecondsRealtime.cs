/*
 * Yield instruction that keeps a coroutine waiting until the real-time clock passes a deadline.
 * Time.timeScale has no effect on it.
 */
using UnityEngine;

public class WaitForSecondsRealtime : CustomYieldInstruction
{
    float waitTime;

    public WaitForSecondsRealtime(float time)
    {
        waitTime = Time.realtimeSinceStartup + time;
    }

    public override bool keepWaiting
    {
        get { return Time.realtimeSinceStartup < waitTime; }
    }

    /// <summary>
    /// Takes an absolute realtimeSinceStartup value, not a duration.
    /// </summary>
    public void SetWaitTime(float time)
    {
        waitTime = time;
    }
};
