// Stand-in for the Unity engine (UnityEngine.dll): video clips and the video player.
// Plain: a clip plays for its length on the engine clock (at least the frame it starts in) and draws nothing.
using System;

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        internal VideoClip() { }

        public double length { get; internal set; }
    }

    public class VideoPlayer : Behaviour
    {
        bool m_Playing;
        bool m_AutoPlayArmed = true;
        float m_Start;
        AudioSource m_AudioSource;

        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool playOnAwake { get; set; } = true;
        float length { get { return clip != null ? (float)clip.length : 0f; } }

        // Playing from activation (play on awake) or Play until the clip's length has passed.
        public bool isPlaying
        {
            get
            {
                bool active = enabled && gameObject != null && gameObject.activeInHierarchy;
                if (!active)
                {
                    // Play on awake starts the clip again the next time the player is active.
                    m_Playing = false;
                    m_AutoPlayArmed = true;
                    return false;
                }
                if (m_AutoPlayArmed && playOnAwake && clip != null)
                    Play();
                if (m_Playing && Time.time > m_Start && Time.time - m_Start >= length)
                    m_Playing = false;
                return m_Playing;
            }
        }

        public void Play()
        {
            m_AutoPlayArmed = false;
            if (clip == null) return;
            m_Playing = true;
            m_Start = Time.time;
        }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { m_AudioSource = source; }
        public void Stop() { m_Playing = false; m_AutoPlayArmed = false; }
    }
}
