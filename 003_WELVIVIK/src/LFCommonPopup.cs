/*
 * In-game message box whose single static Instance is found by name under a parent. MessageBox
 * forwards to that instance if it exists, and StartPopup sets the text, stores the type and
 * callback, shows the popup and lays out the buttons. Each OK, Cancel or Close click goes through
 * ClosePopup, which runs the callback with the result, hides the popup and clears the callback.
 */
using UnityEngine;

public class LFCommonPopup : MonoBehaviour
{
    public enum TYPE
    {
        NONE,
        OK,
        OKCANCEL,
		CONFIRM
    }

    public enum RESULT
    {
        NONE,
        OK,
        CANCEL,
        CLOSE
    }

    /// <summary>
    /// Receives OK, CANCEL or CLOSE from the button handlers; ClosePopup never calls it with NONE.
    /// </summary>
    public delegate void OnPopupCallback(LFCommonPopup.RESULT result);
    protected LFCommonPopup.OnPopupCallback popupCallback;
    protected LFCommonPopup.TYPE popupType;
    
    public UILabel textLabel;
    public GameObject okBtn;
    public GameObject cancelBtn;

    private static LFCommonPopup instance = null;

    public static LFCommonPopup Instance
    {
        get { return instance; }
    }

    public static void InitPopup(GameObject parent)
    {
        LFCommonPopup component = null;
        if (parent == null)
        {
            return;
        }

        Transform findTrans = Util.FindDeepChild(parent.transform, "popup_ingamecommon");

        if (findTrans != null)
        {
            component = findTrans.gameObject.GetComponent<LFCommonPopup>();
        }

        if (component)
        {
            component.Init();
        }
    }
    
    /// <summary>
    /// Hides the popup right after registering, so it stays hidden until StartPopup.
    /// </summary>
    public void Init()
    {
        LFCommonPopup.instance = this;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing when InitPopup has not found a popup, so the message is dropped and the
    /// callback never runs.
    /// </summary>
    public static void MessageBox(string msg, LFCommonPopup.TYPE type = LFCommonPopup.TYPE.OKCANCEL, LFCommonPopup.OnPopupCallback callback = null)
    {
        if (LFCommonPopup.instance != null)
        {
            LFCommonPopup.instance.StartPopup(msg, type, callback);
        }
    }

    public void StartPopup(string msg, LFCommonPopup.TYPE type = LFCommonPopup.TYPE.OKCANCEL, LFCommonPopup.OnPopupCallback callback = null)
    {
        textLabel.text = msg;
        this.popupType = type;
        this.popupCallback = callback;
        this.gameObject.SetActive(true);
        // OKCANCEL puts OK on the right and Cancel on the left at x=±180. OK and CONFIRM hide
        // Cancel and center OK. NONE shows the popup without changing either button.
        if (type == LFCommonPopup.TYPE.OKCANCEL)
        {
            okBtn.SetActive(true);
            cancelBtn.SetActive(true);
            okBtn.transform.localPosition = new Vector3(180f, -96f, 0f);
            cancelBtn.transform.localPosition = new Vector3(-180f, -96f, 0f);
        }
        else if (type == LFCommonPopup.TYPE.OK)
        {
            okBtn.SetActive(true);
            cancelBtn.SetActive(false);
            okBtn.transform.localPosition = new Vector3(0f, -96f, 0f);
        }
        else if (type == LFCommonPopup.TYPE.CONFIRM)
        {
            okBtn.SetActive(true);
            cancelBtn.SetActive(false);
            okBtn.transform.localPosition = new Vector3(0f, -96f, 0f);    
        }
    }

    protected void ClosePopup(LFCommonPopup.RESULT result = LFCommonPopup.RESULT.NONE)
    {
        // A NONE result closes without calling back; the callback is cleared after hiding so a
        // later popup cannot reuse it.
        if (result != LFCommonPopup.RESULT.NONE && this.popupCallback != null)
        {
            this.popupCallback(result);
        }
        this.gameObject.SetActive(false);
        this.popupCallback = null;
    }

    public void OnClickOk()
    {
        this.ClosePopup(LFCommonPopup.RESULT.OK);
    }

    public void OnClickCancel()
    {
        this.ClosePopup(LFCommonPopup.RESULT.CANCEL);
    }

    public void OnClickClose()
    {
        this.ClosePopup(LFCommonPopup.RESULT.CLOSE);
    }
}
