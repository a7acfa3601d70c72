// Stand-in for the Unity engine (UnityEngine.dll): audio sources, clips, listener and mixers.
// Plain: they hold their values and play nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        internal AudioMixer m_Mixer;

        internal AudioMixerGroup() { }

        // The mixer the group belongs to (a blank one holding only this group when none was given).
        public AudioMixer audioMixer
        {
            get
            {
                if (m_Mixer == null)
                {
                    m_Mixer = new AudioMixer();
                    m_Mixer.m_Groups.Add(this);
                }
                return m_Mixer;
            }
        }
    }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        internal readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

        internal AudioMixer() { }

        // A mixer asset with groups of the given names, as the editor makes one (a host registers it with EngineLoop.RegisterResource).
        public static AudioMixer Create(params string[] groupNames)
        {
            var mixer = new AudioMixer();
            foreach (var name in groupNames)
                mixer.m_Groups.Add(new AudioMixerGroup { name = name, m_Mixer = mixer });
            return mixer;
        }

        public bool SetFloat(string name, float value)
        {
            m_Values[name] = value;
            return true;
        }

        // The mixer's groups whose name contains the given text.
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return m_Groups.FindAll(g => string.IsNullOrEmpty(subPath) || g.name.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
        }
    }
}

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public class AudioListener : Behaviour
    {
    }

    // Plays nothing: isPlaying stays false.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isPlaying { get { return false; } }

        public void Play() { }
        public void PlayDelayed(float delay) { }
        public void Stop() { }
        public void Pause() { }
        public void UnPause() { }
    }
}
