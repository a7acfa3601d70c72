/*
 * Popup for one production slot of a building. It shows the produced item, how many the player
 * holds, and whether production can start, is running, or is blocked by the storage cap. initUI
 * stores the building type and slot index, then refresh runs refreshData before refreshUI.
 * refreshData resolves the building, the slot, the product entry for the slot's item code, the
 * item data and the inventory count. refreshUI reads those fields, so it is only valid after
 * refreshData. The making button either starts production with badges or finishes it early with
 * materion, and on success the building UI is refreshed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using G;
using Coroutines;
using IO.Swagger.V2.Models;

public class LFPopupItemInfo : LFPanelBase
{
    public UILabel itemName;
    public UILabel itemDesc;
    public UILabel count;
    public UILabel remainTime;
    public UILabel makingPrice;
    public UILabel makingText;
    public UISprite itemIcon;
    public UISprite priceIcon;

    public GameObject maxPanel;
    public GameObject normalPanel;

    public UIButton closeBtn;
    public UIButton makingBtn;

    //variable
    BuildingType buildingType;
    /// <summary>
    /// Index into the building's Slot list; refreshData throws if it is out of range.
    /// </summary>
    int slotIdx;
    BuildingListV3Data buildingInfo;
    BuildingListV3DataSlot slotInfo;
    int itemCount;
    LFDBbuilding_product productData;
    LFDBitemdata itemData;

    /// <summary>
    /// Handle of the running countdown, kept so only one countdown runs at a time.
    /// </summary>
    Coroutine remainTimeCoroutine;

    void Awake()
    {
        closeBtn.onClick.Add(new EventDelegate(onCloseBtn));
        makingBtn.onClick.Add(new EventDelegate(onMakingBtn));
    }

    #region override

    public override void onOpen()
    {
        base.onOpen();
    }

    public override void onClose()
    {
        base.onClose();
        this.gameObject.SetActive(false);
    }

    #endregion

    #region public methods

    public void initUI(BuildingType _buildingType, int _slotIdx)
    {
        buildingType = _buildingType;
        slotIdx = _slotIdx;
        refresh();
    }

    public void refresh()
    {
        refreshData();
        refreshUI();
    }

    #endregion

    #region private methods

    public void refreshData()
    {
        buildingInfo = Singleton<LFUserData>.Instance.FindBuildingInfo(buildingType);
        List<BuildingListV3DataSlot> buildlingSlot = buildingInfo.Slot;
        // The slot is taken by position, so the server's slot order must match the index the
        // caller passed.
        slotInfo = buildlingSlot[slotIdx];
        LFDBbuilding_level levelData = LFMasterData.Instance.GetBuildingLevelData(buildingInfo);
        List<LFDBbuilding_product> productList = LFMasterData.Instance.GetProductData(levelData.building_level_code);
        // Find returns null if no product at this building level matches the slot's item code, and
        // the next line would then fail on it.
        productData = productList.Find((LFDBbuilding_product obj) => { return obj.product_itemcode == slotInfo.ProductItemcode; });
        itemData = LFMasterData.Instance.GetItemData(productData.product_itemcode);
        itemCount = Singleton<LFUserData>.Instance.GetInventoryItemCount(productData.product_itemcode);
    }

    public void refreshUI()
    {
        itemIcon.spriteName = itemData.ui_item_s;
        itemName.text = LFMasterData.GetString(itemData.item_nm);
        itemDesc.text = LFMasterData.GetString(itemData.item_desc);
        count.text = string.Format("[fcda31]{0}[-]", itemCount);
        maxPanel.SetActive(isMaxItemCount());
        normalPanel.SetActive(!isMaxItemCount());

        // At the storage cap no timer or price is shown, and a countdown started earlier is not
        // stopped here.
        if (isMaxItemCount())
        {
            remainTime.text = string.Empty;
            return;
        }

        if (isMaking())
        {
            setupRemainTimeCoroutine();
            makingText.text = LFMasterData.GetString("Building_Common_Popup_Making_Button_Operating");
            // The materion price is derived from the slot's end date, so it changes as time
            // passes. onRefreshTime recomputes it on each tick.
            int materionPrice = LFMasterData.Instance.GetMaterionPriceByTime(slotInfo.ProductEndDate);
            makingPrice.text = LFGUtil.toMonetaryString(materionPrice);
            LFDBitemdata priceData = LFMasterData.Instance.GetItemData("materion_p");
            priceIcon.spriteName = priceData.ui_item_s;
        }
        else
        {
            // The full production time is multiplied by 60 before formatting, e.g. a
            // make_cost_time of 5 is passed as 300.
            remainTime.text = string.Format("[fcda31]{0}[-]", LFGUtil.getRemainTimeString(productData.make_cost_time * 60));
            makingText.text = LFMasterData.GetString("Building_Common_Popup_Making_Button_Required");
            LFDBitemdata priceData = LFMasterData.Instance.GetItemData("badge_p");
            makingPrice.text = LFGUtil.toMonetaryString(productData.make_cost_count);
            priceIcon.spriteName = priceData.ui_item_s;
        }
    }

    void OnApplicationPause(bool pause)
    {
        // slotInfo stays null until initUI runs, so early pause and enable callbacks do nothing.
        if (slotInfo == null)
        {
            return;
        }
        if (!pause)
        {
            // The UI is refreshed only on resume, so the countdown and price catch up with time
            // spent paused.
            refreshUI();
        }
    }

    void OnEnable()
    {
        if (slotInfo == null)
        {
            return;
        }
        refreshUI();
    }

    void setupRemainTimeCoroutine()
    {
        if (remainTimeCoroutine != null)
        {
            // Any previous countdown is stopped first, so repeated refreshUI calls leave at most
            // one running.
            StopCoroutine(remainTimeCoroutine);
        }
        // StartCoroutine cannot run on an inactive object. The handle keeps the stopped coroutine,
        // and OnEnable restarts the countdown through refreshUI.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        remainTimeCoroutine = StartCoroutine(Timing.timeNotify(slotInfo.ProductEndDate, onRefreshTime, onTimeComplete));
    }

    public void onRefreshTime(TimeSpan remainTimeSpan)
    {
        remainTime.text = string.Format("[6B9CFF]{0}[-]", LFGUtil.getRemainTimeString(remainTimeSpan));
        if (isMaking())
        {
            int materionPrice = LFMasterData.Instance.GetMaterionPriceByTime(slotInfo.ProductEndDate);
            makingPrice.text = LFGUtil.toMonetaryString(materionPrice);
        }
    }

    public void onTimeComplete()
    {
        // Clearing the handle means the next setup has nothing to stop.
        remainTimeCoroutine = null;
    }

    public bool isMaxItemCount()
    {
        // The cap is inclusive: with savecount 10, holding 10 items counts as full.
        return itemCount >= productData.savecount;
    }

    public bool isMaking()
    {
        // A slot counts as producing whenever it has any start date; the end date is not checked.
        if (string.IsNullOrEmpty(slotInfo.ProductStartDate))
        {
            return false;
        }
        return true;
    }

    #endregion

    #region button calls
    public void onCloseBtn()
    {
        LFMainUIScene.ClosePanel(this);
    }

    public void onMakingBtn()
    {
        // The building is looked up again here, so the request uses the current building index
        // rather than the one cached by refreshData.
        BuildingListV3Data buildingInfo = Singleton<LFUserData>.Instance.FindBuildingInfo(buildingType);
        if (isMaking())
        {
            // A balance equal to the price is refused, e.g. a price of 50 with exactly 50 materion
            // shows the popup.
            int makingPrice = LFMasterData.Instance.GetMaterionPriceByTime(slotInfo.ProductEndDate);
            //유료재화 체크
            if (Singleton<LFUserData>.Instance.WalletV2.Materion <= makingPrice)
            {
                string message = LFMasterData.GetString("AlertPopup_Building_Common_building_impossible_Materion");
                SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(message, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup);
                return;
            }
            // Input is blocked until the building list arrives. If any request never calls back,
            // the block stays on.
            LFPanelBlock.setActive(true);
            Singleton<LFUserData>.Instance.FinishItemProducing(buildingInfo.BuildingIdx, slotInfo.ProductItemcode, (ResProducedItem res) => {
                Debug.Log("item immedeate mission complete : " + res.Data.MissionComplete);
                if (res.Data.MissionComplete)
                {
                    LFGameManager.Instance.needToShowMissionPopup = true;
                }
                // The wallet refetch is not waited on, while the inventory and building-list
                // fetches are chained so the slot UI updates only after both finish.
                Singleton<LFUserData>.Instance.GetWallet();
                Singleton<LFUserData>.Instance.GetInventory(() =>
                {
                    Singleton<LFUserData>.Instance.GetBuildingList(() =>
                    {
                        LFPanelBlock.setActive(false);
                        LFMainUIScene.ClosePanel(this);

                        LFBuildingItemSlot buildingSlot = LFMainUIScene.instance.panelBuilding.getItemSlot(slotIdx);
                        buildingSlot.getEffect.SetActive(true);

                        LFGUtil.SetActive(buildingSlot, buildingSlot.getEffect, false, 2f, null);

                        buildingSlot.stopRemainTimeCorutine();
                        LFSoundManager.Instance.Play(SoundName.ItemMakeComplete);

                        LFTutorialManager.Instance.my_itemguide();

                        LFBuilding.refreshBuildingUI(buildingType);
                    });
                }); //Singleton<LFUserData>.Instance.GetInventory
            }); //Singleton<LFUserData>.Instance.FinishItemProducing
        }
        else
        {
            // A badge balance equal to the cost is refused in the same way, shown as a toast
            // instead of a popup.
            if(Singleton<LFUserData>.Instance.WalletV2.Badge <= productData.make_cost_count)
            {
                LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_Levelup_Badge_Text_Title"));
                return;
            }
            LFPanelBlock.setActive(true);
            Singleton<LFUserData>.Instance.ProduceItem(buildingInfo.BuildingIdx, slotInfo.ProductItemcode, (ResProducedItem res) => {
                Debug.Log("item mission complete : " + res.Data.MissionComplete);
                if (res.Data.MissionComplete)
                {
                    LFGameManager.Instance.needToShowMissionPopup = true;
                }
                Singleton<LFUserData>.Instance.GetWallet();
                Singleton<LFUserData>.Instance.GetInventory(() =>
                {
                    Singleton<LFUserData>.Instance.GetBuildingList(() =>
                    {
                        LFPanelBlock.setActive(false);
                        LFMainUIScene.ClosePanel(this);

                        LFBuilding.refreshBuildingUI(buildingType);
                    },null);
                },null); //Singleton<LFUserData>.Instance.GetInventory
            }); //Singleton<LFUserData>.Instance.ProduceItem
        }
    }
    #endregion
}
