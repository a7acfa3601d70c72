/*
 * Mission panel holding three LFItemMissionBig cards fed from LFUserData.MissionData. Opening the
 * panel builds the cards once and refreshes them. A card's reward button leads to
 * CallBackReceiveReward, which requests the reward. On success it reloads the mission list and
 * shows a toast, and the reload then refreshes the cards with the claimed Id so the matching card
 * can play its change trigger. isWaitMissionList blocks repeated claims and reopening while a
 * request is in flight.
 */
using System.Collections.Generic;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;
using UnityEngine;
using WELVIVIK;

public class LFPanelMission : LFPanelBase 
{
    public UIButton btnClose;

    const int missionCount = 3;

    public GameObject itemRoot;
    protected List<LFItemMissionBig> itemLists;

    public LFPopupMissionDetail popupMissionDetail;

    public Animator animOpenClose;

    //미션 Prefab
    public GameObject missionItemPrefab;

    /// <summary>
    /// Returns the first entry with Status below 3, or null when every entry is at 3 or above or
    /// the list is empty.
    /// </summary>
    public static EventMission findCurrentInfo(List<EventMission> infoList)
    {
        EventMission curMissionInfo = null;
        // 처리가 남은 미션
        for(int i = 0; i < infoList.Count; ++i)
        {
            if(infoList[i].Status < 3)
            {
                curMissionInfo = infoList[i];
                break;
            }
        }

        return curMissionInfo;
    }



    protected bool isWaitMissionList;
    /// <summary>
    /// Holds the Id of the mission last claimed, or -1 after onOpen; each card compares it with the
    /// Id it showed before.
    /// </summary>
    int storedMissionIdx;

    void Awake() 
    {
        btnClose.onClick.Add(new EventDelegate(OnClickClose));

        isWaitMissionList = false;

        missionItemPrefab.SetActive(false);
    }


    protected void OnCompleteGetMissionList() 
    {
        isWaitMissionList = false;
        RefreshMissionList(storedMissionIdx);
        LFPanelBlock.setActive(false);
    }
    /// <summary>
    /// When the list reload fails, the panel shows a warning with the server message and closes.
    /// </summary>
    protected void OnErrorGetMissionList(string code, string message) 
    {
        isWaitMissionList = false;

        SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(
            "미션리스트 획득 에러" + message,
            Popup.Type_Popup.Warning,
            Popup.Type_Select.OK_Popup,
            null );

        LFMainUIScene.ClosePanel(this);
    }


    protected void RefreshMissionList(int storedMissionIdx)
    {
        // Cards are instantiated only on the first refresh and reused afterwards. Awake
        // deactivates the prefab, so each copy is activated by hand.
        if(itemLists == null)
        {
            itemLists = new List<LFItemMissionBig>();

            for (int i = 0; i < LFPanelMission.missionCount; ++i)
            {
                GameObject obj = Instantiate(missionItemPrefab, itemRoot.transform);
                obj.SetActive(true);
                obj.transform.localPosition = getMissionItemLocalPosition(i);

                itemLists.Add(obj.GetComponent<LFItemMissionBig>());
            }
        }

        if(itemLists == null)
            return;

        ResEventMissionsData data = Singleton<LFUserData>.Instance.MissionData;

        // Card order is fixed, with index 0 for Attend, 1 for Battle and 2 for Build, matching the
        // positions from getMissionItemLocalPosition.
        itemLists[0].Init(data.Attend, popupMissionDetail, CallBackReceiveReward, storedMissionIdx);
        itemLists[1].Init(data.Battle, popupMissionDetail, CallBackReceiveReward, storedMissionIdx);
        itemLists[2].Init(data.Build, popupMissionDetail, CallBackReceiveReward, storedMissionIdx);

    }
    Vector3 getMissionItemLocalPosition(int idx)
    {
        switch(idx)
        {
            case 0:return new Vector3(-840f, 168f, 0f);
            case 1:return new Vector3(-840f, -40f, 0f);
            case 2:return new Vector3(-840f, -244f, 0f);
        }
        // Indices above 2 fall back to the parent's origin; missionCount keeps i within 0 to 2.
        return Vector3.zero;
    }

    public override void onOpen()
    {
        // While a reward or list request is pending, reopening does nothing, not even base.onOpen.
        if(isWaitMissionList)
            return;

        base.onOpen();

        // -1 marks that nothing was claimed, so on open the cards choose the change trigger only
        // if the Id they showed before is -1.
        storedMissionIdx = -1;

        animOpenClose.SetBool("on", true);

        popupMissionDetail.gameObject.SetActive(false);

        RefreshMissionList(storedMissionIdx);
    }

    public override void onClose()
    {
        base.onClose();

        animOpenClose.SetBool("on", false);
    }

    void OnClickClose() 
    {
        LFMainUIScene.ClosePanel(this);
    }


    void CallBackReceiveReward(int idx) 
    {
        if(isWaitMissionList)
            return;

        storedMissionIdx = idx;
        isWaitMissionList = true;
        LFPanelBlock.setActive(true);
        // The blocker and flag set above stay on until the reward and list responses arrive.
        Singleton<LFUserData>.Instance.GetRewardOfMission(idx, OnCompleteReward, OnErrorReward);
    }
    protected void OnErrorReward(string code, string message)
    {
        // A failed reward request only clears the wait flag, so another claim can be made.
        isWaitMissionList = false;
    }
    protected void OnCompleteReward( ResMission mission)
    {
        // Keeps the flag set through the follow-up list request, which OnCompleteGetMissionList or
        // OnErrorGetMissionList then clears.
        isWaitMissionList = true;
        Singleton<LFUserData>.Instance.GetMissionList(OnCompleteGetMissionList, OnErrorGetMissionList);

        // The toast uses only the first reward entry: a costume gets a message naming it, and any
        // other item gets a generic message.
        LFDBitemdata itemData = LFMasterData.Instance.GetItemData(mission.Data[0].Code);
        if( itemData == null)
            return;

        string rewardText;
        if(itemData.itemtype == ItemType.costume.ToString()) {
            rewardText = string.Format(LFMasterData.GetString("pu_gbget_costume"), LFMasterData.GetString(itemData.item_nm));
        }
        else {
            rewardText = LFMasterData.GetString("tst_evem_to_gbox");
        }
        LFSimpleToast.Show(rewardText);
    }


    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }
    
}
