// Stand-in for the Unity engine (UnityEngine.dll): the frame loop the host drives, and the engine's clock (Time).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		internal static readonly List<Object> s_pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> s_timedDestroy = new List<KeyValuePair<float, Object>>();
		internal static bool s_inFrame;

		internal sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		public static void RegisterScene(string name, Action build)
		{
			SceneManager.Register(name, build);
		}

		// A prefab or asset for Resources.Load(path): a GameObject tree leaves the scene (build it inactive, so no script wakes).
		public static void RegisterResource(string path, Object asset)
		{
			Resources.Register(path, asset);
		}

		public static void RunFrame(float deltaTime = 1f / 30f)
		{
			s_inFrame = true;
			try
			{
				Time.Advance(deltaTime);
				RunStarts();
				// FixedUpdate runs exactly once per frame whatever deltaTime is, whereas Unity
				// runs it zero or more times per frame at its fixed time step.
				foreach (var b in s_behaviours.ToArray())
					if (b.m_started && b.isActiveAndEnabled)
						b.CallIfPresent("FixedUpdate");
				ResumeCoroutines(WaitKind.Fixed);
				foreach (var b in s_behaviours.ToArray())
					if (b.m_started && b.isActiveAndEnabled)
						b.CallIfPresent("Update");
				AI.NavMeshAgent.StepAll(deltaTime);
				RunInvokes();
				ResumeCoroutines(WaitKind.Frame);
				foreach (var b in s_behaviours.ToArray())
					if (b.m_started && b.isActiveAndEnabled)
						b.CallIfPresent("LateUpdate");
				ResumeCoroutines(WaitKind.EndOfFrame);
				RunDestroys();
				PlayerPrefs.Flush();
			}
			finally
			{
				s_inFrame = false;
			}
			SceneManager.RunPending();
		}

		public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
				RunFrame();
			return done();
		}

		public static void Reset()
		{
			foreach (var go in s_objects.ToArray())
				if (go.transform == null || go.transform.parent == null)
					Object.DestroyNow(go);
			s_objects.Clear();
			s_behaviours.Clear();
			s_pendingStart.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_pendingDestroy.Clear();
			s_timedDestroy.Clear();
			AI.NavMeshAgent.s_moving.Clear();
			Time.ResetClock();
			SceneManager.ResetState();
			PlayerPrefs.ResetCache();
			Input.Reset();
		}

		static void RunStarts()
		{
			var list = s_pendingStart.ToArray();
			s_pendingStart.Clear();
			foreach (var b in list)
			{
				if (b.m_started || b.m_destroyed)
					continue;
				if (!b.isActiveAndEnabled)
					continue;
				b.m_started = true;
				b.CallIfPresent("Start");
			}
		}

		static void RunInvokes()
		{
			foreach (var e in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(e))
					continue;
				if (e.owner.m_destroyed)
				{
					s_invokes.Remove(e);
					continue;
				}
				if (e.time > Time.time)
					continue;
				s_invokes.Remove(e);
				e.owner.CallByName(e.method, null, false);
			}
		}

		internal enum WaitKind { Fixed, Frame, EndOfFrame }

		static void ResumeCoroutines(WaitKind phase)
		{
			foreach (var c in s_coroutines.ToArray())
			{
				if (c.m_done)
					continue;
				if (c.Ready(phase))
					c.Step();
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		static void RunDestroys()
		{
			for (int i = s_timedDestroy.Count - 1; i >= 0; i--)
			{
				if (s_timedDestroy[i].Key <= Time.time)
				{
					s_pendingDestroy.Add(s_timedDestroy[i].Value);
					s_timedDestroy.RemoveAt(i);
				}
			}
			while (s_pendingDestroy.Count > 0)
			{
				var list = s_pendingDestroy.ToArray();
				s_pendingDestroy.Clear();
				foreach (var o in list)
					Object.DestroyNow(o);
			}
		}

		// Methods of a script found by name, private or public, in the class or a base class.
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (s_methods.TryGetValue(key, out var found))
				return found;
			for (var t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
			{
				MethodInfo other = null;
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == argCount)
						found = m;
					else if (n <= 1)
						other = m;
				}
				if (found == null)
					found = other;
			}
			s_methods[key] = found;
			return found;
		}

		internal static object Call(object target, MethodInfo m, object arg)
		{
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				var pt = ps[0].ParameterType;
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			object result = null;
			try
			{
				result = m.Invoke(m.IsStatic ? null : target, args);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
				return null;
			}
			if (result is IEnumerator e && target is MonoBehaviour mb)
				mb.StartCoroutine(e);
			return result;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// This equals deltaTime, whereas Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;
		public static int frameCount { get; private set; }
		/// <summary>
		/// This advances only by the steps passed to RunFrame, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => unscaledTime;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void ResetClock()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
