/*
 * Drives the main menu. Awake attaches the five buttons to handlers and sets the friend badge from
 * user data. Most handlers first remove the tutorial guide object, then open a panel through
 * LFMainUIScene.OpenPanel. Battle is refused with a toast for a group member who is not its
 * master. The ranking panel opens only after the ranking request answers, with a block panel shown
 * meanwhile. The friend badge is shown for any non-zero count, whether read at Awake or passed in
 * by the friends tab.
 */
using UnityEngine;
using UnityEngine.UI;
using LFDefine;
using IO.Swagger.V2.Models;

public class LFMainUIMainMenu : MonoBehaviour
{
    public UIButton btnBattle;
    public UIButton btnRanking;
    public UIButton btnCharacter;
    public UIButton btnShop;
    public UIButton btnFriends;

	public LFPopupSelectChapterStoryMode popupSelectChapterStoryMode;
    public LFPanelFriends panelFriends;
    public GameObject friendObj;
    public GameObject friendNewBadge;

    void Awake()
    {
        btnBattle.onClick.Add(new EventDelegate(OnClickBattle));
        btnRanking.onClick.Add(new EventDelegate(OnClickRanking));
        btnCharacter.onClick.Add(new EventDelegate(OnClickCharacter));
        btnShop.onClick.Add(new EventDelegate(OnClickShop));
        btnFriends.onClick.Add(new EventDelegate(OnClickFriends));

        refreshFriendNewBadgeByMainPacket();
    }
    private void OnClickBattle()
    {   
        // Only players not in a group, or the group's master, can open the battle panel.
        if(socket.io.MonoSingleton<LFSocketManager>.Instance.groupData.IsGrouping() 
            && !socket.io.MonoSingleton<LFSocketManager>.Instance.groupData.iAmMaster)
        {
            LFSimpleToast.Show(LFMasterData.GetString("Alerttoast_gr_imp2"), 0.0f);
            return;
        }
        var panel = LFMainUIScene.OpenPanel<LFPanelBattle>(true);
    }
    
    public void ShowPopupStartBattle(bool isSurvivalMode)
    {
		var popup = LFMainUIScene.OpenPanel<LFPopupStartBattle>(true); 
		// true selects Survival mode and false selects Squad.
		popup.ShowPopup(isSurvivalMode ? LFGameManager.GameMode.Survival : LFGameManager.GameMode.Squad);
    }
    
    public void ShowPopupSelectChapterStoryMode()
	{
		var popup = LFMainUIScene.OpenPanel<LFPopupSelectChapterStoryMode>(true);
	}	
    
    public void ShowPopupCharacter()
    {
        LFTutorialManager.Instance.DestoryGuideObj();

        var panel = LFMainUIScene.OpenPanel<LFPanelCharacter>(true);
        // Unlike the lobby, no input panel is passed here.
        panel.setupLFPanelCharacter(null);
    }

    public void ShowPanelRanking()
    {
        LFTutorialManager.Instance.DestoryGuideObj();

        // The block panel stays up from the request until its callback, which removes it and then
        // opens the ranking panel in PVP mode.
        LFPanelBlock.setActive(true, true);
        Singleton<LFUserData>.Instance.GetCurrentRanking(delegate (ResRankingV3 _res)
        {
            LFPanelBlock.setActive(false, true);
            var rankingPanel = LFMainUIScene.OpenPanel<LFPanelRanking>(true);
            rankingPanel.setupRankingPanel(_res, LFPanelRanking.TYPE.PVP);
        });
    }

    public void ShowPopupShop()
    {
        LFTutorialManager.Instance.DestoryGuideObj();

        var panel = LFMainUIScene.OpenPanel<LFPanelShop>(true);
        panel.StartPopup(LFPanelShop.TYPE.GACHA);
    }

    void OnClickRanking()
    {
        LFTutorialManager.Instance.DestoryGuideObj();

        ShowPanelRanking();
    }

    void OnClickCharacter()
    {
        LFTutorialManager.Instance.DestoryGuideObj();

        ShowPopupCharacter();
        // The character panel opens first, then the main UI panel is hidden.
        LFMainUIScene.instance.ShowMainUIPanel(false);
    }

    void OnClickShop()
    {
        LFTutorialManager.Instance.DestoryGuideObj();

        ShowPopupShop();
    }
    void OnClickFriends()
    {
        LFTutorialManager.Instance.DestoryGuideObj();

        LFMainUIScene.OpenPanel<LFPanelFriends>(true);
    }
    void refreshFriendNewBadgeByMainPacket()
    {
        int reqCount = Singleton<LFUserData>.Instance.GetNewBadgeCount(BadgeType.friend);
        // The count is read once at Awake; a count of 0 hides the badge and any other count shows
        // it.
        friendNewBadge.SetActive(reqCount != 0);
    }
    public void refreshFriendNewBadgeByFriendTab(int reqCount)
    {
        friendNewBadge.SetActive(reqCount != 0);
    }
}
