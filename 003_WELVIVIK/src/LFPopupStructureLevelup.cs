using UnityEngine;
using IO.Swagger.V2.Models;
using G;
using System;

/// <summary>
/// Building upgrade popup: shows the level change, badge cost and time, then sends the upgrade
/// request.
/// </summary>
public class LFPopupStructureLevelup : LFPanelBase
{
    public UIButton closeBtn;
    public UIButton upgradeBtn;

    public UILabel title;
    public UILabel spendTimeLabel;//소요 시간 UI
    public UILabel prevLevel; //현재레벨 UI
    public UILabel nextLevel; //업글할 레벨 UI
    public UILabel costLabel; //배지값 UI
    public UILabel btnLabel; //확인버튼 텍스트

    //BuildingType 할당 == 건물 종류 (dragon, ally, soultree, barracks)
    BuildingType buildingType;

    //건물의 자세한정보(BuildingListV3Data)
    BuildingListV3Data buildingInfo;

    //건물의 마스터 데이터 정보(LFDBBuilding)
    LFDBbuilding buildingData;

    //건물의 업글정보 마스터 데이터(LFDBBuilding_level)
    LFDBbuilding_level building_Level;

    private void Awake()
    {
        closeBtn.onClick.Add(new EventDelegate(OnClickCloseBtn));
        upgradeBtn.onClick.Add(new EventDelegate(OnClickUpgradeBtn));
    }

    public override void onOpen()
    {
        base.onOpen();
    }

