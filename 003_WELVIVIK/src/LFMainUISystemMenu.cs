/*
 * Drives the system menu's setting, gift and mission buttons and their new badges. After login,
 * Awake adds the two badge refreshers to the user data change lists and runs them once; OnDestroy
 * removes them. The gift badge shows whenever any gift exists. The mission badge shows when the
 * current attend, battle or build mission is claimable. Missions open only after the mission list
 * is fetched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IO.Swagger.V2.Models;

public class LFMainUISystemMenu : MonoBehaviour
{
    public UIButton btnSetting;
    public UIButton btnGift;
    public UIButton btnMission;
    public UISprite sprGiftNew;
    public UISprite sprMissionNew;
    void Awake()
    {
        btnSetting.onClick.Add(new EventDelegate(OnClickSetting));
        btnGift.onClick.Add(new EventDelegate(OnClickGift));
        btnMission.onClick.Add(new EventDelegate(OnClickMission));
        // Before login, no refreshers are added and both badges keep their scene state.
        if (Singleton<LFUserData>.Instance.DidLogin)
        {
            Singleton<LFUserData>.Instance.onChangeMissionData.Add(refreshMissionNewBadge);
            Singleton<LFUserData>.Instance.onChangeGift.Add(refreshGiftNewBadge);
            refreshGiftNewBadge();
            refreshMissionNewBadge();
        }
    }
    private void OnDestroy()
    {
        // Removing the refreshers stops the user data singleton from calling into a destroyed
        // menu.
        Singleton<LFUserData>.Instance.onChangeGift.Remove(refreshGiftNewBadge);
        Singleton<LFUserData>.Instance.onChangeMissionData.Remove(refreshMissionNewBadge);
    }
    void OnClickSetting()
    {
        LFTutorialManager.Instance.DestoryGuideObj();
        LFMainUIScene.OpenPanel<LFPanelSetting>(false);
    }
    void OnClickGift()
    {
        LFTutorialManager.Instance.DestoryGuideObj();
        LFMainUIScene.OpenPanel<LFPanelGift>(false);
    }

    public void OnClickMission()
    {
        LFTutorialManager.Instance.DestoryGuideObj();
        LFPanelBlock.setActive(true, true);
        // The block panel covers the UI until the mission list arrives; its callback then removes
        // the block and opens the mission panel.
        Singleton<LFUserData>.Instance.GetMissionList(delegate
        {
            LFPanelBlock.setActive(false, true);
            LFMainUIScene.OpenPanel<LFPanelMission>(false);
        }, null);
    }
    void refreshGiftNewBadge()
    {
        if (sprGiftNew != null)
        {
            sprGiftNew.gameObject.SetActive((Singleton<LFUserData>.Instance.GiftsV2.Count != 0));
        }
    }
    void refreshMissionNewBadge()
    {
        // For example, with no current attend mission and a current battle mission whose status is
        // Able, check_new turns true and the badge shows.
        bool check_new = false;
        if (Singleton<LFUserData>.Instance.MissionData != null)
        {
            EventMission curMission = LFPanelMission.findCurrentInfo(Singleton<LFUserData>.Instance.MissionData.Attend);
            EventMission curMission2 = LFPanelMission.findCurrentInfo(Singleton<LFUserData>.Instance.MissionData.Battle);
            EventMission curMission3 = LFPanelMission.findCurrentInfo(Singleton<LFUserData>.Instance.MissionData.Build);
            if (curMission != null && curMission.Status == (int)LFMissionData.Status.Able)
                check_new = true;

            if (curMission2 != null && curMission2.Status == (int)LFMissionData.Status.Able)
                check_new = true;

            if (curMission3 != null && curMission3.Status == (int)LFMissionData.Status.Able)
                check_new = true;
        }

        sprMissionNew.gameObject.SetActive(check_new);
    }
}
