/*
 * Drives the matchmaking wait popup. Init wires the buttons and hides it; the start and update
 * callbacks show it, and the cancel and error callbacks hide it. The main UI panel is always
 * switched the opposite way to the popup. Its buttons call the matchmaking manager: one cancels
 * the socket match, the other sets the AI-empty-slot flag and forces a start. The info label shows
 * the player count from the manager's current match response.
 */
using UnityEngine;
using UnityEngine.UI;
using G;

public class LFPopupMatching : MonoBehaviour
{
    public UIButton cancelButton;
    public UIButton testButton;

    public UILabel infoLabel;
    /// <summary>
    /// The searching sound plays only while the popup object is active, so showing or hiding the
    /// popup starts and stops it.
    /// </summary>
    void OnEnable()
    {
        LFSoundManager.Instance.Play(SoundName.Searching);
    }

    void OnDisable()
    {
        LFSoundManager.Instance.Stop(SoundName.Searching);
    }

    /// <summary>
    /// Must run once before the other callbacks because it registers the button handlers; it leaves
    /// the popup inactive.
    /// </summary>
    public void Init()
    {
        cancelButton.onClick.Add(new EventDelegate(OnClickCancel));
		testButton.onClick.Add(new EventDelegate(OnClickForceStart));

        gameObject.SetActive(false);

        RemoveWithAI();
    }

	private void RemoveWithAI()
	{
		//GM 인원 AI채울수 있는 것 만 ForWhite
		testButton.gameObject.SetActive(false);
	}

    public void OnStartMatching()
    {
		//그룹 마스터가 아니면 캔슬, 강제 시작 못하게
        if(socket.io.MonoSingleton<LFSocketManager>.Instance.groupData.IsGrouping() && 
            socket.io.MonoSingleton<LFSocketManager>.Instance.groupData.iAmMaster == false)
        {
            // Only a group member who is not its master lands here, so neither cancel nor
            // force-start is offered; a solo player or the master gets both.
            testButton.gameObject.SetActive(false);
            cancelButton.gameObject.SetActive(false);
        }
        else
        {
            testButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
        }

        gameObject.SetActive(true);
        LFMainUIScene.instance.ShowMainUIPanel(false);

        // 어떤 상황에서 인원 다채우지 않고 강제 시작할 수 있으며, 그 상황인지.
        LFBitMask.Unset(ref LFGLOBETestFlag.eGlobgetestDefine, LFGLOGETESTDEFINE.AIEMPTYSLOT);

        // The AI-empty-slot flag was cleared just above, so a forced start from an earlier match
        // does not carry into this one.
        OnRefreshMatchingInfo();
		// Runs last, so the force-start button ends hidden even though the group check above
		// switched it on.
		RemoveWithAI();
    }

    /// <summary>
    /// Same as OnStartMatching except that it leaves the AI-empty-slot flag as it is.
    /// </summary>
    public void OnUpdateMatching()
    {
        //그룹 마스터가 아니면 캔슬, 강제 시작 못하게
        if (socket.io.MonoSingleton<LFSocketManager>.Instance.groupData.IsGrouping() &&
            socket.io.MonoSingleton<LFSocketManager>.Instance.groupData.iAmMaster == false)
        {
            testButton.gameObject.SetActive(false);
            cancelButton.gameObject.SetActive(false);
        }
        else
        {
            testButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
        }
        
		gameObject.SetActive(true);
		LFMainUIScene.instance.ShowMainUIPanel(false);

        OnRefreshMatchingInfo();
		RemoveWithAI();
    }

    //서버가 찾음
    public void OnEndMatching()
    {
    }



    public void OnCancelMatching()
    {
        gameObject.SetActive(false);
		LFMainUIScene.instance.ShowMainUIPanel(true);

        SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(LFMasterData.GetString("NotificationPopup_Mactching_Cancel"), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup, null, null);
    }

	/// <summary>
	/// Closes the popup like OnCancelMatching but shows no notice.
	/// </summary>
	public void OnErrorMatching() {
		gameObject.SetActive(false);
		LFMainUIScene.instance.ShowMainUIPanel(true);
	}

	public void OnClickCancel()
	{
        Singleton<LFMatchMakingManager>.Instance.CancelSocketMatching();
	}

	public void OnClickForceStart()
	{        
		// Set before the force-start request, and cleared again by OnStartMatching on the next
		// match.
		LFBitMask.Set(ref LFGLOBETestFlag.eGlobgetestDefine, LFGLOGETESTDEFINE.AIEMPTYSLOT);
        Singleton<LFMatchMakingManager>.Instance.ForceSocketMatchingStart();
	}

	public void OnRefreshMatchingInfo()
	{
        LFMatchMakingResponse curInfo = Singleton<LFMatchMakingManager>.Instance.curMatchingInfo;
        
        // 혹시 몰라서 널체크 해줬습니다. 아직까지는 이상하게 널인 경우는 없었습니다.
        if (curInfo == null)
        {
            infoLabel.text = LFMasterData.GetString("Battle_Popup_Search_Text_Descirption");
        }
        else
        {
            // Story matches hold 3 players and all other modes 6; with 2 players in a non-Story
            // mode the label ends in "2/6".
            int maxPlayer = Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Story ? 3 : 6;
            string s = LFMasterData.GetString("Battle_Popup_Search_Text_Descirption");
            infoLabel.text = string.Format("{0} {1}/{2}", s, curInfo.data.players.Count.ToString(), maxPlayer.ToString());

        }
	}
}
