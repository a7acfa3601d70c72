/*
 * Shows one server gift row in the gift panel and lets the player claim it. Init stores the gift
 * and the panel, looks up the item's master data, fills the labels and then wires the receive
 * button. setupRemainTime runs a countdown coroutine to ExpiredAt that rewrites the remaining-time
 * label and, at the end, rebuilds the open gift panel's list. Claiming checks expiry locally, then
 * asks user data for the reward and reloads the gift box, wallet, costumes and inventory on reply.
 */
using System;
using Coroutines;
using UnityEngine;

public class LFItemGift : MonoBehaviour
{
    public UIButton btnRecieve;
    public UISprite icon;
    public UILabel count;
    public UILabel desc;
    public UILabel remainTime;
    public UILabel title;

    IO.Swagger.V2.Models.Gift giftServerData;
    public LFDBitemdata         giftDBData;
    LFPanelGift                 panelGift;
    Coroutine                   timeCoroutine;
  
    public void Init(IO.Swagger.V2.Models.Gift serverData, LFPanelGift _panelGift)
    {
        panelGift        = _panelGift;
        giftServerData   = serverData;
        giftDBData       = LFMasterData.Instance.GetItemData(giftServerData.ItemCode);

        // Without master data the row is left unfilled and the button gets no click handler.
        if (giftDBData == null)
        {
            Debug.LogError("can't find gift item code. item code : " + giftServerData.ItemCode);
            return;
        }

        setupUI();

        btnRecieve.onClick.Add(new EventDelegate(ReceiveGift));
    }

    void setupUI()
    {
        icon.spriteName                 = giftDBData.ui_item_m;
        string ItemName                 = LFMasterData.GetString(giftDBData.item_nm);
        count.gameObject.SetActive(false);
        desc.text                       = string.Format("{0} x {1}", ItemName, giftServerData.RewardAmount);


        // Title is tried as a string key first; when the lookup gives null or empty, the raw
        // server text is shown.
        var itemTitle = LFMasterData.FindString(giftServerData.Title);
        if (String.IsNullOrEmpty(itemTitle))
        {
            title.text = giftServerData.Title;
        }
        else
        {
            title.text = itemTitle;
        }

        setupRemainTime();
    }
  

    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            setupRemainTime();
        }
    }

    void OnEnable()
    {
        setupRemainTime();
    }

    void setupRemainTime()
    {
        if (giftServerData == null) return;

        // Any earlier countdown is stopped first so two coroutines never write the label; while
        // inactive none is restarted until OnEnable.
        if (timeCoroutine != null) StopCoroutine(timeCoroutine);
        if (gameObject.activeInHierarchy == false) return;
        
        timeCoroutine = StartCoroutine(Timing.timeNotify(giftServerData.ExpiredAt,
                                                         onRefreshTiming,
                                                         onTimeEnd));
    }


    public void onRefreshTiming(TimeSpan remainTimeSpan)
    {
        remainTime.text = G.LFGUtil.getRemainTimeString(remainTimeSpan);
    }

    public void onTimeEnd()
    {
        // Cleared so the next setupRemainTime does not stop a finished coroutine.
        timeCoroutine = null;

        LFPanelGift panelGift = LFMainUIScene.FindOpenPanel<LFPanelGift>();
        panelGift.SetupGiftItems();
    }

    void ReceiveGift()
    {
        DateTime expriedAt = DateTime.Parse(giftServerData.ExpiredAt);
        // An already expired gift reports failure to the panel without any server request.
        if (expriedAt < DateTime.Now)
        {
            panelGift.onReceiveFail();
            return;
        }

        LFUserData.Instance.GetRewardOfGiftbox(giftServerData.Id, OnReceiveGiftComplete);
    }

    void OnReceiveGiftComplete(IO.Swagger.V2.Models.ResGiftReward res)
    {
        Debug.Log("received complete.");
        Debug.Log( res.ToJson());

        LFIconToast.Show(giftDBData.ui_item_m, res.Data.Value);
        LFSoundManager.Instance.Play(SoundName.Gift_Get);

        LFUserData.Instance.GetGiftBox();
        LFUserData.Instance.GetWallet();
        LFUserData.Instance.GetCostumes();
        LFUserData.Instance.GetInventory();
    }
}
