/*
 * Panel for one building, which sets its title to the building name and current level out of the
 * maximum, and offers level-up, guide and close buttons. A caller must call setupBuilding first.
 * That call stores the building type, then refreshData looks up the user's building record and
 * refreshUI formats the title from master data. Opening also starts a tutorial step. Closing
 * either zooms the camera out from the building or, when doZoomout was cleared beforehand, skips
 * that once.
 */
using UnityEngine;
using G;
using IO.Swagger.V2.Models;

public class LFPanelSoulTree : LFPanelBase
{
    public UIButton closeBtn;
    public UIButton levelupBtn;
    public UIButton guideBtn;
    public Animator animator;
    public UILabel titleLabel;

    //building
    BuildingType buildingType;
    IO.Swagger.V2.Models.BuildingListV3Data buildingInfo;

    /// <summary>
    /// A one-shot switch. A caller can clear it before closing to skip the zoom-out, and onClose
    /// sets it back to true.
    /// </summary>
    public bool doZoomout = true;

    public void Awake()
    {
        levelupBtn.onClick.Add(new EventDelegate(onLevelup));
        guideBtn.onClick.Add(new EventDelegate(onGuide));
        closeBtn.onClick.Add(new EventDelegate(onCloseBtn));
    }

    public override void onOpen()
    {
        base.onOpen();
        animator.SetBool("on", true);
        LFTutorialManager.Instance.Tutosoultree(null);
    }

    public override void onClose()
    {
        base.onClose();
        animator.SetBool("on", false);
        this.gameObject.SetActive(false);
        LFBuilding targetBuilding = LFBuilding.findBuildng(buildingType);
        if (doZoomout)
        {
            // targetBuilding is used only inside this branch, so skipping the zoom-out also skips
            // the building lookup's result.
            targetBuilding.doZoomout(LFBuilding.showMainBtn);
        }
        doZoomout = true;
    }

    #region public methods
    public void setupBuilding(BuildingType _type)
    {
        buildingType = _type;
        refreshData();
        refreshUI();
    }

    public void refresh()
    {
        refreshData();
        refreshUI();
    }

    public void refreshData()
    {
        // Depends on buildingType, so setupBuilding must have run first.
        buildingInfo = Singleton<LFUserData>.Instance.FindBuildingInfo(buildingType);
    }

    public void refreshUI()
    {
        
        LFDBbuilding data;
        // When the building code is missing from master data, the title keeps its old text.
        if (!LFMasterData.Instance.buildingData.TryGetValue(buildingInfo.BuildingCode, out data))
        {
            Debug.LogError("building data not exist. building code  : " + buildingInfo.BuildingCode);
            return;
        }
        string buildingName = LFMasterData.GetString(data.building_name);
        // D2 pads both numbers to two digits, so level 3 of 10 shows as "Name Lv.03/10".
        titleLabel.text = string.Format("{0} Lv.{1:D2}/{2:D2}", buildingName, buildingInfo.BuildingLevel, data.lv_max);
    }
    #endregion

    #region button calls
    public void onCloseBtn()
    {
        LFBuilding building = LFBuilding.findBuildng(buildingType);
        building.doZoomout(true);
        LFMainUIScene.ClosePanel(this);
        // The tutorial follow-up runs only while the step is not yet done, and marking it done
        // first keeps it from running again.
        if (!LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.soultree_TutosoultreeLevelUpendpn))
        {
            LFTutorialManager.Instance.DoneStep(LFTutorialManager.TutorialStep.soultree_TutosoultreeLevelUpendpn);
            LFTutorialManager.Instance.TutoMiyoBuildAlert(null);
        }
    }

    public void onGuide()
    {
        LFMainUIScene.OpenPanel<LFPanelGuideAB>(true);
    }

    public void onLevelup()
    {
        // Any reason other than levelupOkay shows the matching failure popup, and the upgrade
        // popup is not opened.
        LFBuilding.LevelupFailReason failReason = LFBuilding.canbeLevelup(buildingType);
        if (failReason != LFBuilding.LevelupFailReason.levelupOkay)
        {
            LFBuilding.showLevelupFailPopup(failReason);
            return;
        }
        LFMainUIScene.instance.ShowStructureUpgradePopup(buildingType);
    }
    #endregion
}
