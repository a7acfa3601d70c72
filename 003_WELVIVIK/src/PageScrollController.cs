/*
 * Turns a horizontal drag into a single left or right scroll callback per gesture. OnDrag adds up
 * drag deltas and CheckPosition fires a callback once the x sum reaches checkDistance, while a
 * vertical sum that gets there first ends the gesture with no callback. Init sets the callbacks,
 * and OnPress clears the gesture state on press and on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageScrollController : MonoBehaviour 
{
	private OnScrollDelegate leftScrollDelegate;
	private OnScrollDelegate rightScrollDelegate;
	public delegate void OnScrollDelegate();

	private bool isStartDrag;
	private bool isChecked;

	private Vector2 deltaPosition = Vector2.zero;
	public float checkDistance = 10;

	public void Init(OnScrollDelegate left = null, OnScrollDelegate right = null)
	{
		leftScrollDelegate = left;
		rightScrollDelegate = right;

		isStartDrag = false;
		isChecked = false;
		deltaPosition = Vector2.zero;
	}
	void OnPress(bool isPressed)
	{
		if( isPressed ) 
		{
		}
		else 
		{
			CheckPosition();
		}

		isStartDrag = false;
		isChecked = false;
		deltaPosition = Vector2.zero;
	}
	void OnDrag(Vector2 pos)
	{
		// Once a gesture has been decided, further deltas are ignored until OnPress clears
		// isChecked.
		if( isChecked ) return;

		if( isStartDrag == false ) 
		{
			isStartDrag = true;
			isChecked = false;
			deltaPosition = Vector2.zero;
		}

		deltaPosition += pos;

		CheckPosition();
	}
	void CheckPosition()
	{
		if( isStartDrag == false ) return;
		if( isChecked == true ) return;

		// Vertical is tested before horizontal, so with checkDistance 10 a summed drag of (12, 15)
		// counts as vertical and fires nothing, while (-12, 3) fires the left callback.
		if( Mathf.Abs(deltaPosition.y) >= checkDistance ) 
		{
			isChecked = true;
			return;
		}

		if( Mathf.Abs(deltaPosition.x) >= checkDistance ) 
		{
			if( deltaPosition.x < 0 ) 
			{
				if(leftScrollDelegate != null ) leftScrollDelegate();
			}
			else 
			{
				if(rightScrollDelegate != null) rightScrollDelegate();
			}

			isChecked = true;
		}
	}
}
