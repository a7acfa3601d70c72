// Stand-in for DOTween (not served by a registry): getter/setter delegates, the typed tweener and its option structs.
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>
	/// A tween of one value: at each step the setter gets the value between startValue and
	/// endValue. The start is read through the getter when the tween starts, unless it was given.
	/// </summary>
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		public T2 startValue;
		public T2 endValue;
		public DOGetter<T1> getter;
		public DOSetter<T1> setter;
		public TPlugOptions plugOptions;

		// (current value, start, end, eased position) -> value to set
		readonly Func<T1, T2, T2, float, T1> mApply;
		bool mStartSet;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, T2, float, T1> apply)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			mApply = apply;
		}

		internal void SetStart(T2 value)
		{
			startValue = value;
			mStartSet = true;
		}

		protected override void OnStart()
		{
			if (!mStartSet) startValue = Convert(getter());
			mStartSet = true;
		}

		protected override void Apply(float position)
		{
			T1 current = getter != null ? getter() : default(T1);
			setter(mApply(current, startValue, endValue, position));
		}

		/// <summary>
		/// Gives new start and end values (and a new duration when positive) and goes back to
		/// the tween's beginning, still playing.
		/// </summary>
		public override Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f)
		{
			SetStart(Convert(newStartValue));
			endValue = Convert(newEndValue);
			if (newDuration > 0f) duration = newDuration;
			Rewind();
			return this;
		}

		static T2 Convert(object value)
		{
			if (value is T2) return (T2)value;
			return (T2)System.Convert.ChangeType(value, typeof(T2));
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions
	{
		public bool snapping;
	}

	public struct VectorOptions
	{
		public bool snapping;
	}

	public struct ColorOptions
	{
		public bool alphaOnly;
	}
}
