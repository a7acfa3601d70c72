 /*
  * Two-button confirmation popup built on LFPanelBase. Awake finds the label and buttons by child
  * path and wires them, and Set stores the description, the Yes and No callbacks and the arguments
  * passed to them. Either button runs its callback with those arguments, clears it, then closes.
  * Closing goes through LFMainUIScene when the scene reports an open LFPopupYesNo panel, and
  * otherwise through onClose. Opening and closing drive the animator's "on" flag, and
  * on_complete_anim is what deactivates the object.
  */
 using UnityEngine;

public class LFPopupYesNo : LFPanelBase
{
    private UILabel labelDescription;
    private UIButton btnYes;
    private UIButton btnNo;

    private Popup.OnClickOk m_OnClickBtnYes;
    private Popup.OnClickNo m_OnClickBtnNo;
    private object[] m_args;

    private Animator animOpenClose;

    void Awake()
    {
        animOpenClose = GetComponent<Animator>();
        labelDescription = transform.Find("frame/text").GetComponent<UILabel>();
        btnYes = transform.Find("frame/btn_yes").GetComponent<UIButton>();
        btnYes.onClick.Add(new EventDelegate(OnClickYes));

        btnNo = transform.Find("frame/btn_no").GetComponent<UIButton>();
        btnNo.onClick.Add(new EventDelegate(OnClickNo));
    }

    public void Set(string desc = null, Popup.OnClickOk onClickYesBtn = null, Popup.OnClickNo onClickNoBtn = null, params object[] args)
    {
        m_OnClickBtnYes = onClickYesBtn;
        m_OnClickBtnNo = onClickNoBtn;
        m_args = args;
        labelDescription.text = desc;
    }

    /// <summary>
    /// Only activates the object and sets the text. Callbacks from an earlier Set stay in place and
    /// the animator is not touched.
    /// </summary>
    public void ShowAlert(string description)
    {
        gameObject.SetActive(true);
        labelDescription.text = description;
    }

    private void OnClickYes()
    {
        if (m_OnClickBtnYes != null)
        {
            Debug.Log("Excute OnClickOKBtn");
            // The callback runs before it is cleared and before Close, so it still sees the popup
            // open. A second click afterwards runs nothing.
            m_OnClickBtnYes(m_args);
            m_OnClickBtnYes = null;
        }

        Close();
    }
    public void OnClickNo()
    {
        Debug.Log("OnClickNoBtn Pressed");
        if (m_OnClickBtnNo != null)
        {
            Debug.Log("Excute OnClickNoBtn");
            m_OnClickBtnNo(m_args);
            m_OnClickBtnNo = null;
        }

        Close();
    }

    public override void onOpen()
    {
        base.onOpen();
        animOpenClose.SetBool("on", true);
    }

    public override void onClose()
    {
        base.onClose();
        animOpenClose.SetBool("on", false);
    }
    public void Open()
    {
        gameObject.SetActive(true);
        animOpenClose.SetBool("on", true);
    }

    public void Close()
    {
        if (LFMainUIScene.FindOpenPanel<LFPopupYesNo>() != null)
        {
            LFMainUIScene.ClosePanel(this);
        }
        else
        {
            onClose();
        }
    }

    private void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        Debug.Log(name + " open!!!!!!!!");
    }

    private void OnDisable()
    {
        Debug.Log(name + " close!!!!!!!!");
    }
}
