/*
 * Passes an animation event on to whatever Action was assigned, and does nothing when none is set.
 */
using UnityEngine;
using System;

public class LFBuildingAnimationEvent : MonoBehaviour
{
	public Action animationAction;

	public LFBuildingAnimationEvent ()
	{
	}
	
	public void onAnimationEvent()
	{
		if(animationAction != null)
		{
			animationAction();
		}
	}
}
