// Stand-in for the Unity engine (UnityEngine.dll): ParticleSystem and its renderer.
// Plain: the system and its modules hold their values; nothing is emitted or drawn.
using System;

namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        float m_Duration = 5f;
        bool m_Loop = true;
        bool m_PlayOnAwake = true;
        MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);
        MinMaxGradient m_ColorOverLifetime = new MinMaxGradient(Color.white);
        Burst[] m_Bursts = new Burst[0];
        bool m_EmissionEnabled = true;
        bool m_Playing;
        bool m_Paused;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing; } }
        public bool isEmitting { get { return isPlaying; } }
        public int particleCount { get { return 0; } }
        public float time { get; set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            m_Playing = true;
            m_Paused = false;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            m_Playing = false;
            m_Paused = false;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false);
        }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            if (m_Playing) m_Paused = true;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Pause(false);
        }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren)
        {
            time = 0f;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Clear(false);
        }
        public bool IsAlive() { return isPlaying; }
        public bool IsAlive(bool withChildren) { return isPlaying; }
        public void Emit(int count) { }
        public void Simulate(float t) { time += t; }

        ParticleSystem[] Children()
        {
            if (gameObject == null) return new ParticleSystem[0];
            return Array.FindAll(GetComponentsInChildren<ParticleSystem>(true), p => p != this);
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
            public int burstCount { get { return m_System.m_Bursts.Length; } }
            public void SetBursts(Burst[] bursts) { m_System.m_Bursts = bursts != null ? (Burst[])bursts.Clone() : new Burst[0]; }
            public int GetBursts(Burst[] bursts)
            {
                int n = Math.Min(bursts.Length, m_System.m_Bursts.Length);
                Array.Copy(m_System.m_Bursts, bursts, n);
                return n;
            }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem m_System;

            internal ColorOverLifetimeModule(ParticleSystem system) { m_System = system; }

            public MinMaxGradient color { get { return m_System.m_ColorOverLifetime; } set { m_System.m_ColorOverLifetime = value; } }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }

            public Color color { get; set; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        [Serializable]
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public float constant { get; set; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        [Serializable]
        public struct Burst
        {
            public Burst(float time, MinMaxCurve count, int cycleCount, float repeatInterval)
            {
                this.time = time;
                this.count = count;
                this.cycleCount = cycleCount;
                this.repeatInterval = repeatInterval;
            }

            public float time { get; set; }
            public MinMaxCurve count { get; set; }
            public int cycleCount { get; set; }
            public float repeatInterval { get; set; }
        }
    }
}
