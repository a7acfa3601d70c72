/*
 * Shows the player's gift box as a grid of gift rows and lets them claim everything at once. Awake
 * publishes the panel through the static instance and wires both buttons. After login, Start
 * subscribes to the user data's gift-change and claim-failure events. Each rebuild reads
 * LFUserData.GiftsV2. CheckGetRewardAvailable then scans the rows built in the grid, not the raw
 * gift list. A successful claim-all refetches the gift box, wallet, costumes and inventory.
 */
using System.Collections.Generic;
using UnityEngine;
using Coroutines;
using G;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

public class LFPanelGift : LFPanelBase {

    /// <summary>
    /// Set to the most recently awakened panel; nothing here resets it when the panel is destroyed.
    /// </summary>
    public static LFPanelGift instance = null;

    public UIButton btnClose;
    public UIGrid grid;
    public Animator animOpenClose;
    public UIButton rewardAllBtn;

    public GameObject giftItem;
    public GameObject emptyPanel;

    public void Awake ()
    {
        instance = this;
        btnClose.onClick.Add (new EventDelegate (OnClickClose));
        rewardAllBtn.onClick.Add (new EventDelegate (OnClickRewardAll));
    }

    // Use this for initialization
    void Start ()
    {
        // The events are subscribed only when the user is already logged in at Start, so a panel
        // started before login never receives gift updates.
        if (Singleton<LFUserData>.Instance.DidLogin)
        {
            Singleton<LFUserData>.Instance.onChangeGift.Add (new LFUserData.OnEvent (SetupGiftItems));
            Singleton<LFUserData>.Instance.onReceiveGiftFail.Add (new LFUserData.OnEvent (onReceiveFail));
        }
    }

    void OnDestroy ()
    {
        Singleton<LFUserData>.Instance.onChangeGift.Remove (new LFUserData.OnEvent (SetupGiftItems));
        Singleton<LFUserData>.Instance.onReceiveGiftFail.Remove (new LFUserData.OnEvent (onReceiveFail));
    }

    public void onReceiveFail()
    {
        string message = LFMasterData.GetString ("AlertPopup_Mission_impossible_get");
        SingletonMonoBehaviour<LFPopupManager>.Instance.Popup (message, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup, null, null);
        // The gift box is refetched after a failed claim so the list can be brought back in line
        // with the server.
        Singleton<LFUserData>.Instance.GetGiftBox ();
    }

    public void SetupGiftItems ()
    {
        // Old rows are destroyed first, so repeated calls rebuild the grid rather than append to
        // it.
        NGUITools.DestroyChildren (grid.transform);
        List<Gift> giftData = Singleton<LFUserData>.Instance.GiftsV2;
        emptyPanel.SetActive (false);
        // The empty panel depends only on the raw list. If every gift is skipped as expired below,
        // the grid ends up empty while the empty panel stays hidden.
        if (giftData == null || giftData.Count == 0) {
            emptyPanel.SetActive (true);
            // An empty list falls through to the loop, which then runs zero times. Only a null
            // list has to return early.
            if (giftData == null) {
                return;
            }
        }
        for (int i = 0; i < giftData.Count; i++) {
            Gift item = giftData [i];
            if (LFGUtil.isExpired (item.ExpiredAt)) {
                continue;
            }
            GameObject go = GameObject.Instantiate (giftItem, grid.transform);
            // A clone copies the template's active state, so it is switched on explicitly.
            go.SetActive (true);
            LFItemGift itemControl = go.GetComponent<LFItemGift> ();
            itemControl.Init (giftData [i], this);
        }
        // The grid is repositioned once, after all rows exist, instead of once per row.
        grid.Reposition ();
    }

    #region override
    public override void onOpen ()
    {
        base.onOpen ();
        animOpenClose.SetBool ("on", true);
        SetupGiftItems ();
    }

    public override void onClose ()
    {
        base.onClose ();
        animOpenClose.SetBool ("on", false);
    }
    #endregion

    #region button call

    void OnClickClose ()
    {
        LFMainUIScene.ClosePanel (this);
    }

    void OnClickRewardAll ()
    {
        // The check reads the rows currently in the grid, so it reflects the last SetupGiftItems
        // call.
        if (!CheckGetRewardAvailable ()) {
            string message = LFMasterData.GetString ("Present_popup_ReceiveAll_disable");
            SingletonMonoBehaviour<LFPopupManager>.Instance.Popup (message, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup, null, null);
            return;
        }
        Singleton<LFUserData>.Instance.GetAllRewardOfGiftBox (GetAllRewardOfGiftBoxComplete);
    }

    public void GetAllRewardOfGiftBoxComplete (DefaultResponse res)
    {
        Debug.Log ("reward all complete");
        string message = LFMasterData.GetString ("Present_popup_ReceiveAll_able");
        SingletonMonoBehaviour<LFPopupManager>.Instance.Popup (message, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup, null, null);
        LFSoundManager.Instance.Play (SoundName.Message_Get);
        // Each refetch is fired without waiting on the others, so their results can arrive in any
        // order.
        Singleton<LFUserData>.Instance.GetGiftBox ();
        Singleton<LFUserData>.Instance.GetWallet ();
        Singleton<LFUserData>.Instance.GetCostumes ();
        Singleton<LFUserData>.Instance.GetInventory ();
    }

    #endregion
    void on_complete_anim ()
    {
        // Hides the whole object. onClose only clears the animator flag, so the panel stays active
        // until this runs.
        this.gameObject.SetActive (false);
    }

    /// <summary>
    /// Looks at the gift rows in grid order: the first claimable type found makes the result true,
    /// and non-claimable rows are passed over.
    /// </summary>
    bool CheckGetRewardAvailable ()
    {
        foreach (Transform child in grid.transform) {
            LFItemGift item = child.GetComponent<LFItemGift> ();
            if (item == null)
                continue;

            switch (item.giftDBData.itemtype) {
            case "badge":
            case "materion":
            case "ticket":
            case "gachakey":
            case "potion":
            case "boost":
                return true;
            case "igitem":
                // These types are skipped so a claimable gift further down is still found.
                break;
            case "gacha":
                break;
            }
        }
        return false;
    }
}
