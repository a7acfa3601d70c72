/*
 * Turns Animator parameter names into int hashes once, when the class is first used, so callers
 * pass a cached int instead of hashing a string on every call. The fields are not readonly, so any
 * code can overwrite them.
 */
using UnityEngine;

public class LFAnimatorHash
{
	public static int on = Animator.StringToHash("on");

	public static int idle = Animator.StringToHash("idle");

	public static int manufacture = Animator.StringToHash("manufacture");

	public static int levelup = Animator.StringToHash("levelup");

	public static int complete = Animator.StringToHash("complete");

	public static int making = Animator.StringToHash("making");

	public static int change = Animator.StringToHash("change");

	public static int MissionComplete = Animator.StringToHash("MissionComplete");
}
