/*
 * Gacha shop entry with two modes, chosen by product id in initItem. The "freegacha_01" entry uses
 * receiveBtn as its purchase button. Each frame, Update shows a countdown to refreshGachaTime plus
 * price minutes and hides receiveBtn while that countdown runs. Other entries show btnPurchase
 * instead, and RefreshWallet shows either the owned key count with a key sprite or the master-data
 * price with the sell-type currency sprite.
 */
using WELVIVIK;
using UnityEngine;
using System;

public class LFItemShopGacha : LFItemShopBase
{
    public UISprite sprCoin;
    public GameObject timer;
    public UIButton receiveBtn;
    public UILabel timerLabel;
    public string productId;

    private DateTime finishTime;
    /// <summary>
    /// True only for the "freegacha_01" entry; it gates the timer logic in Update.
    /// </summary>
    private bool timeComponent;

    public LFItemShopGacha()
    {

    }

    //초기화
    public override void initItem(LFDBshopdata shopdata, LFScrollViewShop.OnPanelEventDelegate del)
    {
        base.initItem(shopdata, del);

        sprItem.spriteName = mShopData.resource_img;
        
        productId = mShopData.productid;

        if (mShopData.productid.Equals("freegacha_01")) 
        {
            receiveBtn.onClick.Add(new EventDelegate(OnClickPurchase));
            btnPurchase.gameObject.SetActive(false);
            timeComponent = true;
            UpdateWaiting(false);
            // For this entry, price is read as a wait in minutes: price 60 with a refreshGachaTime
            // of 12:00 gives a finish time of 13:00.
            finishTime = Singleton<LFUserData>.Instance.refreshGachaTime.AddMinutes((double)mShopData.price);
        }
        else 
        {
            receiveBtn.gameObject.SetActive(false);
            btnPurchase.gameObject.SetActive(true);
            timeComponent = false;
            RefreshWallet();
            UpdateWaiting(false);
        }
    }

    void Update()
    {
        // 무료뽑기
        if (!timeComponent)
        {
            receiveBtn.gameObject.SetActive(false);
            return;
        }

        // 무료뽑기
        finishTime = Singleton<LFUserData>.Instance.refreshGachaTime.AddMinutes((double)mShopData.price);
        bool isWaiting = finishTime > Singleton<LFUserData>.Instance.CurrentServerTime;

        UpdateWaiting(isWaiting);

        if (isWaiting)
        {
            TimeSpan remainTime = finishTime - Singleton<LFUserData>.Instance.CurrentServerTime;
            // Shows only Hours, Minutes and Seconds, so a remaining time of 1 day 2 hours displays
            // as 02:00:00.
            string remain = string.Format("{0:D2}:{1:D2}:{2:D2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
            timerLabel.text = remain;
        }
    }

    public override void UpdateItemStatus()
    {

    }

    // 무료뽑기 타이머
    private void UpdateWaiting(bool isWaiting)
    {
        timer.SetActive(isWaiting);
        receiveBtn.gameObject.SetActive(!isWaiting);
    }

    public override void RefreshWallet()
    {
        string coinSprite = string.Empty;

        int gachaKeyCount = 0;
        if (productId == "badgegacha_01")
        {
            gachaKeyCount = Singleton<LFUserData>.Instance.WalletV2.KeyNormal;
        }
        else if (productId == "materiongacha_01")
        {
            gachaKeyCount = Singleton<LFUserData>.Instance.WalletV2.KeyPremium;

            // While CheckStep(IntroFreeGacha2) returns false, the premium count is set to 1, so
            // the gold key sprite and a price of "1" show.
            if (!LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.IntroFreeGacha2))
            {
                gachaKeyCount = 1;
            }
        }

        if( 0 < gachaKeyCount) 
        {
            if (productId == "materiongacha_01")
            {
                coinSprite = "shop_gacha_gold_key";
            }
            else if (productId == "badgegacha_01")
            {
                coinSprite = "shop_gacha_silver_key";
            }

            labelPrice.text     = gachaKeyCount.ToString();
        }
        else
        {
            // With no keys, the currency sprite comes from the item whose type matches selltype,
            // falling back to the "badge" item type, and the label shows the shop price.
            LFDBitemdata itemData = LFMasterData.Instance.GetItemDataByItemType(mShopData.selltype);
            if(itemData == null)
            {
                itemData = LFMasterData.Instance.GetItemDataByItemType("badge");
            }
            coinSprite = itemData.ui_item_s;
            
            labelPrice.text     = mShopData.price.ToString();
        }

        sprCoin.spriteName      = coinSprite;
    }
}
