/*
 * Plays a random GongClips entry through index 0 at Start, then again every ten seconds for as
 * long as the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GongChoice : SoundBase
{
    [SerializeField] AudioClip[] GongClips;
    void PlayGong()
    {
        SetAudioClip(GongClips[Random.Range(0, GongClips.Length)], 0);
        Play(0);
    }
    void Start()
    {
        StartCoroutine(TenTimer());
    }

    IEnumerator TenTimer()
    {
        while (true)
        {
            PlayGong();
                // Realtime seconds ignore Time.timeScale, so the gongs keep their pace while the
                // game is paused or slowed.
                yield return new WaitForSecondsRealtime(10);
        }
    }
}
