/*
 * Lets a subclass pick a clip from variationClips, put it on an AudioSource and play it through
 * SoundBase.
 */
using UnityEngine;

public class SoundMultiChoice : SoundBase {
    [SerializeField]
    AudioClip[] variationClips;
    protected void Play(int AudioSourceNo, int VariationId) {
        SetAudioClip(variationClips[VariationId], AudioSourceNo);
        Play(AudioSourceNo);
    }

    protected void PlayRandomClip(int AudioSourceNo)
    {
        // The int Range excludes its maximum, so Length lets every clip be chosen.
        SetAudioClip(variationClips[Random.Range(0, variationClips.Length)], AudioSourceNo);
        Play(AudioSourceNo);
    }

    /// <summary>
    /// Plays nothing unless fromVar is at least 0 and toVar is at most the last index. Because
    /// toVar is exclusive, with 5 clips the picks run from fromVar to 3.
    /// </summary>
    protected void PlayRandomClip(int AudioSourceNo, int fromVar, int toVar)
    {
        if (toVar <= variationClips.Length-1 && fromVar >= 0)
        {
            SetAudioClip(variationClips[Random.Range(fromVar, toVar)], AudioSourceNo);
            Play(AudioSourceNo);
        }
    }
}
