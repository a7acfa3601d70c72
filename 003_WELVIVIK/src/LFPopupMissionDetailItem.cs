/*
 * One row of the mission detail list. Init looks up the mission's master data, fills the
 * description with missioncount, shows the reward, and toggles the status images by Status: 0
 * hides them all, 3 shows the complete image, and other values show the progress image depending
 * on alreadyprogress.
 */
using WELVIVIK;
using UnityEngine;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;

public class LFPopupMissionDetailItem : MonoBehaviour {

    public LFItemMissionBigReward rewardItem;
    public UILabel labelDesc;
    public GameObject imageProgress;
    public GameObject imageComplete;
    public GameObject status;

    public void Init( EventMission info, bool alreadyprogress = false)
    {
        // Null info or missing master data returns early, leaving the row as the prefab built it.
        if (info == null)
            return;

        LFDBcbtmission missionInfo = LFMasterData.Instance.GetCBTMissionData(info.MissionCode);
        if(missionInfo == null)
            return;

        this.gameObject.SetActive(true);

        if (info.Status == 0)
        {
            status.SetActive(false);
            imageProgress.SetActive(false);
            imageComplete.SetActive(false);
        }
        else if (info.Status == 3)
        {
            status.SetActive(true);
            imageProgress.SetActive(false);
            imageComplete.SetActive(true);
        }
        else
        {
            status.SetActive(true);
            // Any Status other than 0 or 3 shows imageProgress only when alreadyprogress is false,
            // which is the row the popup placed first.
            imageProgress.SetActive(alreadyprogress ? false : true);
            imageComplete.SetActive(false);
        }

        labelDesc.text = string.Format( LFMasterData.GetString(missionInfo.desc), missionInfo.missioncount);

        rewardItem.RefreshReward(missionInfo.rewardcode, missionInfo.rewardcount);
    }
}
