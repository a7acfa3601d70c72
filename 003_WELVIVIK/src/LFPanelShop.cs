/*
 * Runs the shop panel: product lists, tab switching, purchase confirmation and handling of the
 * purchase result. Master shop data is sorted by productorder and split by product type into the
 * gacha, ticket and badge views, and each item calls Purchase when picked. Purchase opens a yes/no
 * popup whose yes handler sends the purchase through LFUserData. OnRecievePurchase then toasts
 * currency rewards, opens the gacha scene for gacha products and asks LFUserData to reload the
 * store the reward went to.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;
using Random = UnityEngine.Random;

public class LFPanelShop : LFPanelBase
{
    /// <summary>
    /// Set in Awake to the most recently awakened shop panel.
    /// </summary>
    public static LFPanelShop instance = null;
    public LFSceneGacha sceneGacha;

    public UIButton btnClose;

    public LFScrollViewShop viewGacha;
    public LFScrollViewShop viewTicket;
    public GameObject viewMaterion;
    public LFScrollViewShop viewBadge;
    public LFPopupYesNo popupPurchase;
    public Animator animPanel;

    public enum TYPE
    {
        GACHA = 0,
        TICKET,
        MATERION,
        BADGE
    }
    public LFPanelShopTab shopTab;

    /// <summary>
    /// Makes LoadShopData build the views only once. It stays false while master shop data is null,
    /// so a later StartPopup tries again.
    /// </summary>
    private bool isLoadShopData = false;
    public void Awake()
    {
        instance = this;   
        shopTab.Init (OnSelectShopTab);
        btnClose.onClick.Add (new EventDelegate (OnClickBtnClose));
        LoadShopData ();
    }

    public override void onOpen ()
    {
        base.onOpen ();
    }

    /// <summary>
    /// Returns the main UI, clears the animator's "on" flag and removes any tutorial guide object.
    /// </summary>
    public override void onClose()
    {
        base.onClose();
        LFMainUIScene.instance.ShowMainUIPanel (true);

        animPanel.SetBool ("on", false);

        LFTutorialManager.Instance.DestoryGuideObj ();
    }

    private void LoadShopData()
    {
        if (isLoadShopData) {
            return;
        }

        // The sort works in place on the shared master list, so other readers of
        // LFMasterData.shopData see the new order too.
        List<LFDBshopdata> listShopData = LFMasterData.Instance.shopData;
        if (listShopData == null) {
            return;
        }
        SortListShopData (listShopData);

		// Each view keeps only rows whose producttype matches its key. There is no materion list;
		// that tab shows a toast instead.
		viewGacha.InitView<LFItemShopGacha>(listShopData, "gacha", Purchase);
		viewTicket.InitView<LFItemShopTicket>(listShopData, "ticket", Purchase);
		viewBadge.InitView<LFItemShopBadge>(listShopData, "badge_p", Purchase);

        isLoadShopData = true;

    }

    /// <summary>
    /// Opens the panel, makes sure the data is loaded, and selects the requested tab through
    /// shopTab so the tab visuals and the views change together. Only the gacha tab also starts the
    /// Tutoshop step and refreshes the gacha items' wallet state.
    /// </summary>
    public void StartPopup(TYPE type = TYPE.GACHA)
    {
        ShowPopup ();

        LoadShopData ();

        if (type == TYPE.GACHA) {
            LFTutorialManager.Instance.Tutoshop ();
		    viewGacha.RefreshWallet();
        } 

        shopTab.OnSelectTab (type);
    }

    /// <summary>
    /// Closes any purchase confirmation left open from an earlier visit, so reopening does not show
    /// an old prompt.
    /// </summary>
    public void ShowPopup()
    {
        gameObject.SetActive (true);
        LFMainUIScene.instance.ShowMainUIPanel (false);

        animPanel.SetBool ("on", true);
        viewGacha.RefreshWallet();

        if (popupPurchase.gameObject.activeSelf) {
            popupPurchase.Close ();
        }
    }

    /// <summary>
    /// MATERION returns before any view changes, so the previous list stays visible and only a
    /// toast appears. The viewMaterion line below is therefore only reached with false.
    /// </summary>
    private void OnSelectShopTab(TYPE type)
    {
        LFTutorialManager.Instance.DestoryGuideObj ();
        if (type == TYPE.MATERION) {
            LFSimpleToast.Show(LFMasterData.GetString ("NotificationPopup_WillbeUpdate"), 0f);
            return;
        }
        viewGacha.gameObject.SetActive (type == TYPE.GACHA);
        viewTicket.gameObject.SetActive (type == TYPE.TICKET);
        viewMaterion.gameObject.SetActive (type == TYPE.MATERION);
        viewBadge.gameObject.SetActive (type == TYPE.BADGE);
    }

    private void SortListShopData(List<LFDBshopdata> listShopData)
    {
        // Sorts ascending by productorder. List.Sort is not stable, so rows with equal
        // productorder have no fixed relative order.
        listShopData.Sort (delegate (LFDBshopdata a, LFDBshopdata b) {
            if (a.productorder > b.productorder) {
                return 1;
            } else if (a.productorder < b.productorder) {
                return -1;
            } else {
                return 0;
            }
        });
    }

    private void OnClickBtnClose()
    {
        LFMainUIScene.ClosePanel(this);
    }

    /// <summary>
    /// First step of a buy: the item is passed as the popup argument, and OnClickYesPurchase reads
    /// it back as args[0]. For a gacha item, when Tutoshop checks true and IntroFreeGacha does not,
    /// IntroFreeGacha is marked done here.
    /// </summary>
    public void Purchase(LFItemShopBase shopItem)
    {
        Debug.Log (shopItem.labelName.text);
        popupPurchase.Open ();
        popupPurchase.Set (LFMasterData.GetString ("Shop_Popup_ConfirmPurchase"), OnClickYesPurchase, null, shopItem);
        LFTutorialManager.Instance.DestoryGuideObj ();

        if (shopItem != null && shopItem.GetShopData () != null) {
            if (shopItem.GetShopData ().producttype.Equals ("gacha") &&
                    LFTutorialManager.Instance.CheckStep (LFTutorialManager.TutorialStep.Tutoshop) &&
                    !LFTutorialManager.Instance.CheckStep (LFTutorialManager.TutorialStep.IntroFreeGacha)) {
                LFTutorialManager.Instance.DoneStep (LFTutorialManager.TutorialStep.IntroFreeGacha);
            }
        }

    }

    /// <summary>
    /// Buys the item's productid, with one exception: for a gacha item while Tutoshop checks true
    /// and IntroFreeGacha2 does not, it buys the fixed product ibt_materiongacha_01 and marks
    /// IntroFreeGacha2 done. Later gacha buys then use their own id.
    /// </summary>
    void OnClickYesPurchase(object[] args)
    {
        LFItemShopBase shopItem = (LFItemShopBase)args [0];

        LFDBshopdata shopdata = shopItem.GetShopData ();

        Debug.Log (shopdata.productname);
        Debug.Log (shopdata.producttype);

        if (shopItem != null && shopItem.GetShopData () != null) {
            if (shopItem.GetShopData ().producttype.Equals ("gacha")) {
                if (LFTutorialManager.Instance.CheckStep (LFTutorialManager.TutorialStep.Tutoshop) &&
                        !LFTutorialManager.Instance.CheckStep (LFTutorialManager.TutorialStep.IntroFreeGacha2)) {

                    Purchase ("ibt_materiongacha_01");
                    LFTutorialManager.Instance.DestoryGuideObj ();
                    LFTutorialManager.Instance.DoneStep (LFTutorialManager.TutorialStep.IntroFreeGacha2);

                } else {
                    Purchase (shopdata.productid);
                }
            } else {
                Purchase (shopdata.productid);
            }
        } else {
            Purchase (shopdata.productid);
        }

    }

    /// <summary>
    /// Results come back in OnRecievePurchase; failures go to OnErrorPurchase, which only logs.
    /// </summary>
    public void Purchase (string productID)
    {
        Singleton<LFUserData>.Instance.Purchase(productID,OnRecievePurchase, OnErrorPurchase);
    }

    private void OpenGacha (LFSceneGacha.Type_Gacha type, PurchaseReward reward, string productID)
    {
        Debug.Log ("OpenGacha");
        sceneGacha.OpenGacha (type, reward, productID);
    }

    /// <summary>
    /// Deactivates the whole panel object; nothing in this class calls it directly.
    /// </summary>
    void on_complete_anim ()
    {
        Debug.Log ("on_complete_anim");
        gameObject.SetActive (false);
    }

    /// <summary>
    /// Reads only the first reward entry. The shop row is looked up by the product id in the
    /// response, so after the tutorial swap it is the ibt_materiongacha_01 row. Badge, materion and
    /// ticket rewards show a toast built from the item data for the row's producttype.
    /// </summary>
    private void OnRecievePurchase(ResPurchase res)
    {
        Debug.Log ("OnRecievePurchase");
        List<PurchaseReward> purchasedRewards = res.Data.Reward;
        PurchaseReward reward = purchasedRewards [0]; // 입수한 아이템
        PurchaseConsume consume = res.Data.Consume [0]; // 차감된 아이템
        LFDBshopdata shopdata = LFMasterData.Instance.shopData.Find(s => s.productid.Equals(res.Data.ProductId));
        if (reward.Type.Equals("badge") || reward.Type.Equals("materion") || reward.Type.Equals("ticket")) {
            LFDBitemdata itemdata = LFMasterData.Instance.GetItemData (shopdata.producttype);
            LFIconToast.Show (itemdata.ui_item_m, reward.Value);
        }
        if (shopdata.producttype.Equals ("gacha")) {
            PurchasedGacha (shopdata.selltype, reward, res.Data.ProductId);
        }

        if (shopdata.selltype.Equals ("time")) { // 무료 뽑기 구매 시 현황 초기화를 위해 times 정보를 갱신
            Singleton<LFUserData>.Instance.GetTimes ();
        }

        // Reloads only the store named by the reward's Location; the null callbacks mean nothing
        // here waits for the reload.
        if (reward.Location == "wallet") {
            Singleton<LFUserData>.Instance.GetWallet (null, null);
        }
        if (reward.Location == "giftbox") {
            Singleton<LFUserData>.Instance.GetGiftBox (null, null);
        }
        if (reward.Location == "inventory") {
            Singleton<LFUserData>.Instance.GetInventory (null,null);
        }
    }

    /// <summary>
    /// Maps the row's selltype to a gacha scene type: time to free, badge to normal, and materion
    /// or key_tutorial to premium. Any other value logs an error and opens nothing.
    /// </summary>
    public void PurchasedGacha (string type, PurchaseReward reward, string productID)
    {
        if (type.Equals ("time")) { // 무료 뽑기
            OpenGacha (LFSceneGacha.Type_Gacha.free, reward, productID);
        } else if (type.Equals ("badge")) { // 알로 뽑기
            OpenGacha (LFSceneGacha.Type_Gacha.normal, reward, productID);
        } else if (type.Equals ("materion") || type.Equals("key_tutorial")) { // 프리미엄 뽑기
            OpenGacha (LFSceneGacha.Type_Gacha.premium, reward, productID);
        } else {
            Debug.LogError ("LFPanelShop - Invalid gacha type");
        }
    }

    private void OnErrorPurchase(string code, string message)
    {
        Debug.Log ("OnErrorPurchase");
    }
}
