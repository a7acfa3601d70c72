// Stand-in for DOTween (not served by a registry): tweens drive their target's value from start to end over frame time, run their callbacks, and sequences play their parts in order.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear,
		InSine,
		OutQuad,
		OutCubic,
		InOutCirc,
		InBack,
		OutBack,
		InOutElastic,
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
	}

	/// <summary>
	/// Something that plays over time: after its delay it runs its duration loops times (-1: for
	/// ever), then completes, runs onComplete and is killed.
	/// </summary>
	public abstract class Tween
	{
		public object id;
		public object target;

		internal float delay;
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease easeType = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal Sequence sequenceParent;
		internal bool active = true;
		internal bool isPlaying = true;
		internal bool isComplete;

		float mElapsed;
		bool mStarted;

		/// <summary>
		/// Delay plus every loop; a tween looping for ever counts one loop.
		/// </summary>
		internal float fullDuration { get { return delay + duration * (loops < 0 ? 1 : loops); } }

		internal void Update(float deltaTime)
		{
			if (!active || !isPlaying || isComplete) return;
			Goto(mElapsed + deltaTime);
		}

		/// <summary>
		/// Sets the tween to the given time since it began, delay included.
		/// </summary>
		internal virtual void Goto(float time)
		{
			mElapsed = time;
			if (time < delay) return;

			if (!mStarted)
			{
				mStarted = true;
				OnStart();
			}

			float t = time - delay;
			bool done = duration <= 0f || (loops >= 0 && t >= duration * loops);
			int loop;
			float position;

			if (done)
			{
				loop = Math.Max(loops, 1) - 1;
				position = 1f;
			}
			else
			{
				loop = (int)(t / duration);
				position = (t - loop * duration) / duration;
			}

			if (loopType == LoopType.Yoyo && loop % 2 == 1) position = 1f - position;
			Apply(EaseValue(easeType, position));

			if (done) Finish();
		}

		internal void Finish()
		{
			isComplete = true;
			if (onComplete != null) onComplete();
			if (sequenceParent == null) Kill();
		}

		/// <summary>
		/// Back to the beginning, delay included; the start value is kept.
		/// </summary>
		protected void Rewind()
		{
			mElapsed = 0f;
			isComplete = false;
		}

		internal void Kill()
		{
			active = false;
			DOTween.Remove(this);
		}

		protected virtual void OnStart() { }

		protected abstract void Apply(float position);

		static float EaseValue(Ease ease, float t)
		{
			const float back = 1.70158f;
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.InSine:
					return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
				case Ease.OutCubic:
					return 1f - (1f - t) * (1f - t) * (1f - t);
				case Ease.InOutCirc:
					return t < 0.5f
						? (1f - Mathf.Sqrt(1f - 4f * t * t)) * 0.5f
						: (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) * 0.5f;
				case Ease.InBack:
					return t * t * ((back + 1f) * t - back);
				case Ease.OutBack:
				{
					float u = t - 1f;
					return 1f + u * u * ((back + 1f) * u + back);
				}
				case Ease.InOutElastic:
				{
					if (t <= 0f || t >= 1f) return t;
					const float period = 2f * Mathf.PI / 4.5f;
					return t < 0.5f
						? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * period)) * 0.5f
						: Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * period) * 0.5f + 1f;
				}
				default:
					return 1f - (1f - t) * (1f - t);
			}
		}
	}

	/// <summary>
	/// A tween of one value.
	/// </summary>
	public abstract class Tweener : Tween
	{
		public abstract Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f);
	}

	/// <summary>
	/// Tweens and intervals one after another. The parts are the sequence's own: they play only as
	/// the sequence reaches them.
	/// </summary>
	public sealed class Sequence : Tween
	{
		readonly List<Tween> mParts = new List<Tween>();
		readonly List<float> mStarts = new List<float>();

		internal Sequence() { }

		public Sequence Append(Tween t)
		{
			DOTween.Remove(t);
			t.sequenceParent = this;
			mParts.Add(t);
			mStarts.Add(duration);
			duration += t.fullDuration;
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			duration += interval;
			return this;
		}

		internal override void Goto(float time)
		{
			float t = time - delay;
			for (int i = 0; i < mParts.Count && t >= 0f; ++i)
			{
				if (t >= mStarts[i] && !mParts[i].isComplete && mParts[i].active) mParts[i].Goto(t - mStarts[i]);
			}
			base.Goto(time);
		}

		protected override void Apply(float position) { }
	}

	/// <summary>
	/// Creates the tweens and plays every live one each frame, from an updater object that lives
	/// across scene loads.
	/// </summary>
	public static class DOTween
	{
		static readonly List<Tween> mTweens = new List<Tween>();
		static DOTweenComponent mUpdater;

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		/// <summary>
		/// Tweens a value that only the setter holds, from startValue to endValue.
		/// </summary>
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			TweenerCore<float, float, FloatOptions> t = new TweenerCore<float, float, FloatOptions>(null, setter, endValue, duration,
				(cur, s, e, f) => s + (e - s) * f);
			t.SetStart(startValue);
			return Add(t);
		}

		/// <summary>
		/// Tweens only the alpha of a color to endValue; its red, green and blue stay as they are.
		/// </summary>
		public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			TweenerCore<Color, Color, ColorOptions> t = new TweenerCore<Color, Color, ColorOptions>(getter, setter, new Color(0f, 0f, 0f, endValue), duration,
				(cur, s, e, f) =>
				{
					cur.a = s.a + (e.a - s.a) * f;
					return cur;
				});
			t.plugOptions.alphaOnly = true;
			return Add(t);
		}

		/// <summary>
		/// Kills every live tween with the given id or target, first completing it when asked;
		/// returns how many.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int count = 0;
			Tween[] tweens = mTweens.ToArray();
			for (int i = 0; i < tweens.Length; ++i)
			{
				Tween t = tweens[i];
				if (!t.active || !(Equals(t.id, targetOrId) || Equals(t.target, targetOrId))) continue;

				if (complete && !t.isComplete) t.Goto(t.fullDuration);
				t.Kill();
				++count;
			}
			return count;
		}

		internal static T Add<T>(T t) where T : Tween
		{
			if (mUpdater == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				mUpdater = go.AddComponent<DOTweenComponent>();
			}
			mTweens.Add(t);
			return t;
		}

		internal static void Remove(Tween t)
		{
			mTweens.Remove(t);
		}

		/// <summary>
		/// Plays every live tween by the frame's time. A tween whose target was destroyed, or whose
		/// setter fails, is killed.
		/// </summary>
		internal static void Update(float deltaTime)
		{
			Tween[] tweens = mTweens.ToArray();
			for (int i = 0; i < tweens.Length; ++i)
			{
				Tween t = tweens[i];
				UnityEngine.Object unityTarget = t.target as UnityEngine.Object;
				if (t.target != null && unityTarget == null && t.target is UnityEngine.Object)
				{
					t.Kill();
					continue;
				}

				try
				{
					t.Update(deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween: a tween failed and was killed: " + e);
					t.Kill();
				}
			}
		}

		internal static void OnUpdaterDestroyed(DOTweenComponent updater)
		{
			if (mUpdater != updater) return;
			mUpdater = null;
			mTweens.Clear();
		}
	}

	/// <summary>
	/// The updater behaviour on the hidden [DOTween] object.
	/// </summary>
	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}

		void OnDestroy()
		{
			DOTween.OnUpdaterDestroyed(this);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.easeType = ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			t.isPlaying = true;
			return t;
		}
	}

	/// <summary>
	/// Tweens started straight from the objects they change.
	/// </summary>
	public static class ShortcutExtensions
	{
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Shortcut(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping ? Vector3.one : Vector3.zero,
				(cur, s, e, f) => Vector3.LerpUnclamped(s, e, f));
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Shortcut(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, 0f, 0f), duration, snapping ? Vector3.right : Vector3.zero,
				(cur, s, e, f) => new Vector3(s.x + (e.x - s.x) * f, cur.y, cur.z));
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Shortcut(target, () => target.localPosition, v => target.localPosition = v, new Vector3(0f, endValue, 0f), duration, snapping ? Vector3.up : Vector3.zero,
				(cur, s, e, f) => new Vector3(cur.x, s.y + (e.y - s.y) * f, cur.z));
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Shortcut(target, () => target.position, v => target.position = v, new Vector3(0f, 0f, endValue), duration, snapping ? Vector3.forward : Vector3.zero,
				(cur, s, e, f) => new Vector3(cur.x, cur.y, s.z + (e.z - s.z) * f));
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Shortcut(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.zero,
				(cur, s, e, f) => Vector3.LerpUnclamped(s, e, f));
		}

		public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
		{
			TweenerCore<Color, Color, ColorOptions> t = new TweenerCore<Color, Color, ColorOptions>(() => target.color, c => target.color = c, endValue, duration,
				(cur, s, e, f) => Color.LerpUnclamped(s, e, f));
			t.target = target;
			return DOTween.Add(t);
		}

		/// <summary>
		/// A vector tween of the transform; the axes set in snap are rounded to whole units.
		/// </summary>
		static TweenerCore<Vector3, Vector3, VectorOptions> Shortcut(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, Vector3 snap, Func<Vector3, Vector3, Vector3, float, Vector3> apply)
		{
			Func<Vector3, Vector3, Vector3, float, Vector3> step = apply;
			if (snap != Vector3.zero)
			{
				step = (cur, s, e, f) =>
				{
					Vector3 v = apply(cur, s, e, f);
					if (snap.x != 0f) v.x = Mathf.Round(v.x);
					if (snap.y != 0f) v.y = Mathf.Round(v.y);
					if (snap.z != 0f) v.z = Mathf.Round(v.z);
					return v;
				};
			}

			TweenerCore<Vector3, Vector3, VectorOptions> t = new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, step);
			t.plugOptions.snapping = snap != Vector3.zero;
			t.target = target;
			return DOTween.Add(t);
		}
	}
}
