// Stand-in for NGUI (not served by a registry): buttons, toggles, bars and inputs hold their values and run their EventDelegate lists.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs onClick when clicked. NGUI's input sends the OnClick message; the host and tests call
/// OnClick() or SendMessage("OnClick") in its place.
/// </summary>
public class UIButton : MonoBehaviour
{
	/// <summary>
	/// The button whose onClick is running.
	/// </summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] bool mIsEnabled = true;

	/// <summary>
	/// A disabled button, or one whose component is off, ignores clicks.
	/// </summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	public void OnClick()
	{
		if (current != null || !isEnabled) return;

		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = null;
		}
	}
}

/// <summary>
/// A check box. Toggles in the same non-zero group are exclusive: turning one on turns the
/// others off.
/// </summary>
public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();

	/// <summary>
	/// The toggle whose onChange is running.
	/// </summary>
	public static UIToggle current;

	public int group = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool startsActive = false;
	bool mIsActive = true;
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value, true);
		}
	}

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}

	protected virtual void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive, false);
	}

	/// <summary>
	/// Clicking turns the toggle over; a grouped toggle that is on stays on.
	/// </summary>
	public void OnClick()
	{
		if (enabled) value = !value;
	}

	/// <summary>
	/// Changes the state; with notify the onChange handlers run, and only on a change.
	/// </summary>
	public void Set(bool state, bool notify = true)
	{
		if (!mStarted)
		{
			mStarted = true;
			startsActive = state;
			mIsActive = !state;
		}

		if (mIsActive == state) return;

		if (group != 0 && state)
		{
			UIToggle[] toggles = list.ToArray();
			for (int i = 0; i < toggles.Length; ++i)
			{
				UIToggle other = toggles[i];
				if (other != this && other != null && other.group == group) other.Set(false, notify);
			}
		}

		mIsActive = state;

		if (notify && current == null)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}
}

/// <summary>
/// A bar filled to value (0..1); its foreground sprite's fill amount follows the value.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
	/// <summary>
	/// The bar whose onChange is running.
	/// </summary>
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			mValue = val;
			ForceUpdate();

			if (current == null)
			{
				current = this;
				try
				{
					EventDelegate.Execute(onChange);
				}
				finally
				{
					current = null;
				}
			}
		}
	}

	/// <summary>
	/// Shows the current value on the foreground.
	/// </summary>
	public virtual void ForceUpdate()
	{
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null) sprite.fillAmount = mValue;
	}
}

/// <summary>
/// A progress bar the player can drag.
/// </summary>
public class UISlider : UIProgressBar
{
}

/// <summary>
/// A text box. Its label shows the value, or the default text while the value is empty.
/// Submit() runs onSubmit as NGUI does when the player presses return.
/// </summary>
public class UIInput : MonoBehaviour
{
	/// <summary>
	/// The input whose onSubmit or onChange is running.
	/// </summary>
	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue = "";
	[SerializeField] protected string mDefaultText = "";
	[SerializeField] protected Color mDefaultColor = new Color(0.7f, 0.7f, 0.7f, 1f);

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			Run(onChange);
		}
	}

	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value;
			UpdateLabel();
		}
	}

	public Color defaultColor
	{
		get { return mDefaultColor; }
		set { mDefaultColor = value; }
	}

	public void Submit()
	{
		Run(onSubmit);
	}

	void UpdateLabel()
	{
		if (label == null) return;
		label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	void Run(List<EventDelegate> handlers)
	{
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(handlers);
		}
		finally
		{
			current = null;
		}
	}
}

/// <summary>
/// NGUI's event camera. No input is read here: the statics keep the camera and touch the last
/// event came from, and default to the first event camera.
/// </summary>
public class UICamera : MonoBehaviour
{
	static List<UICamera> list = new List<UICamera>();
	static Camera mCurrentCamera;

	/// <summary>
	/// Id of the touch being handled; -100 while none is.
	/// </summary>
	public static int currentTouchID = -100;

	/// <summary>
	/// Object the pointer is over.
	/// </summary>
	public static GameObject hoveredObject;

	public static Camera currentCamera
	{
		get { return mCurrentCamera != null ? mCurrentCamera : mainCamera; }
		set { mCurrentCamera = value; }
	}

	/// <summary>
	/// Camera of the first enabled event camera.
	/// </summary>
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < list.Count; ++i)
			{
				if (list[i] != null) return list[i].GetComponent<Camera>();
			}
			return null;
		}
	}

	public static bool IsHighlighted(GameObject go)
	{
		return go != null && hoveredObject == go;
	}

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}
}

/// <summary>
/// Lets a drag on this object scroll the given scroll view.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
