/*
 * Base for sound components, giving subclasses index-based control over the serialized
 * AudioSources: playing, stopping, muting, a head clip followed by a body clip, short volume fades
 * and changes to exposed mixer parameters. Volume fades share slowerRunning, lastVol and lastCoro,
 * so one fade runs at a time. Parameter ramps read the current mixer value and lerp to the target,
 * either by frame time or in fixed real-time steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

public class SoundBase : MonoBehaviour {
    [SerializeField]
    AudioSource[] AudioSources;
    bool slowerRunning;

    public enum Volumes {
        Null,
        Increase,
        Decrease
    }

    Volumes lastVol;

    IEnumerator lastCoro;
    WaitForSecondsRealtime wfsr;
    WaitForFixedUpdate wfu = new WaitForFixedUpdate();
  
    /// <summary>
    /// The real-time form of Realtimer reuses this wait object, so it needs Start to have run
    /// first.
    /// </summary>
    private void Start() {
        wfsr = new WaitForSecondsRealtime(0);
    }

    /// <summary>
    /// Plays head now and body once diff seconds have passed; with diff 0.5, body starts on the
    /// first fixed step after t drops below zero.
    /// </summary>
    protected void HeadBody(int head, int body, float diff)
    {
        Play(head);
        StartCoroutine(HeadBodyCoro(body, diff));
    }

    IEnumerator HeadBodyCoro(int body, float t)
    {
        float tmax = t;
        while (t >= 0)
        {
            t -= Time.deltaTime;
            yield return wfu;
        }
        Play(body);
    }

    /// <summary>
    /// A fade starts only if the volume can still move that way, no fade is running and the
    /// direction differs from the last one requested. So repeating Increase does nothing until a
    /// Decrease is asked for, and each fade takes 0.1 s.
    /// </summary>
    protected void FadeVolume(int sourceNumber, Volumes v) {
            switch (v) {
                case Volumes.Increase:
                    if (AudioSources[sourceNumber].volume < 1 && !slowerRunning && lastVol != v) {
                        slowerRunning = false;
                        if (lastCoro != null)
                        {
                            StopCoroutine(lastCoro);
                        }
                        lastVol = Volumes.Increase;
                        lastCoro = SlowUp(.1f, AudioSources[sourceNumber], v);
                        StartCoroutine(lastCoro);
                        
                    }
                    break;

                case Volumes.Decrease:
                    if (AudioSources[sourceNumber].volume > 0 && !slowerRunning && lastVol != v) {
                        slowerRunning = false;
                        if (lastCoro != null)
                        {
                            StopCoroutine(lastCoro);
                        }
                        lastVol = Volumes.Decrease;
                        lastCoro = SlowUp(.1f, AudioSources[sourceNumber], v);
                        StartCoroutine(lastCoro);
                       
                    }
                    break;

            }
    }

    /// <summary>
    /// Drives the volume from 0 to 1 or from 1 to 0, whatever its starting level: for a Decrease at
    /// t = 0.05 of 0.1, amount is 0.5 and so is the volume.
    /// </summary>
    IEnumerator SlowUp(float t, AudioSource au, Volumes v) {
        float tmax = t;
        slowerRunning = true;
        while (t >= 0 && slowerRunning) {
            float amount = 0;
            switch (v)
            {
                case Volumes.Increase:
                    amount = 1 - (1.0f / tmax * t);
                    break;
                case Volumes.Decrease:
                    amount = 1 * (1.0f / tmax * t);
                    break;
            }
           
            au.volume = Mathf.Lerp(0, 1, amount);
            t -= Time.deltaTime;
            
            yield return wfu;
        }
        slowerRunning = false;
    }

    protected void SetAudioClip(AudioClip ac, int sourceNumber) {
        AudioSources[sourceNumber].clip = ac;
    }

    /// <summary>
    /// Does nothing if the source is already playing, so repeated calls do not restart it.
    /// </summary>
    protected void Play(int sourceNumber) {
        if (AudioSources[sourceNumber] != null && !AudioSources[sourceNumber].isPlaying) {
            AudioSources[sourceNumber].Play();
        }     
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so PlayRandomSource(0, 3) picks source 0, 1
    /// or 2 only.
    /// </summary>
    protected void PlayRandomSource(int from, int to)
    {
        int SourceChoice = Random.Range(from, to);

        if (AudioSources[SourceChoice] != null && !AudioSources[SourceChoice].isPlaying)
            AudioSources[SourceChoice].Play();
    }

    protected void Stop(int sourceNumber)
    {
        if (AudioSources[sourceNumber] != null && AudioSources[sourceNumber].isPlaying)
            AudioSources[sourceNumber].Stop();
    }

    protected void Mute(int sourceNumber, bool muteAudio) {
        if (AudioSources[sourceNumber] != null)
            AudioSources[sourceNumber].mute = muteAudio;
    }

    /// <summary>
    /// namedParam must be a parameter exposed on the mixer behind this source's output group. The
    /// real-time form waits with WaitForSecondsRealtime, so Time.timeScale does not affect it.
    /// </summary>
    protected void ChangeNamedParameter(int sourceNumber, string namedParam, float value, float overTime, bool useRealtime,float interval = .1f) {
        //make audio source into audio mixer object
        AudioMixerGroup mixGroup = getAudioMixer(sourceNumber);

        if(useRealtime)
            StartCoroutine(Realtimer(overTime, interval, mixGroup, value, namedParam));
        else if(!useRealtime)
            StartCoroutine(Realtimer(overTime, mixGroup, value, namedParam));
    }

    protected void ChangeNamedParameter(int sourceNumber, string namedParam, float value) {
        AudioMixerGroup mixGroup = getAudioMixer(sourceNumber);
        mixGroup.audioMixer.SetFloat(namedParam, value);
    }

    /// <summary>
    /// ClearFloat hands the parameter back to the mixer's snapshots.
    /// </summary>
    protected void ChangeNamedParameter(int sourceNumber, string namedParam) {
        AudioMixerGroup mixGroup = getAudioMixer(sourceNumber);
        mixGroup.audioMixer.ClearFloat(namedParam);
    }

    AudioMixerGroup getAudioMixer(int sourceNumber) {
        return AudioSources[sourceNumber].outputAudioMixerGroup;
    }

    /// <summary>
    /// Moves by waitInterval per step rather than by measured time: t = 1 with an interval of 0.1
    /// gives about ten steps, with amount rising by 0.1 each.
    /// </summary>
    IEnumerator Realtimer(float t, float waitInterval, AudioMixerGroup amg, float value, string param) {
        wfsr.SetWaitTime(waitInterval);
        float tmax = t;
        float valueCurrent = 0;
        amg.audioMixer.GetFloat(param, out valueCurrent);
      while (t > 0) {
            float amount = 1 - (1.0f / tmax * t);
            amg.audioMixer.SetFloat(param, Mathf.Lerp(valueCurrent, value, amount));
            t -= waitInterval;
            yield return wfsr;
        }
        // The loop's last step falls short of the end, so the target is set once it is over.
        amg.audioMixer.SetFloat(param, value);
    }

    /// <summary>
    /// Steps by Time.deltaTime on fixed updates, so this ramp follows game time.
    /// </summary>
    IEnumerator Realtimer(float t, AudioMixerGroup amg, float value, string param) {
        float tmax = t;
        float valueCurrent = 0;
        amg.audioMixer.GetFloat(param, out valueCurrent);
      while (t > 0) {
            float amount = 1 - (1.0f / tmax * t);
            amg.audioMixer.SetFloat(param, Mathf.Lerp(valueCurrent,value, amount));
            t -= Time.deltaTime;
            yield return wfu;
        }
        amg.audioMixer.SetFloat(param, value);
    }

}
