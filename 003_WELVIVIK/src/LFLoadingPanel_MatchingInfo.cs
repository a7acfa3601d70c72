/*
 * Shows the matched player count against a cap of 3 in Story mode and 6 otherwise, for example "2
 * / 3", and shows "Waiting" before any matching info exists.
 */
using UnityEngine;

public class LFLoadingPanel_MatchingInfo : MonoBehaviour {

	public UILabel userCountLabel;

	public void UpdatePanel()
	{
		LFMatchMakingResponse matchingInfo = LFMatchMakingManager.Instance.curMatchingInfo;
		if( matchingInfo == null )
		{
			userCountLabel.text = "Waiting";
			return;
		}

		int ingamemax = LFMatchMakingManager.Instance.curGameMode == LFGameManager.GameMode.Story ? 3 : 6;
		userCountLabel.text = matchingInfo.data.players.Count.ToString() + " / " + ingamemax.ToString();
	}
}
