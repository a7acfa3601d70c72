/*
 * Shows a confirmation popup before a Survival or team battle. ShowPopup stores the mode and fills
 * the title, description and button labels from master data string keys. Play asks LFMainUIScene
 * to show the matching panel for that mode. The base panel's onOpen and onClose drive the
 * animator's "on" flag, and the close button returns to LFPanelBattle.
 */
using UnityEngine;
using G;
using IO.Swagger.V2.Models;

public class LFPopupStartBattle : LFPanelBase
{
    UIButton btnClose = null;
    UIButton btnPlay = null;

    UILabel labelTitle = null;
    UILabel labelDescription = null;
    UILabel labelBtnPlay = null;

    Animator animOpenClose = null;

    /// <summary>
    /// Set by UpdatePopup and read by OnClickBtnPlay, so ShowPopup must run before Play is pressed.
    /// </summary>
    LFGameManager.GameMode gameMode;

    private void Awake()
    {
        animOpenClose = GetComponent<Animator>();

        btnClose = transform.Find("frame/btn_close").GetComponent<UIButton>();
        btnClose.onClick.Add(new EventDelegate(OnClickBtnClose));

        btnPlay = transform.Find("frame/btn_play").GetComponent<UIButton>();
        btnPlay.onClick.Add(new EventDelegate(OnClickBtnPlay));

        labelTitle = transform.Find("frame/title/name").GetComponent<UILabel>();
        labelDescription = transform.Find("frame/description").GetComponent<UILabel>();
        labelBtnPlay = transform.Find("frame/btn_play/name").GetComponent<UILabel>();
    }

    public override void onOpen()
    {
        // The tutorial guide object is destroyed before the open animation starts.
        LFTutorialManager.Instance.DestoryGuideObj();

        base.onOpen();
        animOpenClose.SetBool("on", true);
    }

    public override void onClose()
    {
        base.onClose();
        animOpenClose.SetBool("on", false);
    }

    public void ShowPopup(LFGameManager.GameMode mode)
    {
        UpdatePopup(mode);
    }

    void UpdatePopup(LFGameManager.GameMode mode)
    {
        gameMode = mode;

        // Any mode other than Survival gets the team battle texts.
        if (mode == LFGameManager.GameMode.Survival)
        {
            labelTitle.text = LFMasterData.GetString("Battle_Popup_Survival_Text_Title");
            labelDescription.text = LFMasterData.GetString("Battle_Popup_Survival_Text_Description");
        }
        else
        {
            labelTitle.text = LFMasterData.GetString("Battle_Popup_TeamBattle_Text_Title");
            labelDescription.text = LFMasterData.GetString("Battle_Popup_TeamBattle_Text_Description");
        }

        labelBtnPlay.text = LFMasterData.GetString("Battle_Popup_Common_Button_Play");
    }

    void OnClickBtnClose()
    {
        // Closing goes back to the battle panel.
        LFMainUIScene.ClosePanel(this);
        LFMainUIScene.OpenPanel<LFPanelBattle>(true);
    }

    void OnClickClose()
    {
        onClose();
    }

    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

    void OnClickBtnPlay()
    {
        // Uses a fixed episode "ep1" at normal difficulty; the popup hides only when
        // ShowMatchingPanel returns true, so a false result leaves it open.
        if (LFMainUIScene.instance.ShowMatchingPanel(gameMode, "ep1", EPISODEDIFFICULTY.normal))
        {
            gameObject.SetActive(false);
        }
    }
}
