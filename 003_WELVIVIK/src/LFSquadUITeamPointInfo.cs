/*
 * Shows one team's score under a maximum, and flashes an effect with a sound when the score
 * changes to a positive value.
 */
using UnityEngine;

public class LFSquadUITeamPointInfo : MonoBehaviour {
	public UILabel	pointLabel;
	public GameObject pointUpEffect;
	protected int curValue = 0;
	protected int maxValue = 20;

	public void Init(int max) {
		maxValue = max;
		if (max <= 0)
			maxValue = 1;

		pointUpEffect.SetActive(false);
		RefreshTeamPoint (0);
	}

	public void RefreshTeamPoint(int value) {
		if (value > 0 && curValue != value) {
			// CancelInvoke drops the pending stop, so each new score keeps the effect on for a
			// full 2 seconds.
			CancelInvoke();
			pointUpEffect.SetActive(true);
			this.Invoke("StopPointUpEffect", 2f);
			LFSoundManager.Instance.Play(SoundName.GetScore);
		}

		// With a max of 20, a value of 25 shows 20.
		curValue = Mathf.Min (value, maxValue);
		pointLabel.text = string.Format("{0}", curValue);
	}

	void StopPointUpEffect() {
		pointUpEffect.SetActive(false);
	}
}
