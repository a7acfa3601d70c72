/*
 * Plays one scale tween when the button is pressed and another when it is released. Because the
 * class runs in edit mode, either tween can also be previewed by ticking its test box and dragging
 * its value slider. Start does the one-time setup: it disables both tweens and records the
 * target's scale. The input handlers call Start first if it has not yet run.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a button will play scale tweens when it is pressed and released.
/// </summary>

[ExecuteInEditMode]
public class LFButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public TweenScale pressTweenScale;
    public bool pressTest = false;
    [Range(0.0f, 1.0f)]
    public float pressValue = 0;
    public TweenScale releaseTweenScale;
    public bool releaseTest = false;
    [Range(0.0f, 1.0f)]
    public float releaseValue = 0;

    private Vector3 mScale;
	private bool mStarted = false;

	void Start ()
	{
		// The test flags are cleared on every start, so a preview ticked in the editor does not
		// keep sampling once play begins.
		pressTest = false;
		releaseTest = false;
        if (!mStarted)
		{
			mStarted = true;
			// If either tween is missing, setup stops here with mStarted already true, so it is
			// not tried again.
			if (!pressTweenScale || !releaseTweenScale) return;
			pressTweenScale.enabled = false;
			releaseTweenScale.enabled = false;
			if (tweenTarget == null) tweenTarget = transform;
			mScale = tweenTarget.localScale;
        }
	}
	private void Update()
	{
		// Sampling at a fixed 0..1 factor shows that point of the tween without playing it.
		if(pressTest)
		{
			pressTweenScale.Sample(pressValue,false);
		}
		if(releaseTest)
		{
			releaseTweenScale.Sample(releaseValue,false);
		}
	}
	void OnEnable ()
	{
		if (mStarted)
            OnHover(UICamera.IsHighlighted(gameObject));
	}

	void OnDisable ()
	{
		if (mStarted && tweenTarget != null)
		{
			TweenScale tc = pressTweenScale;

			if (tc != null)
			{
				// Puts the press tween's value back to the scale recorded in Start and stops the
				// tween.
				tc.value = mScale;
				tc.enabled = false;
			}
		}
	}

	void OnPress (bool isPressed)
    {
		if (enabled)
		{
			if (!mStarted) Start();

            if (isPressed)
            {
                if (!pressTweenScale) return;
                // Restarting from the beginning makes each press replay the whole tween.
                pressTweenScale.ResetToBeginning();
                pressTweenScale.enabled = true;
            }
            else
            {
                if (!releaseTweenScale) return;
                releaseTweenScale.ResetToBeginning();
                releaseTweenScale.enabled = true;
            }
		}
	}

	void OnHover (bool isOver)
    {
        if (enabled)
        {
            if (!mStarted)
                Start();
        }
	}

	void OnSelect (bool isSelected)
    {

    }
}
