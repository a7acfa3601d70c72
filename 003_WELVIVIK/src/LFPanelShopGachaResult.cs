/*
 * Fills the gacha result view for a purchased product and, once the reveal animation ends, sets up
 * the "open again" button and its cost. RefreshResult stores the product id and reward, shows
 * either a costume model or an item sprite with its name, and hides the again button.
 * OnCompleteGachaAnimation then plays the costume win animation, sets up the button through
 * RefreshOnMoreButton, toggles the tutorial buttons and schedules TutoGachaPlayDone. Init connects
 * the two buttons to methods on the LFAnimTriggerGacha parent.
 */
using UnityEngine;
using IO.Swagger.V2.Models;

public class LFPanelShopGachaResult : MonoBehaviour 
{
    public UISprite sprItem;
    public UILabel labelTitle;

    public UIButton btnOpenGachaAgain;
    public UIButton btnGoToShop;

	public UISprite costIconSprite;
    public UILabel costLabel;

    protected LFDBshopdata mShopData;
    private string productID = string.Empty;

    PurchaseReward buyReward;

    public LFViewCostume viewCostume;

    public GameObject tutorialBtnRoot;   // 튜토리얼 버튼 루트

    protected bool isCostume = false;

    /// <summary>
    /// The handlers are found by method name on parent, so renaming OnClickOpenGachaAgain or
    /// OnClickGoToShop there breaks these buttons with no compile error.
    /// </summary>
    public void Init (LFAnimTriggerGacha parent) 
	{
		btnOpenGachaAgain.onClick.Add(new EventDelegate(parent, "OnClickOpenGachaAgain"));
		btnGoToShop.onClick.Add(new EventDelegate(parent, "OnClickGoToShop"));
	}

    /// <summary>
    /// An unknown product id leaves the view unchanged. COSTUME rewards look up costumeData by
    /// code. Other rewards index itemData by code and add the amount when it is positive; a value
    /// of 5 gives "name X 5".
    /// </summary>
    public void RefreshResult(string productid, PurchaseReward reward)
    {
        productID = productid;
        buyReward = reward;
 
        mShopData = LFMasterData.Instance.GetShopData(productID);
        if(mShopData == null)
            return;
        
        string showName = string.Empty;

        if (buyReward.Type.Equals ("COSTUME")) {
            sprItem.gameObject.SetActive (false);
            viewCostume.gameObject.SetActive (true);
            viewCostume.InitCostume (buyReward.Code);
            this.isCostume = true;
            showName = LFMasterData.GetString (LFMasterData.Instance.costumeData [buyReward.Code].name);
        } else {
            viewCostume.gameObject.SetActive (false);
            sprItem.gameObject.SetActive (true);
            sprItem.spriteName = LFMasterData.Instance.itemData [buyReward.Code].ui_item_l;
            if (buyReward.Value > 0) {
                showName = LFMasterData.GetString (LFMasterData.Instance.itemData [buyReward.Code].item_nm) + " X " + buyReward.Value;
            } else {
                showName = LFMasterData.GetString (LFMasterData.Instance.itemData [buyReward.Code].item_nm);
            }
        }

        labelTitle.text = showName;
        
        // Stays hidden until the animation finishes; RefreshOnMoreButton sets its final state.
        btnOpenGachaAgain.gameObject.SetActive (false);
    }

    /// <summary>
    /// freegacha_01 never offers a repeat. For badgegacha_01 or materiongacha_01, a held key count
    /// above zero shows that product's key icon and the count; otherwise the icon follows selltype
    /// and the label shows the price. Until IntroFreeGacha2 checks true, materiongacha_01 counts as
    /// holding one key, so 0 premium keys still shows the gold key with 1.
    /// </summary>
    void RefreshOnMoreButton ()
    {
        if (productID.Equals ("freegacha_01")) {
            btnOpenGachaAgain.gameObject.SetActive (false);
            return;
        }

        btnOpenGachaAgain.gameObject.SetActive (true);

        string icon = string.Empty;
        int holdKey = 0;
        if (productID == "badgegacha_01") {
            holdKey = Singleton<LFUserData>.Instance.WalletV2.KeyNormal;            
        } else if (productID == "materiongacha_01") {
            holdKey = Singleton<LFUserData>.Instance.WalletV2.KeyPremium;

            if (!LFTutorialManager.Instance.CheckStep (LFTutorialManager.TutorialStep.IntroFreeGacha2)) {
                holdKey = 1;
            }
        }
        // 만약 가지고 있는 키가 있다면 사용될 키를 보여주어야 함

        if (holdKey > 0) {
            if (productID == "materiongacha_01") {
				icon = "shop_gacha_gold_key";
		    } else if (productID == "badgegacha_01") {
				icon = "shop_gacha_silver_key";
		    } 

			costLabel.text = holdKey.ToString();
		} else {
            // Any selltype other than badge or materion also gets the badge icon.
            switch (mShopData.selltype) {
                case "badge":
        		    icon = "m_badge";
                    break;
                case "materion":
                    icon = "m_materion";
                    break;
                default:
                    icon = "m_badge";
                    break;
            }

            costLabel.text = mShopData.price.ToString ();
        }

		costIconSprite.spriteName = icon;
    }

    public void OnCompleteGachaAnimation()
    {
        if (isCostume) {
            viewCostume.PlayAnimationWinning ();
        }

        RefreshOnMoreButton ();

        if(!LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.TutoGachaPlayDone)) {
            if (tutorialBtnRoot != null) {
                tutorialBtnRoot.SetActive(true);
            }
        } else if (tutorialBtnRoot != null) {
            tutorialBtnRoot.SetActive(false);
        }

        // Scheduled on every completion, whatever the tutorial state; Invoke finds
        // TutoGachaPlayDone by name after 3 seconds.
        Invoke ("TutoGachaPlayDone", 3f);
    }

    void TutoGachaPlayDone()
    {
        LFTutorialManager.Instance.TutoGachaPlayDone ();
    }
}
