using WELVIVIK;
using UnityEngine;

public class LFPanelSetting : LFPanelBase
{
    [SerializeField]
    public LFPopupSelectLanguage popupLanguage;
    private LFPopupYesNo popupYesNo;

    private UIButton btnClose;
    public UIButton btnLanguage;
    public UIButton btnCostomCenter;
    public UIButton btnUnregist;

    public UILabel userID;
    public UILabel version;
    public UIButton btnCopyID;
    public UIButton btnFacebook;
    public UIButton btnGoogle;
    public UIInput inputCode;

    private Animator animOpenClose;

    public LFUIMotionToggle toggleBGM;
    public LFUIMotionToggle toggleSFX;
    public LFUIMotionToggle toggleNoti;


    void Awake()
    {
        btnClose = transform.Find("frame/btn_close").GetComponent<UIButton>();
        popupYesNo = transform.Find("popup_yes_no_unregist").GetComponent<LFPopupYesNo>();
        animOpenClose = GetComponent<Animator>();

        btnClose.onClick.Add(new EventDelegate(OnClickClose));
        btnLanguage.onClick.Add(new EventDelegate(OnClickOpenPopupLanguage));
        btnCostomCenter.onClick.Add(new EventDelegate(OnClickShowCustomCenter));
        btnUnregist.onClick.Add(new EventDelegate(OnClickUnregist));
        btnCopyID.onClick.Add(new EventDelegate(OnClickCopyID));
        btnFacebook.onClick.Add(new EventDelegate(OnClickFacebook));
        btnGoogle.onClick.Add(new EventDelegate(OnClickGoogle));
        
        SetAccountBtn();
    }

    #region NPanelBase

    public override void onOpen()
    {
        base.onOpen();

        animOpenClose.SetBool("on", true);
        Init();
    }

    public override void onClose()
    {
        base.onClose();

        animOpenClose.SetBool("on", false);
    }

    #endregion

    #region Toggle

    private void OnToggleBGMOn()
    {
        LFBGM.instance.BGMSet(true);
        LFGameManager.Instance.SetBGMStatus(true);
        Debug.Log("OnToggleBGMOn");
    }

    private void OnToggleBGMOff()
    {
        LFBGM.instance.BGMSet(false);
        LFGameManager.Instance.SetBGMStatus(false);
        Debug.Log("OnToggleBGMOff");
    }

    private void OnToggleSFXOn()
    {
        LFMainUIScene.instance.SFXOnOff(true);
        LFGameManager.Instance.SetSFXStatus(true);
        Debug.Log("OnToggleSFXOn");
    }

    private void OnToggleSFXOff()
    {   
        LFMainUIScene.instance.SFXOnOff(false);
        LFGameManager.Instance.SetSFXStatus(false);
        Debug.Log("OnToggleSFXOff");
    }

    private void OnToggleNotiOn()
    {
        LFMainUIScene.instance.NotiOnOff(true);
        LFGameManager.Instance.SetNotiStatus(true);
        Debug.Log("OnToggleNotiOn");
    }

    private void OnToggleNotiOff()
    {
        LFMainUIScene.instance.NotiOnOff(false);
        LFGameManager.Instance.SetNotiStatus(false);
        Debug.Log("OnToggleNotiOff");
    }

    #endregion

    void Init()
    {
        //account info
        userID.text = LFGameManager.Instance.welvivik;

        string appStatus = string.Empty;

#if NSP_REAL
		appStatus = string.Empty;
#elif NSP_STAGE
        appStatus = "[S]";
#elif NSP_TEST
		appStatus = "[T]";
#endif

        version.text = Application.version + appStatus;

        toggleBGM.InitToggle(LFGameManager.Instance.GetBGMStatus()
            , new EventDelegate(OnToggleBGMOn)
            , new EventDelegate(OnToggleBGMOff)
            );

        toggleSFX.InitToggle(LFGameManager.Instance.GetSFXStatus()
            , new EventDelegate(OnToggleSFXOn)
            , new EventDelegate(OnToggleSFXOff)
            );

        toggleNoti.InitToggle(LFGameManager.Instance.GetNotiStatus()
            , new EventDelegate(OnToggleNotiOn)
            , new EventDelegate(OnToggleNotiOff)
            );

    }

