/*
 * Panel shown for a tapped main-screen building, with its level, guide texts, character art and
 * six product slots. setupBuilding stores the building type and calls refresh, which reloads user
 * and master data before redrawing, so refreshData has to run ahead of refreshUI. Buttons open the
 * level-up popup, a per-building guide panel or the item-use guide; closing hides the panel and
 * zooms the building back out. The slot widgets are created once and reused by later refreshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IO.Swagger.V2.Models;
// 메인의 건물 클릭 시에 해당 건물에서 수행이 가능한 작업, 건물의 정보 등을 보여주는 곳입니다.
public class LFPanelBuilding : LFPanelBase
{
   
    public UITexture                     mySpr;
    public UITexture                     plSpr;
    public UIButton                      levelupBtn;
    public UIButton                      guideBtn;
    public UIButton                      closeBtn;
    public UIButton                      itemUseGuideBtn;

    public UILabel                       guideBtnLabel;
    public UILabel                       guideLabel;
    public UILabel                       titleLabel;
    public UILabel                       speechLabel;
    public Animator                      animator;

    public GameObject                    ItemPrefab;
    public Transform                     itemSlotParent;

    const int                            itemSlotCount = 6;
    List<LFBuildingItemSlot>             itemSlots;

    BuildingListV3Data                   buildingInfo;
    LFDBbuilding_level                   levelData;
    List<LFDBbuilding_product>           productList;

    BuildingType                           buildingType;

    /// <summary>
    /// Set to false before a close to skip the zoom-out once; onClose puts it back to true.
    /// </summary>
    public bool doZoomout                = true;
    
    private void Awake()
    {
        closeBtn.onClick.Add(new EventDelegate(onCloseBtn));
        levelupBtn.onClick.Add(new EventDelegate(onLevelupBtn));
        guideBtn.onClick.Add(new EventDelegate(onGuideBtn));
        itemUseGuideBtn.onClick.Add(new EventDelegate(onItemGuideBtn));
    }

    public override void onOpen()
    {
        base.onOpen();
        animator.SetBool("on", true);
    }

    public override void onClose()
    {
        base.onClose();
        animator.SetBool("on", false);
        gameObject.SetActive(false);

        // The building is found by the stored type, so setupBuilding must have run before the
        // panel closes.
        LFBuilding building = LFBuilding.findBuildng(buildingType);
        // Zoom-out receives LFBuilding.showMainBtn here, while the close button passes true.
        if (doZoomout) building.doZoomout(LFBuilding.showMainBtn);
        doZoomout = true;
    }

    public void setupBuilding(BuildingType _type)
    {
        buildingType                    = _type;
        refresh();
    }

    public void refresh()
    {
        refreshData();
        refreshUI();
    }

    public void refreshData()
    {
        // Each lookup feeds the next: the user's building record picks the level row, whose level
        // code picks the product list used by setupItemSlot.
        buildingInfo                    = LFUserData.Instance.FindBuildingInfo(buildingType);
        levelData                       = LFMasterData.Instance.GetBuildingLevelData(buildingInfo);
        productList                     = LFMasterData.Instance.GetProductData(levelData.building_level_code);
    }

    public void refreshUI()
    {
        setupTexts();
        setupCharacterImg();
        setupItemSlot();

        LFBuilding.LevelupFailReason reason = LFBuilding.canbeLevelup(buildingType);
        // The level-up button is visible only when canbeLevelup reports levelupOkay.
        levelupBtn.gameObject.SetActive(reason == LFBuilding.LevelupFailReason.levelupOkay);
    }

    public void onCloseBtn()
    {
        LFBuilding building = LFBuilding.findBuildng(buildingType);
        building.doZoomout(true);
        LFMainUIScene.ClosePanel(this);
    }

    void setupTexts()
    {
        LFDBbuilding _data;
        // An unknown building code leaves every label as it was.
        if(LFMasterData.Instance.buildingData.TryGetValue(buildingInfo.BuildingCode, out _data) == false)
        {
            Debug.LogError("building data not exist. building code  : " + buildingInfo.BuildingCode);
            return;
        }

        string buildingName             = LFMasterData.GetString(_data.building_name);
        // The level is padded to two digits, so level 3 shows as "Lv.03".
        titleLabel.text                 = string.Format("{0}  Lv.{1:D2}", buildingName, buildingInfo.BuildingLevel);
        // Only the my and pl buildings set guide and speech texts; other types keep whatever the
        // labels held.
        switch (buildingType)
        {
            case BuildingType.building_gi: 
                break;
            case BuildingType.building_lu: 
                break;
            case BuildingType.building_my:
                var l1                      = LFMasterData.GetString("Building_my_Text_Description");
                guideLabel.text             = l1;
                guideBtnLabel.text          = LFMasterData.GetString("Building_my_Button_Guide");

                var l2                      = LFMasterData.GetString("Building_my_Text_Script");
                speechLabel.text            = l2;
                break;
            case BuildingType.building_pl:
                guideLabel.text             = LFMasterData.GetString("Building_pl_Text_Description");
                guideBtnLabel.text          = LFMasterData.GetString("Building_pl_Button_Guide");
                speechLabel.text            = LFMasterData.GetString("Building_pl_Text_Script");
                break;
            case BuildingType.building_pp: 
                break;
        } 
    }

    void setupCharacterImg()
    {
        // Both portraits are hidden first, so at most one, for my or pl, is shown.
        mySpr.gameObject.SetActive(false);
        plSpr.gameObject.SetActive(false);
        switch (buildingType)
        {
            case BuildingType.building_gi:
                break;
            case BuildingType.building_lu:
                break;
            case BuildingType.building_my:
                mySpr.gameObject.SetActive(true);
                break;
            case BuildingType.building_pl:
                plSpr.gameObject.SetActive(true);
                break;
            case BuildingType.building_pp:
                break;
        }
    }

    public void onLevelupBtn()
    {
        // Checked again at click time; any other reason shows the failure popup instead of the
        // upgrade popup.
        LFBuilding.LevelupFailReason reason = LFBuilding.canbeLevelup(buildingType);
        if (reason != LFBuilding.LevelupFailReason.levelupOkay)
        {
            LFBuilding.showLevelupFailPopup(reason);
            return;
        }

        LFMainUIScene.instance.ShowStructureUpgradePopup(buildingType);
    }

    public void onGuideBtn()
    {
        // Only my and pl open a guide panel; other types do nothing.
        switch (buildingType)
        {
            case BuildingType.building_gi:  
                break;
            case BuildingType.building_lu:                 
                break;
            case BuildingType.building_my: 
                var lf1 = LFMainUIScene.OpenPanel<LFPanelGuideMY>(true);
                break;
            case BuildingType.building_pl:
                var lf2 = LFMainUIScene.OpenPanel<LFPanelGuidePL>(true);
                break;
            case BuildingType.building_pp:
                break;
        }
    }

    public void onItemGuideBtn()
    {
        var lf1 = LFMainUIScene.OpenPanel<LFItemUseGuide>(true);
    }

    public void setupItemSlot()
    {
        // Slot objects are built only on the first call and reused after that.
        if (itemSlots == null)
        {
            itemSlots = new List<LFBuildingItemSlot>();
            for (int idx = 0; idx < itemSlotCount; idx++)
            {
                GameObject itemSlot     = Instantiate(ItemPrefab, itemSlotParent);
                var actualItemSlot      = itemSlot.GetComponent<LFBuildingItemSlot>();

                itemSlot.SetActive(true);
                // Each slot is placed 48.4 units above the matching button child, so index 0 lines
                // up with "btn_item_1"; the panel needs btn_item_1 to btn_item_6.
                var slot                                = transform.Find(string.Format("btn_item_{0}", idx + 1));

                itemSlot.transform.localPosition        = (slot.localPosition + new Vector3(0, 48.4f, 0));
                itemSlots.Add(actualItemSlot);
            }
        }

        List <BuildingListV3DataSlot> slots = buildingInfo.Slot;

        // itemSlots holds exactly itemSlotCount slots.
        for (int idx = 0; idx < itemSlotCount; idx++)
        {
            var itemSlot                = itemSlots[idx];
            // Each slot is first reset as not holding an item; only a slot whose product code
            // matches productList is set up again as filled.
            itemSlot.setupSlot(buildingType, idx, false); // 아이템을 관리하는 슬롯

            // Server slots fill indexes from 0, so with 4 server slots indexes 4 and 5 are locked.
            if (idx >= slots.Count) // 아이템이 채워지지 않은 슬롯.
            {
                itemSlot.setStatus(LFBuildingItemSlot.Status.lockSlot);
                continue;
            }

            // 서버에서 오는 슬롯의 정보
            var slotInfo            = slots[idx];     
            // A code missing from the level's product list logs an error and leaves the slot in
            // its unfilled setup.
            var data                = productList.Find(obj => obj.product_itemcode == slotInfo.ProductItemcode);
            if (data == null)
            {
                Debug.LogError("product code is invalid. code : " + slotInfo.ProductItemcode);
                continue;
            }
            itemSlot.setupSlot(buildingType, idx, true);
        }
    }

    /// <summary>
    /// Valid for indexes 0 to 5 once setupItemSlot has run.
    /// </summary>
    public LFBuildingItemSlot getItemSlot(int idx)
    {
        return itemSlots[idx];
    }
}
