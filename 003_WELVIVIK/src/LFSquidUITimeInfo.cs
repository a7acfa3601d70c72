/*
 * Shows the remaining match time in whole seconds.
 */
using UnityEngine;

public class LFSquidUITimeInfo : MonoBehaviour {
	
	public UILabel	timeLabel;
	public int currentTime = 0;
	
	public void RefreshTime(float time) {
		// Truncates, so 9.7 shows 9. A sound plays only when the whole second changes: the alert
		// from 10 down to 1, and the end sound at 0.
		int intTime = (int)time;

		if (currentTime != intTime) {
			if (intTime <= 10 && intTime > 0) {
				LFSoundManager.Instance.Play(SoundName.TimerAlert);
			} else if (intTime == 0) {
				LFSoundManager.Instance.Play(SoundName.TimerEnd);
			}
		}
		currentTime = intTime;


		if (intTime < 0) {
			intTime = 0;
		}

		timeLabel.text = intTime.ToString();
	}
}
