/*
 * One-shot OK popup tied to a tutorial step: Set records the step, text and callback, and pressing
 * OK closes the popup, marks the step done, then runs the callback. Set needs Awake to have run
 * first, since that is where the label is found.
 */
using UnityEngine;

public class LFPresentPopup : MonoBehaviour {
	
	private UILabel labelDescription;
	private UIButton btnOK;
	private Animator animPopup;
    private LFTutorialManager.TutorialStep curTutorialStep;

    private Popup.OnClickOk m_OnClickBtnYes;

	public void Set(LFTutorialManager.TutorialStep step, string desc = null, Popup.OnClickOk onclickok = null)
	{
        curTutorialStep = step;
        labelDescription.text = desc;
		m_OnClickBtnYes = onclickok;
	}

    private void Awake()
	{
		btnOK = transform.Find("frame/btn_ok").GetComponent<UIButton>();
		btnOK.onClick.Add( new EventDelegate( OnClickOK ) );


		labelDescription = transform.Find("frame/text").GetComponent<UILabel>();
		animPopup = GetComponent<Animator>();
	}

	private void OnClickOK()
	{
        Close();

        if ( m_OnClickBtnYes != null )
		{
			Debug.Log("Excute OnClickOKBtn");
			m_OnClickBtnYes();
			m_OnClickBtnYes = null;
		}
	}
	
	public void Open()
	{
		gameObject.SetActive(true);
		animPopup.SetBool("on", true);
	}

	private void Close()
	{
	    LFTutorialManager.Instance.DoneStep(curTutorialStep);
        
        gameObject.SetActive(false);
		animPopup.SetBool("on", false);

        // Deactivated now and destroyed a second later, so each popup instance serves one step.
        Destroy(gameObject, 1f);
	}
}
