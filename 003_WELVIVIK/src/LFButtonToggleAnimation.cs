/*
 * Flips a bool Animator parameter, named by animationName, each time the button is released.
 * Press-down events are ignored.
 */
using UnityEngine;

public class LFButtonToggleAnimation : MonoBehaviour 
{
	private Animator animator;
	public string animationName;

	private void Start()
	{
		animator = GetComponent<Animator>();
		if(animator == null) Debug.LogError("No animator");
	}
	private void OnEnable()
	{
	}
	private void OnDisable()
	{
	}
	void OnPress (bool isPressed)
	{
		// Start logs an error and leaves this null when the object has no Animator.
		if(animator == null) return;
		if(isPressed == false) animator.SetBool(animationName,!animator.GetBool(animationName));	
	}
	void OnHover (bool isOver)
	{		
	}
	void OnSelect (bool isSelected)
	{
	}
}
