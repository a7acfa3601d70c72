// Stand-in for the Unity engine (UnityEngine.dll): MonoBehaviour's life cycle, coroutines, Invoke timers and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Drives a script's Awake and OnEnable calls and queues it for Start, finds methods by name
	/// for messages and Invoke, and runs coroutines as a stack of nested enumerators that the
	/// engine loop resumes once their yielded wait is ready.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_on;
		internal bool m_started;

		// The object has become active (or the script enabled): Awake once, OnEnable, and Start before its first Update.
		internal void Activate()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				CallIfPresent("Awake");
				if (m_destroyed || m_gameObject == null || !m_gameObject.activeInHierarchy)
					return;
			}
			if (m_enabled && !m_on)
			{
				m_on = true;
				CallIfPresent("OnEnable");
			}
			if (m_enabled && !m_started && !m_destroyed && !EngineLoop.s_pendingStart.Contains(this))
				EngineLoop.s_pendingStart.Add(this);
		}

		internal void CallIfPresent(string method)
		{
			var m = EngineLoop.FindMethod(GetType(), method, 0);
			if (m != null && m.GetParameters().Length == 0)
				EngineLoop.Call(this, m, null);
		}

		internal bool CallByName(string method, object arg, bool hasArg)
		{
			var m = EngineLoop.FindMethod(GetType(), method, hasArg ? 1 : 0);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + method + " couldn't be called.");
				return false;
			}
			EngineLoop.Call(this, m, arg);
			return true;
		}

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine 'routine' is null.");
				return null;
			}
			if (m_gameObject != null && !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			EngineLoop.s_coroutines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var ps = m.GetParameters();
			object routine;
			try
			{
				routine = m.Invoke(this, ps.Length == 0 ? null : new[] { value });
			}
			catch (System.Reflection.TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
				return null;
			}
			var c = StartCoroutine(routine as IEnumerator);
			if (c != null)
				c.m_method = methodName;
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in EngineLoop.s_coroutines.ToArray())
				if (c.m_owner == this && c.m_root == routine)
					c.Stop();
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_owner == this)
				routine.Stop();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in EngineLoop.s_coroutines.ToArray())
				if (c.m_owner == this && c.m_method == methodName)
					c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (var c in EngineLoop.s_coroutines.ToArray())
				if (c.m_owner == this)
					c.Stop();
		}

		// ---- invoke ----

		public void Invoke(string methodName, float time)
		{
			EngineLoop.s_invokes.Add(new EngineLoop.InvokeEntry { owner = this, method = methodName, time = Time.time + time });
		}

		public void CancelInvoke()
		{
			EngineLoop.s_invokes.RemoveAll(e => e.owner == this);
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.s_invokes.RemoveAll(e => e.owner == this && e.method == methodName);
		}

		public bool IsInvoking()
		{
			return EngineLoop.s_invokes.Exists(e => e.owner == this);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineLoop.s_invokes.Exists(e => e.owner == this && e.method == methodName);
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception inner) : base(message, inner) { }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_root;
		internal string m_method;
		internal bool m_done;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		object m_wait;
		int m_waitFrame;
		float m_waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_root = routine;
			m_stack.Push(routine);
		}

		internal void Stop()
		{
			m_done = true;
			m_stack.Clear();
		}

		internal bool Ready(EngineLoop.WaitKind phase)
		{
			if (m_owner != null && m_owner.m_destroyed)
			{
				Stop();
				return false;
			}
			switch (m_wait)
			{
				case WaitForEndOfFrame _:
					return phase == EngineLoop.WaitKind.EndOfFrame;
				case WaitForFixedUpdate _:
					return phase == EngineLoop.WaitKind.Fixed && Time.frameCount > m_waitFrame;
				case Coroutine c:
					return c.m_done;
				case AsyncOperation op:
					return op.isDone;
				case WaitForSeconds w:
					return phase == EngineLoop.WaitKind.Frame && Time.frameCount > m_waitFrame && Time.time >= m_waitUntil;
				default:
					return phase == EngineLoop.WaitKind.Frame && Time.frameCount > m_waitFrame;
			}
		}

		// Runs the routine (and the routines it yields) up to its next wait.
		internal void Step()
		{
			m_wait = null;
			while (!m_done)
			{
				if (m_stack.Count == 0)
				{
					m_done = true;
					return;
				}
				var top = m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					Stop();
					return;
				}
				if (m_done)
					return;
				if (!moved)
				{
					m_stack.Pop();
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested)
				{
					m_stack.Push(nested);
					continue;
				}
				if (y is Coroutine c && c.m_done)
					continue;
				if (y is AsyncOperation op && op.isDone)
					continue;
				m_wait = y;
				m_waitFrame = Time.frameCount;
				if (y is WaitForSeconds w)
					m_waitUntil = Time.time + w.m_Seconds;
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_until;

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
			// The deadline is fixed here at construction, and later changes to waitTime do not
			// move it; Unity starts timing from waitTime on the first keepWaiting check and resets
			// once it expires, so the instance can be yielded again.
			m_until = Time.realtimeSinceStartup + time;
		}

		public float waitTime { get; set; }
		public override bool keepWaiting => Time.realtimeSinceStartup < m_until;
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;

		public WaitUntil(Func<bool> predicate)
		{
			m_predicate = predicate;
		}

		public override bool keepWaiting => !m_predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;

		public WaitWhile(Func<bool> predicate)
		{
			m_predicate = predicate;
		}

		public override bool keepWaiting => m_predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone;
		internal float m_progress;
		internal bool m_allow = true;

		public bool isDone
		{
			get
			{
				if (!m_isDone)
					Poll();
				return m_isDone;
			}
		}

		public float progress
		{
			get
			{
				if (!m_isDone)
					Poll();
				return m_progress;
			}
		}

		internal virtual void Poll()
		{
		}

		public int priority { get; set; }
		public bool allowSceneActivation { get => m_allow; set => m_allow = value; }
		/// <summary>
		/// A handler added after Complete has run is never called here; Unity calls a handler added
		/// after completion at once.
		/// </summary>
		public event Action<AsyncOperation> completed;

		internal void Complete()
		{
			m_progress = 1f;
			m_isDone = true;
			completed?.Invoke(this);
		}
	}
}
