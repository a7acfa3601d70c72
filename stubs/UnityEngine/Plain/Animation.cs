// Stand-in for the Unity engine (UnityEngine.dll): Animator and animation assets.
// Plain: the animator holds its parameters and the state last played; no clip is evaluated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    [Serializable]
    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
        public int nameHash { get { return Animator.StringToHash(name); } }
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;

        public int shortNameHash { get { return Animator.StringToHash(m_Name ?? ""); } }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + m_Name); } }
        // No clip is evaluated, so a state lasts no time.
        public float length { get { return 0f; } }

        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(m_Name)) return false;
            return name == m_Name || name == "Base Layer." + m_Name;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();

        List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();
        string m_State;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }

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

        AnimatorControllerParameter Param(string name, AnimatorControllerParameterType type)
        {
            foreach (AnimatorControllerParameter p in m_Parameters)
                if (p.name == name) return p;
            AnimatorControllerParameter added = new AnimatorControllerParameter { name = name, type = type };
            m_Parameters.Add(added);
            return added;
        }

        AnimatorControllerParameter Find(string name)
        {
            foreach (AnimatorControllerParameter p in m_Parameters)
                if (p.name == name) return p;
            return null;
        }

        public void SetBool(string name, bool value) { Param(name, AnimatorControllerParameterType.Bool).defaultBool = value; }
        public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
        public bool GetBool(string name) { AnimatorControllerParameter p = Find(name); return p != null && p.defaultBool; }
        public bool GetBool(int id) { return GetBool(NameOf(id)); }
        public void SetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger).defaultBool = true; }
        public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
        public void ResetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger).defaultBool = false; }
        public void ResetTrigger(int id) { ResetTrigger(NameOf(id)); }
        public void SetFloat(string name, float value) { Param(name, AnimatorControllerParameterType.Float).defaultFloat = value; }
        public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }
        public float GetFloat(string name) { AnimatorControllerParameter p = Find(name); return p != null ? p.defaultFloat : 0f; }
        public void SetInteger(string name, int value) { Param(name, AnimatorControllerParameterType.Int).defaultInt = value; }
        public int GetInteger(string name) { AnimatorControllerParameter p = Find(name); return p != null ? p.defaultInt : 0; }

        public void Play(string stateName) { m_State = stateName; }
        public void Play(string stateName, int layer) { m_State = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; }
        public void Play(int stateNameHash) { m_State = NameOf(stateNameHash); }
        public void CrossFade(string stateName, float normalizedTransitionDuration) { m_State = stateName; }
        public void Rebind() { m_State = null; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_Name = m_State };
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
    }

    [Serializable]
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    // A curve of keys evaluated with cubic Hermite interpolation between them, clamped at both ends.
    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }
        }
        public int length { get { return m_Keys.Count; } }
        public Keyframe this[int index] { get { return m_Keys[index]; } }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
            if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
            m_Keys.Insert(i, key);
            return i;
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            Keyframe last = m_Keys[m_Keys.Count - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe a = m_Keys[i - 1], b = m_Keys[i];
            float dt = b.time - a.time;
            float t = (time - a.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }
    }
}
