/*
 * Lets the player choose the display language with seven toggles, one per TypeLanguage value
 * handled here. Awake finds the buttons and toggles by child path, and OnEnable checks the toggle
 * that matches the current language. OK reads the toggles back in a fixed order, saves the choice
 * through systemInfo.SetLanguage and reloads StartScene. Cancel only plays the close animation;
 * on_complete_anim then deactivates the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using G;

public class LFPopupSelectLanguage : MonoBehaviour
{
    void Awake()
    {
        animOpenClose = GetComponent<Animator>();

        btnCancel = transform.Find("frame/btn_cancel").GetComponent<UIButton>();
        btnOk = transform.Find("frame/btn_ok").GetComponent<UIButton>();

        // Each toggle is the "toggle_off" child of its language row under the same grid.
        krToggle = transform.Find("frame/bg/Grid/korean/toggle_off").GetComponent<UIToggle>();
        enToggle = transform.Find("frame/bg/Grid/english/toggle_off").GetComponent<UIToggle>();
        twToggle = transform.Find("frame/bg/Grid/taiwanese/toggle_off").GetComponent<UIToggle>();
        thToggle = transform.Find("frame/bg/Grid/thai/toggle_off").GetComponent<UIToggle>();
        vnToggle = transform.Find("frame/bg/Grid/vietnam/toggle_off").GetComponent<UIToggle>();
        idToggle = transform.Find("frame/bg/Grid/indonesia/toggle_off").GetComponent<UIToggle>();
        myToggle = transform.Find("frame/bg/Grid/malaysia/toggle_off").GetComponent<UIToggle>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Handlers are added once in Start, so reopening the popup does not duplicate them.
        btnCancel.onClick.Add(new EventDelegate(OnClickClose));
        btnOk.onClick.Add(new EventDelegate(OnClickOK));        
    }

    private void OnEnable()
    {
        // Runs on every activation, so the checked toggle reflects the saved language each time
        // the popup reopens.
        SetToggle();
    }

    void SetToggle()
    {
        // A language without a case here leaves every toggle as it was.
        switch (LFDataManager.systemInfo.typeLanguage)
        {
            case LFSystemInfo.TypeLanguage.KR:
                krToggle.Set(true, true);
                break;
            case LFSystemInfo.TypeLanguage.EN:
                enToggle.Set(true, true);
                break;
            case LFSystemInfo.TypeLanguage.TW:
                twToggle.Set(true, true);
                break;
            case LFSystemInfo.TypeLanguage.TH:
                thToggle.Set(true, true);
                break;
            case LFSystemInfo.TypeLanguage.VN:
                vnToggle.Set(true, true);
                break;
            case LFSystemInfo.TypeLanguage.ID:
                idToggle.Set(true, true);
                break;
            case LFSystemInfo.TypeLanguage.MY:
                myToggle.Set(true, true);
                break;
        }
    }

    void OnClickClose()
    {
        Close();
    }

    void OnClickOK()
    {
        // Starts from the current language, so if no toggle is on, the same language is saved
        // again.
        LFSystemInfo.TypeLanguage selectType = LFDataManager.systemInfo.typeLanguage;

        // The first checked toggle in this order wins; if both the Korean and English toggles were
        // on, KR is chosen.
        if(krToggle.value)
        {
            selectType = LFSystemInfo.TypeLanguage.KR;
        }
        else if(enToggle.value)
        {
            selectType = LFSystemInfo.TypeLanguage.EN;
        }
        else if (twToggle.value)
        {
            selectType = LFSystemInfo.TypeLanguage.TW;
        }
        else if (thToggle.value)
        {
            selectType = LFSystemInfo.TypeLanguage.TH;
        }
        else if (vnToggle.value)
        {
            selectType = LFSystemInfo.TypeLanguage.VN;
        }
        else if (idToggle.value)
        {
            selectType = LFSystemInfo.TypeLanguage.ID;
        }
        else if (myToggle.value)
        {
            selectType = LFSystemInfo.TypeLanguage.MY;
        }

        LFDataManager.systemInfo.SetLanguage(selectType);
        // The new language is saved before StartScene is loaded by name.
        SceneManager.LoadScene("StartScene");

        // Unity's LoadScene completes in a later frame, so this object still exists when Close
        // runs.
        Close();
    }

    public void Open()
    {
        gameObject.SetActive(true);
        animOpenClose.SetBool("on", true);
    }

    void Close()
    {
        animOpenClose.SetBool("on", false);
    }

    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Assigned in Awake from fixed child paths and used by Start, SetToggle and OnClickOK.
    /// </summary>
    UIButton btnCancel = null;
    UIButton btnOk = null;

    UIToggle krToggle = null;
    UIToggle enToggle = null;
    UIToggle twToggle = null;
    UIToggle thToggle = null;
    UIToggle vnToggle = null;
    UIToggle idToggle = null;
    UIToggle myToggle = null;

    Animator animOpenClose = null;
}
