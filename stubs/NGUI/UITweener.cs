// Stand-in for NGUI (not served by a registry): tweens move their value from `from` to `to` over frame time and then run onFinished; the typewriter reveals a label's text.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a factor between 0 and 1 over duration seconds after delay, forward or in reverse, and
/// hands it to the subclass as its value. A Once tween switches itself off at its end and runs
/// onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	/// <summary>
	/// The tween whose onFinished is running.
	/// </summary>
	public static UITweener current;

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mDirection = 1f;
	float mFactor = 0f;

	protected virtual void Update()
	{
		DoUpdate();
	}

	/// <summary>
	/// Advances the tween by the frame's time. The first call only starts the delay and shows
	/// the current value.
	/// </summary>
	protected void DoUpdate()
	{
		float delta = Time.deltaTime;

		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
			delta = 0f;
		}

		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;

			if (current == null)
			{
				current = this;
				try
				{
					EventDelegate.Execute(onFinished);
				}
				finally
				{
					current = null;
				}
			}
		}
		else Sample(mFactor, false);
	}

	/// <summary>
	/// Shows the value at the given factor.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Goes back to the start of the current direction: from when playing forward, to in
	/// reverse; the delay runs again.
	/// </summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>
	/// Adds or reuses the tween of type T on the object and starts it from the beginning.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();

		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.style = Style.Once;
		comp.duration = duration;
		comp.delay = delay;
		comp.enabled = true;
		return comp;
	}
}

/// <summary>
/// Fades the widget or panel on its object.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	public float value
	{
		get
		{
			if (mRect == null) mRect = GetComponent<UIRect>();
			return mRect != null ? mRect.alpha : 1f;
		}
		set
		{
			if (mRect == null) mRect = GetComponent<UIRect>();
			if (mRect != null) mRect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
		comp.from = comp.value;
		comp.to = alpha;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

/// <summary>
/// Tints the widget on its object.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.color : Color.white;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Color.Lerp(from, to, factor);
	}
}

/// <summary>
/// Moves its object, in local or world space.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set
		{
			if (worldSpace) transform.position = value;
			else transform.localPosition = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Vector3.Lerp(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin(go, duration, pos, false);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.worldSpace = worldSpace;
		comp.from = comp.value;
		comp.to = pos;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

/// <summary>
/// Scales its object.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Vector3.Lerp(from, to, factor);
	}
}

/// <summary>
/// Reveals the text of the label on its object charsPerSecond characters at a time, then runs
/// onFinished. Color tags such as [ff0000] and [-] appear whole. Enabling it or
/// ResetToBeginning starts over with the label's current text.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	/// <summary>
	/// The effect whose onFinished is running.
	/// </summary>
	public static TypewriterEffect current;

	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	int mOffset = 0;
	int mShown = 0;
	float mTime = 0f;
	bool mReset = true;
	bool mActive = false;

	/// <summary>
	/// True while text is still being revealed.
	/// </summary>
	public bool isActive { get { return mActive; } }

	protected virtual void OnEnable()
	{
		mReset = true;
		mActive = true;
	}

	protected virtual void Update()
	{
		if (!mActive) return;
		if (mReset) Restart();

		mTime += Time.deltaTime;
		int target = Mathf.FloorToInt(mTime * charsPerSecond);
		while (mOffset < mFullText.Length && mShown < target)
		{
			mOffset = NextOffset(mFullText, mOffset);
			++mShown;
		}

		if (mOffset >= mFullText.Length) Complete();
		else mLabel.text = mFullText.Substring(0, mOffset);
	}

	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
	}

	/// <summary>
	/// Shows the whole text at once and runs onFinished, when text is being revealed.
	/// </summary>
	public void Finish()
	{
		if (!mActive) return;
		if (mReset) Restart();
		Complete();
	}

	void Restart()
	{
		mReset = false;
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		mFullText = mLabel != null ? mLabel.text : "";
		mOffset = 0;
		mShown = 0;
		mTime = 0f;
		if (mLabel != null) mLabel.text = "";
	}

	void Complete()
	{
		mActive = false;
		if (mLabel != null) mLabel.text = mFullText;

		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
		}
		finally
		{
			current = null;
		}
	}

	/// <summary>
	/// Offset just past the next visible character, with any color tags before it.
	/// </summary>
	static int NextOffset(string text, int offset)
	{
		while (offset < text.Length && text[offset] == '[')
		{
			int end = text.IndexOf(']', offset);
			if (end < 0 || end - offset > 7) break;
			offset = end + 1;
		}
		return Mathf.Min(offset + 1, text.Length);
	}
}
