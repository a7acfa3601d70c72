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
        MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);
        Burst[] m_Bursts = new Burst[0];
        MinMaxGradient m_ColorOverLifetime = new MinMaxGradient(Color.white);
        bool m_Playing;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }

        // Play and Stop reach the systems below this one too, as the engine's default does.
        public void Play()
        {
            foreach (ParticleSystem p in Tree()) p.m_Playing = true;
        }

        public void Stop()
        {
            foreach (ParticleSystem p in Tree()) p.m_Playing = false;
        }

        public void Clear() { }

        ParticleSystem[] Tree()
        {
            return gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
            public void SetBursts(Burst[] bursts) { m_System.m_Bursts = bursts != null ? (Burst[])bursts.Clone() : new Burst[0]; }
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
            public MinMaxCurve(float constant) { this.constant = constant; }

            public float constant { get; set; }
        }

        [Serializable]
        public struct Burst
        {
            public Burst(float time, MinMaxCurve count, int cycleCount, float repeatInterval)
            {
                // This stub drops cycleCount and repeatInterval, unlike Unity, whose Burst keeps
                // both.
                this.time = time;
                this.count = count;
            }

            public float time { get; set; }
            public MinMaxCurve count { get; set; }
        }
    }
}
