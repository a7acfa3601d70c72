/*
 * Shows one mission chain as a single card. Init stores the chain, the detail popup and a reward
 * callback. RefreshMissionInfo then picks the first entry whose Status is below 3, or the last
 * entry when there is none, and fills the labels, image toggles and reward from master data. It
 * also fires an Animator trigger and keeps it in storedAnimatorHash so that OnEnable can replay
 * it. The reward button passes the shown mission's Id to the callback, and the detail button opens
 * the popup with the whole chain.
 */
using WELVIVIK;
using UnityEngine;
using System.Collections.Generic;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;

public class LFItemMissionBig : MonoBehaviour {



    public GameObject rewardImage;
    public GameObject processImage;
    public GameObject completeDim;

    public UIButton btnGetReward;
    public UIButton btnShowMissionDetail;

    public LFItemMissionBigReward missionReward;

    public UILabel labelName;
    public UILabel labelDesc;

    public delegate void OnDelegateReceiveReward(int idex);

    protected List<EventMission> missionInfo;

    private OnDelegateReceiveReward delegateRewardCallback;
    protected EventMission curMissionInfo;

    protected LFPopupMissionDetail detailPopup;

    public Animator itemAnimator;
    /// <summary>
    /// Holds the trigger last chosen by RefreshMissionInfo; OnEnable fires it again each time the
    /// card becomes active.
    /// </summary>
    public int storedAnimatorHash;


    void Awake() 
    {
        btnGetReward.onClick.Add(new EventDelegate(OnClickGetReward));
        btnShowMissionDetail.onClick.Add(new EventDelegate(OnClickShowMissionDetail));
    }


    public void Init(List<EventMission> info, LFPopupMissionDetail popup, LFItemMissionBig.OnDelegateReceiveReward callback, int storedMissionIdx) {
        missionInfo = info;
        detailPopup = popup;
        delegateRewardCallback = callback;

        RefreshMissionInfo(storedMissionIdx);
    }

    private void RefreshMissionInfo(int storedMissionIdx) {
        if(missionInfo == null)
            return;

        // Starts at -2 so that, with no mission shown before, it cannot equal the -1 that
        // LFPanelMission passes on open.
        int prevProcessIdx = -2;
        if( curMissionInfo != null )
            prevProcessIdx = curMissionInfo.Id;
        curMissionInfo = null;

        storedAnimatorHash = LFAnimatorHash.idle;

        // 처리가 남은 미션
        EventMission processMission = null;
        for(int i = 0; i < missionInfo.Count; ++i)
        {
            if(missionInfo[i].Status < 3)
            {
                processMission = missionInfo[i];
                break;
            }
        }

        if (processMission == null) 
        {
            // 모두 처리 했다!
            storedAnimatorHash = LFAnimatorHash.MissionComplete;
            completeDim.SetActive(true);

            // When every Status is 3 or above, the last entry of the chain stays on display.
            processMission = missionInfo[missionInfo.Count - 1];
        }
        else 
        {
            completeDim.SetActive(false);
        }

        curMissionInfo = processMission;

        LFDBcbtmission missionData = LFMasterData.Instance.GetCBTMissionData(processMission.MissionCode);

        // Without master data the labels, trigger and reward keep their old values, even though
        // curMissionInfo and completeDim were already updated.
        if(missionData == null)
            return;

        if (processMission.Status == 2)
        {
            storedAnimatorHash = LFAnimatorHash.complete;

            rewardImage.SetActive(true);
            processImage.SetActive(false);
        }
        else
        {
            // Plays 'change' only when the Id just claimed equals the Id shown before this
            // refresh: previous Id 5 and claimed 5 give change. This check can also replace
            // MissionComplete for a last entry whose Status is 3 or above.
            if(storedMissionIdx == prevProcessIdx)
            {
                storedAnimatorHash = LFAnimatorHash.change;
            }

            rewardImage.SetActive(false);
            processImage.SetActive(true);
        }

        // The name format takes missionstep as its argument and the description format takes
        // missioncount.
        labelName.text = string.Format(LFMasterData.GetString(missionData.name), missionData.missionstep);
        labelDesc.text = string.Format(LFMasterData.GetString(missionData.desc), missionData.missioncount);

        itemAnimator.SetTrigger(storedAnimatorHash);

        missionReward.RefreshReward(missionData.rewardcode, missionData.rewardcount);
    }


    void OnEnable()
    {
        itemAnimator.SetTrigger(storedAnimatorHash);
    }

    void OnClickShowMissionDetail() 
    {
        if(detailPopup != null)
        {
            detailPopup.StartPopup(missionInfo);
        }
    }
    void OnClickGetReward() 
    {
        if (delegateRewardCallback != null)
        {
            delegateRewardCallback(curMissionInfo.Id);
        }
    }
}
