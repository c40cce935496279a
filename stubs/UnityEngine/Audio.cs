// A plain stand-in for the engine's audio (sources, clips, listener, mixers and snapshots),
// written from the game's callers. No sound is made: a source counts as playing for its clip's
// length, and mixers keep the values the game sets.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    // Blank clips: the host gives each a length in seconds.
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public AudioMixerGroup outputAudioMixerGroup { get; }

        // Sound runs on real time, as in the engine, so time scale does not stretch a clip.
        // Deactivating or disabling the source ends it.
        public bool isPlaying
        {
            get
            {
                if (playing && (!isActiveAndEnabled || clip == null || (!loop && Time.unscaledTime - startedAt >= clip.length)))
                    playing = false;
                return playing;
            }
        }

        // A disabled source, or one with no clip, plays nothing.
        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Stop() { playing = false; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        // False (and 0) for a parameter never set: the snapshots' own values are not modelled.
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
        public bool ClearFloat(string name) { return values.Remove(name); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; }
    }

    public class AudioMixerSnapshot : Object
    {
        // Host-facing (not in the engine): the snapshot last transitioned to.
        public static AudioMixerSnapshot current;

        public void TransitionTo(float timeToReach) { current = this; }
    }
}
