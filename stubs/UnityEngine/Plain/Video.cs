// Stand-in for the Unity engine (UnityEngine.dll): video clips and the video player.
// Plain: a clip plays for its length on the engine clock (at least the frame it starts in) and draws nothing.
using System;

namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }

    public class VideoClip : Object
    {
        internal VideoClip() { }

        public double length { get; internal set; }
        public uint width { get; internal set; }
        public uint height { get; internal set; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        bool m_Playing;
        bool m_AutoPlayArmed = true;
        float m_Start;
        AudioSource m_AudioSource;

        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;
        public double length { get { return clip != null ? clip.length : 0.0; } }
        public event EventHandler loopPointReached;

        public double time { get { return m_Playing ? (Time.time - m_Start) * playbackSpeed : 0.0; } }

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
                if (m_Playing && !isLooping && Time.time > m_Start && time >= length)
                {
                    m_Playing = false;
                    if (loopPointReached != null) loopPointReached(this);
                }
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
        public AudioSource GetTargetAudioSource(ushort trackIndex) { return m_AudioSource; }
        public void Prepare() { }
        public void Pause() { m_Playing = false; }
        public void Stop() { m_Playing = false; m_AutoPlayArmed = false; }
    }
}
