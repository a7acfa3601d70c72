// Stand-in for the Unity engine (UnityEngine.dll): Animator and AnimationCurve.
// Plain: the animator holds its parameters and the state last played; no clip is evaluated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    [Serializable]
    public class AnimatorControllerParameter
    {
        internal float m_Float;
        internal bool m_Bool;

        public string name { get; set; } = "";
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;

        // No clip is evaluated, so a state lasts no time.
        public float length { get { return 0f; } }

        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(m_Name)) return false;
            return name == m_Name || name == "Base Layer." + m_Name;
        }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();

        List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();
        string m_State;

        public float speed { get; set; } = 1f;

        // The parameters the animator has been given so far.
        public AnimatorControllerParameter[] parameters { get { return m_Parameters.ToArray(); } }
        public int parameterCount { get { return m_Parameters.Count; } }

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                int hash = (int)h;
                lock (s_Names) s_Names[hash] = name ?? "";
                return hash;
            }
        }

        static string NameOf(int id)
        {
            string name;
            lock (s_Names) return s_Names.TryGetValue(id, out name) ? name : "#" + id;
        }

        /// <summary>
        /// A name not seen before gets a new parameter of the requested type, so the setters always
        /// succeed, unlike Unity, which warns that the parameter does not exist and sets nothing.
        /// </summary>
        AnimatorControllerParameter Param(string name, AnimatorControllerParameterType type)
        {
            AnimatorControllerParameter p = m_Parameters.Find(q => q.name == name);
            if (p == null)
            {
                p = new AnimatorControllerParameter { name = name, type = type };
                m_Parameters.Add(p);
            }
            return p;
        }

        public void SetBool(string name, bool value) { Param(name, AnimatorControllerParameterType.Bool).m_Bool = value; }
        public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
        public bool GetBool(string name) { AnimatorControllerParameter p = m_Parameters.Find(q => q.name == name); return p != null && p.m_Bool; }
        public bool GetBool(int id) { return GetBool(NameOf(id)); }
        public void SetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger).m_Bool = true; }
        public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
        public void ResetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger).m_Bool = false; }
        public void ResetTrigger(int id) { ResetTrigger(NameOf(id)); }
        public void SetFloat(string name, float value) { Param(name, AnimatorControllerParameterType.Float).m_Float = value; }
        public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }

        /// <summary>
        /// The state is stored at once, so the next GetCurrentAnimatorStateInfo already reports it,
        /// whereas Unity switches states at the animator's next update.
        /// </summary>
        public void Play(string stateName) { m_State = stateName; }

        /// <summary>
        /// The layer index is ignored and the one stored state is returned, unlike Unity, which
        /// gives the state of the requested layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_Name = m_State };
        }
    }

    // Two or more keys joined by cubic Hermite segments with the keys' tangents, clamped at both ends.
    [Serializable]
    public class AnimationCurve
    {
        [Serializable]
        struct Key
        {
            public float time, value, inTangent, outTangent;
        }

        Key[] m_Keys = new Key[0];

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            Key last = m_Keys[m_Keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Key a = m_Keys[i - 1], b = m_Keys[i];
            float dt = b.time - a.time;
            float t = (time - a.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }

        // Flat tangents at both keys: the value eases in and out.
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            AnimationCurve curve = new AnimationCurve();
            Key a = new Key { time = timeStart, value = valueStart }, b = new Key { time = timeEnd, value = valueEnd };
            curve.m_Keys = timeStart <= timeEnd ? new Key[] { a, b } : new Key[] { b, a };
            return curve;
        }
    }
}
