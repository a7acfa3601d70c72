/*
 * Connects the gacha result animation to its result panel. Awake hands this component to
 * gachaResult. InitGacha stores the reward and product id and refreshes the panel with them. The
 * other handlers react to animation steps and button clicks, and they reuse the stored productID
 * and reward, so InitGacha must run before them.
 */
using WELVIVIK;
using UnityEngine;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;

public class LFAnimTriggerGacha : MonoBehaviour 
{
    public LFSceneGacha gacha;
    PurchaseReward reward;
    string productID = string.Empty;
    public LFPanelShopGachaResult gachaResult;

    void Awake( )
    {
        gachaResult.Init(this);
    }

    public void InitGacha( PurchaseReward reward_, string productID_ )
    {
        reward = reward_;
        productID = productID_;
        gachaResult.RefreshResult( productID, reward );
    }

    void on_complete_anim()
    {
        Debug.Log("on_complete_anim");
    }

    void on_complete_anim_box_open()
    {
        Debug.Log("on_complete_anim_box_open");
        gachaResult.OnCompleteGachaAnimation();
    }

    void on_complete_anim_card_open()
    {
        LFSoundManager.Instance.Play(SoundName.GotchaResult);
    }

    void OnClickOpenGachaAgain()
    {
        Debug.Log("OnClickOpenGachaAgain");
        // Buys the same product again using the id kept by InitGacha; before InitGacha it is still
        // string.Empty.
        LFPanelShop.instance.Purchase(productID);
    }
    void OnClickGoToShop()
    {
        Debug.Log("OnClickGoToShop");
        gacha.CloseGacha();
    }
    void OnClickShowDetail()
    {
        Debug.Log("OnClickShowDetail");

        // Reads the code of the reward stored by InitGacha, so this needs InitGacha to have run
        // first.
        gacha.ShowPopupCostumeStat(reward.Code);
    }

}
