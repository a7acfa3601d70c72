/*
 * Matchmaking wait panel. Init wires the back button to cancel socket matching and the test button
 * to force a start, then hides the panel. The start and update callbacks show it, the update
 * callback also refreshes the player count, and the cancel callback hides it and shows a warning
 * popup.
 */
using UnityEngine;

public class LFLoadingPanel : MonoBehaviour {

	public UIButton backBtn;
	public UIButton testBtn;
	public UILabel strSearching;
	public UILabel strBtnCancel;
	
	public LFLoadingPanel_MatchingInfo matchingInfo;

	public void Init()
	{
		backBtn.onClick.Add( new EventDelegate( OnClickBackButton ) );
		testBtn.onClick.Add( new EventDelegate( OnClickTestStartButton ) );
		strSearching.text = LFMasterData.GetString("Battle_PopUp_Search_Text_Descirption");

		gameObject.SetActive( false );
	}

	public void OnStartMatching()
	{
		// A group member who is not the master gets neither button, so only the master or a solo
		// player can cancel or force a start.
		if( LFSocketManager.Instance.groupData.IsGrouping() == true && LFSocketManager.Instance.groupData.iAmMaster == false )
		{
			backBtn.gameObject.SetActive( false );
			testBtn.gameObject.SetActive( false );
		}
		else
		{
			backBtn.gameObject.SetActive( true );
			testBtn.gameObject.SetActive( true );
		}

		gameObject.SetActive( true );
	}

	public void OnUpdateMatching()
	{
		// The same button rule as at matching start is applied again on every update.
		if( LFSocketManager.Instance.groupData.IsGrouping() == true && LFSocketManager.Instance.groupData.iAmMaster == false )
		{
			backBtn.gameObject.SetActive( false );
			testBtn.gameObject.SetActive( false );
		}
		else
		{
			backBtn.gameObject.SetActive( true );
			testBtn.gameObject.SetActive( true );
		}

		gameObject.SetActive( true );

		matchingInfo.UpdatePanel();
	}

	public void OnEndMatching()
	{

	}

	public void OnCancelMatching()
	{
		gameObject.SetActive( false );
		SingletonMonoBehaviour<LFPopupManager>.Instance.Popup( LFMasterData.GetString("NotificationPopup_Mactching_Cancel"), Popup.Type_Popup.Warning );
	}
	
	public void OnClickBackButton()
	{
		LFMatchMakingManager.Instance.CancelSocketMatching();
	}

	public void OnClickTestStartButton()
	{
		LFMatchMakingManager.Instance.ForceSocketMatchingStart();	
	}

}