    void OnClickClose()
    {
        LFMainUIScene.ClosePanel(this);
    }

    void OnClickOpenPopupLanguage()
    {
        popupLanguage.Open();
    }

    void OnClickShowCustomCenter()
    {
        if (LFGameManager.Instance.toyManager == null)
        {
            return;
        }

        LFGameManager.Instance.toyManager.ShowPlate(0);
    }

    //회원탈퇴 신청
    void OnClickUnregist()
    {
        popupYesNo.Open();
        popupYesNo.Set(LFMasterData.GetString("Option_Popup_InputWithdraw_Description"), OnClickYesUnregist);


    }

    void OnClickCopyID()
    {
        NGUITools.clipboard = userID.text;
        GUIUtility.systemCopyBuffer = userID.text;

        LFSimpleToast.Show(LFMasterData.GetString("Alertpopup_idcopy"));
    }

    void OnClickFacebook()
    {
        if (LFGameManager.Instance.toyManager == null) {
            return;
        }

        else {
            NPLoginType type = LFGameManager.Instance.toyManager.account.GetLoginType();
            Debug.Log(type);

            switch (type) {
                case NPLoginType.NPLoginTypeGooglePlus: 
                {
                    LFGameManager.Instance.toyManager.Logout();
                    break;
                }	
                case NPLoginType.NPLoginTypeFaceBook:  
                {
                    LFGameManager.Instance.toyManager.Logout();
                    break;
                }	
                default :   	
                    break;
            }
        }
    }

    void OnClickGoogle()
    {

        if( LFGameManager.Instance.toyManager == null) 
        {
            return;
        }
        else 
        {
            NPLoginType type = LFGameManager.Instance.toyManager.account.GetLoginType();
            Debug.Log(type);

            switch (type) 
            {
                case NPLoginType.NPLoginTypeGooglePlus: 
                {
                    LFGameManager.Instance.toyManager.Logout();
                    break;
                }	
                case NPLoginType.NPLoginTypeFaceBook:  
                {
                    LFGameManager.Instance.toyManager.Logout();
                    break;
                }	
                default :   	
                    break;
            }
        }
    }

    // 회원탈퇴
    void OnClickYesUnregist(params object[] args)
    {
        if(LFGameManager.Instance.toyManager == null)
        {
            return;
        }
        LFGameManager.Instance.toyManager.Unregister();

    }

    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

    void SetAccountBtn()
    {
        if( LFGameManager.Instance.toyManager == null) {
            return;
        }
        else
        {
        
            NPLoginType type = LFGameManager.Instance.toyManager.account.GetLoginType();
            Debug.Log(type);

            switch (type) {
                case NPLoginType.NPLoginTypeGooglePlus: {
                    btnFacebook.gameObject.SetActive(false);
                    btnGoogle.gameObject.SetActive(true);
                    btnGoogle.GetComponentInChildren<UILabel>().text = LFMasterData.GetString("Option_Tab_Support_Google_Logoff");
                    btnGoogle.GetComponent<UISprite>().spriteName = "common_gray_btn";
                    btnGoogle.transform.localPosition = Vector3.zero;
                    break;
                }	
                case NPLoginType.NPLoginTypeFaceBook: { 
                    btnFacebook.gameObject.SetActive(true);
                    btnGoogle.gameObject.SetActive(false);
                    btnFacebook.GetComponentInChildren<UILabel>().text = LFMasterData.GetString("Option_Tab_Support_Facebook_Logoff");
                    btnFacebook.GetComponent<UISprite>().spriteName = "common_gray_btn";
                    btnFacebook.transform.localPosition = Vector3.zero;
                    break;
                }	
                case NPLoginType.NPLoginTypeDefault: {
                    btnFacebook.gameObject.SetActive(false);
                    btnGoogle.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

}
