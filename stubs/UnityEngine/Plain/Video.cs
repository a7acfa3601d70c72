// Stand-in for the Unity engine (UnityEngine.dll): video clips and the video player.
// Plain: a played clip runs for its length on the engine clock and draws nothing.
using System;

namespace UnityEngine.Video
{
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
        float m_Start;

        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public bool isPrepared { get { return clip != null; } }
        public double length { get { return clip != null ? clip.length : 0.0; } }
        public event EventHandler loopPointReached;

        public double time
        {
            get { return m_Playing ? (Time.time - m_Start) * playbackSpeed : 0.0; }
            set { m_Start = Time.time - (float)value / (playbackSpeed != 0f ? playbackSpeed : 1f); }
        }

        // Playing until the clip's length has passed; the end raises loopPointReached.
        public bool isPlaying
        {
            get
            {
                if (m_Playing && !isLooping && time >= length)
                {
                    m_Playing = false;
                    if (loopPointReached != null) loopPointReached(this);
                }
                return m_Playing;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true;
            m_Start = Time.time;
        }

        public void Prepare() { }
        public void Pause() { m_Playing = false; }
        public void Stop() { m_Playing = false; }
    }
}
