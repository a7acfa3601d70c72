using UnityEngine;

/// <summary>
/// OK-only popup whose callback runs once and is then dropped.
/// </summary>
public class LFPopupOK : MonoBehaviour {
	
	private UILabel labelDescription;
	private UIButton btnOK;
	private Animator animPopup;

	public void Set(string desc = null, Popup.OnClickOk onclickok = null)
	{
		labelDescription.text = desc;
		m_OnClickBtnYes = onclickok;
	}

	private void Awake()
	{
		btnOK = transform.Find("frame/btn_ok").GetComponent<UIButton>();
		btnOK.onClick.Add(new EventDelegate(OnClickOK));
		labelDescription = transform.Find("frame/text").GetComponent<UILabel>();
		animPopup = GetComponent<Animator>();
	}

	private Popup.OnClickOk m_OnClickBtnYes;

	/// <summary>
	/// The popup is deactivated before the callback, so a callback that calls Open shows it again,
	/// and it stays shown.
	/// </summary>
	private void OnClickOK()
	{
		Close();
		
		Popup.OnClickOk onClickOk = m_OnClickBtnYes;
		m_OnClickBtnYes = null;

		if( onClickOk != null )
		{
			Debug.Log("Excute OnClickOKBtn");
			onClickOk();
		}
	}

	public void Open()
	{
		gameObject.SetActive(true);
		animPopup.SetBool("on", true);
	}

	private void Close()
	{
		gameObject.SetActive(false);
		animPopup.SetBool("on", false);
	}
}
