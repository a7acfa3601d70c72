/*
 * Shows team battle highlight and warning banners one at a time, three seconds each. A given alert
 * type is shown at most once. A request made while another banner plays is reserved, and each
 * frame Update retries the lowest-indexed reserved type. If a banner is still playing, that retry
 * reserves the type again, so it waits until Hide clears isPlayAlert.
 */
using UnityEngine;

public class LFTeamBattleNotifyPanel : MonoBehaviour {
	public GameObject redTeamNotify;
	public UILabel redTeamLabel;

	public GameObject blueTeamNotify;
	public UILabel blueTeamLabel;

	public GameObject deathMatchAlert;

	private bool isPlayAlert = false;
	private bool[] isShowAlert = new bool[(int)AlertTextType.AlertMax];
	private bool[] reserveShowAlert = new bool[(int)AlertTextType.AlertMax];

	private AlertTextType curAlertTextType = AlertTextType.AlertMax;

	private void Awake() {
		gameObject.SetActive (true);
		redTeamNotify.SetActive (false);
		blueTeamNotify.SetActive (false);
		deathMatchAlert.SetActive (false);
	}

	private void Update() {
		for (int i = 0; i < reserveShowAlert.Length; ++i) {
			if (reserveShowAlert [i]) {
				reserveShowAlert [i] = false;
				ShowAlertText ((AlertTextType)i);
				break;
			}
		}
	}

	// 하이라이트 연출 및 경고 연출을 출력해준다.
	public void ShowAlertText(AlertTextType type) {
		// Types already shown are ignored for the rest of this panel's life.
		if (isShowAlert[(int)type] == true) {
			return;
		}

		if (isPlayAlert == true) {
			reserveShowAlert [(int)type] = true;
			return;
		}
		
		curAlertTextType = type;

		isShowAlert [(int)type] = true;
		isPlayAlert = true;

		// The percentage text comes from the enum name after the underscore, so RedOver_80 shows
		// as 80%.
		string[] strTypes = type.ToString ().Split ('_');

		switch (type) {
		case AlertTextType.RedOver_50:
		case AlertTextType.RedOver_80:
			redTeamNotify.SetActive (true);
			redTeamLabel.text = strTypes[1] + "%";
			break;

		case AlertTextType.BlueOver_50:
		case AlertTextType.BlueOver_80:
			blueTeamNotify.SetActive (true);
			blueTeamLabel.text = strTypes[1] + "%";
			break;

		case AlertTextType.DeathMatch:
			deathMatchAlert.SetActive (true);
			break;
		}

		// Hide clears all three banners and frees the panel for the next reserved alert.
		Invoke ("Hide", 3.0f);
	}

	void Hide() {
		isPlayAlert = false;
		redTeamNotify.SetActive (false);
		blueTeamNotify.SetActive (false);
		deathMatchAlert.SetActive (false);
	}
}
