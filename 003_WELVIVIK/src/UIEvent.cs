/*
 * Declares a delegate type for UI callbacks that take any number of arguments.
 */
using UnityEngine;

public class UIEvent {
	public delegate void OnUIEventDelegateArgs(params object[] args);
}
