/*
 * Forwards the animation event Fire to the parent LFPlayer as Fire(-1).
 */
using UnityEngine;

public class LFAnimatorEvent : MonoBehaviour {

	private LFPlayer player;

	void Awake () {
		player = GetComponentInParent<LFPlayer> ();
	}

	void Fire () {
		Debug.Log("fire");
		player.Fire (-1);
	}
}