    public override void onClose()
    {
        base.onClose();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Must be called before the popup is used, since refreshData looks up the building by this
    /// type.
    /// </summary>
    public void setupLevelupUI(BuildingType _buildingType)
    {
        buildingType = _buildingType;

        refresh();
    }

    /// <summary>
    /// refreshData를 통한 데이터 갱신 후,
    /// 변경된 데이터들로 refreshUI를 통해 UI 업데이트
    /// </summary>
    public void refresh()
    {
        refreshData();
        refreshUI();
    }

    /// <summary>
    /// UI 갱신
    /// </summary>
    private void refreshUI()
    {
        setupLevelText();
        setupCostText();
        setupSpendTimeText();
        setupOkayBtnText();

        if (buildingType == BuildingType.building_ab)
        {
            LFTutorialManager.Instance.BuildingLevelUp2(null);
        }
    }

    private void setupLevelText()
    {
        prevLevel.text = string.Format("Lv. {0:00}", buildingInfo.BuildingLevel);
        // Levels are padded to two digits, e.g. 7 becomes "Lv. 07" and "Lv. 08".
        nextLevel.text = string.Format("Lv. {0:00}", buildingInfo.BuildingLevel + 1);
    }

    private void setupCostText()
    {
        costLabel.text = string.Format("{0}", building_Level.upgrade_cost_count);
    }

    private void setupSpendTimeText()
    {
        var titleText = LFMasterData.GetString("Building_Common_Popup_LevelUp_Text_RequireTime");
        var timeText = G.LFGUtil.getRemainTimeString3Dpeth(building_Level.upgrade_cost_time);
        // The time value is wrapped in NGUI colour markup, "[fcda31]" to "[-]".
        spendTimeLabel.text = string.Format("{0} [fcda31]{1}[-]", titleText, timeText);
    }

    private void setupOkayBtnText()
    {
    }


    /// <summary>
    /// LFUserData에 저장된 건물 정보와 마스터 데이터로 갱신
    /// </summary>
    public void refreshData()
    {
        
        buildingInfo = Singleton<LFUserData>.Instance.FindBuildingInfo(buildingType);
        // The dictionary indexer throws if the building code has no master entry.
        buildingData = LFMasterData.Instance.buildingData[buildingInfo.BuildingCode];
        // Level data is looked up for the current level, so its cost and time are for moving to
        // the next level.
        building_Level = LFMasterData.Instance.GetBuildingLevelData(buildingInfo.BuildingCode, (int)buildingInfo.BuildingLevel);
    }

    public void OnClickCloseBtn()
    {
        LFTutorialManager.Instance.DestoryGuideObj();
        LFMainUIScene.ClosePanel(this);
    }

    public void OnClickUpgradeBtn()
    {
        Debug.Log("clicked!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        // Pressing upgrade marks both building tutorial steps as done if the first is not yet
        // finished.
        if (!LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.BuildingLevelUp1))
        {
            LFTutorialManager.Instance.DestoryGuideObj();
            LFTutorialManager.Instance.DoneStep(LFTutorialManager.TutorialStep.BuildingLevelUp1);
            LFTutorialManager.Instance.DoneStep(LFTutorialManager.TutorialStep.BuildingLevelUp2);
        }

        //배지가 부족할 경우 alert창을 띄우고 함수를 종료함
        if (Singleton<LFUserData>.Instance.WalletV2.Badge < building_Level.upgrade_cost_count)
        {
            string noticeText = LFMasterData.GetString("AlertPopup_Building_Common_building_impossible_badge");

            // 배지 부족 메세지
            SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(noticeText, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup, null, null);
            return;
        }

        //아래의 코드에서 건물을 업글함
        LFPanelBlock.setActive(true, true);
        Singleton<LFUserData>.Instance.LevelUpBuilding(buildingInfo.BuildingIdx, OnReceiveLevelupBuilding);
    }

    //건물을 업글하고나서 받아오는 서버 정보! 데이터는 따로 저장못하고 여기서만 로직으로 저장할 수 있음
    private void OnReceiveLevelupBuilding(ResBuildingUpdateInfo response)
    {
        // 패킷 확인
        Debug.Log(response.ToJson());

        // 아래의 코드는 UI를 갱신시키기 때문에 필요한 코드다
        Singleton<LFUserData>.Instance.GetWallet(null, null);
       
        //건물의 정보를 변경했기 때문에, 해당 목록을 다시 받아옴
        Singleton<LFUserData>.Instance.GetBuildingList(CompleteGetBuilding, null);
    }

    public void CompleteGetBuilding()
    {
        /***********************************
         * 건물 레벨업 관련 UI 처리
         ***********************************/

        // 업글이 진행되는 건축물을 최대한 작게 보이게 하기 위해
        // 열려있는 건축물 View를 먼저 닫아야한다.
        LFPanelBuilding panel = LFMainUIScene.FindOpenPanel<LFPanelBuilding>();
        LFPanelSoulTree soulTreePanel = LFMainUIScene.FindOpenPanel<LFPanelSoulTree>();

        if(panel != null)
        {
            panel.doZoomout = false;
            LFMainUIScene.ClosePanel<LFPanelBuilding>();
        }

        if(soulTreePanel != null)
        {
            soulTreePanel.doZoomout = false;
            LFMainUIScene.ClosePanel<LFPanelSoulTree>();
        }

        // 업글 팝업 닫기
        LFMainUIScene.ClosePanel(this);

        // 업글 진행 팝업 열기
        var building = Singleton<LFUserData>.Instance.FindBuildingInfo(buildingType);

        Debug.Log(DateTime.Parse(building.LevelupEndDate).ToLocalTime());
        Debug.Log(DateTime.Now.ToLocalTime());
        Debug.Log(Singleton<LFUserData>.Instance.CurrentServerTime.ToLocalTime());

        LFPopupBuildUpgrading panel_Upgrading = LFMainUIScene.OpenPanel<LFPopupBuildUpgrading>(true);
        panel_Upgrading.setupBuidingUpgrading(buildingType);

        // 건물 제작중 UI 표시
        LFBuilding.refreshBuildingUI(buildingType, false);

        // 블럭 해제
        LFPanelBlock.setActive(false, true);
    }

    private void OnReceiveBuildings()
    {
        gameObject.SetActive(false);
    }
}
