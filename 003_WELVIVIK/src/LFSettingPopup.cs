/*
 * Runs a settings popup whose OK and close buttons both end in closePopup, which notifies the
 * popup manager and then hides the popup. The orientation toggle handler writes the isPortrait
 * flag.
 */
using UnityEngine;
using G;
using System;
using IO.Swagger.V2.APIs;

public class LFSettingPopup : MonoBehaviour {

	public LFMainUIScene mainUIScene;

	private UIButton mOKBtn;

	void Awake () 
	{
		// The path segment "Laguage_Popup" must match the hierarchy name exactly, or Find returns
		// null.
		mOKBtn = this.gameObject.transform.Find("Laguage_Popup").Find("Anim").Find("BodyFrame").Find("Btn").Find("image").GetComponent<UIButton>();
		
		UIButton closeButton = this.gameObject.transform.Find("Laguage_Popup").Find("Anim").Find("Head").Find("Btn_Close").Find("Icon").GetComponent<UIButton>();
		closeButton.onClick.Add(new EventDelegate(this.OnClickCloseBtn));
	}

	// Use this for initialization
	void Start () 
	{
		// The OK listener is added in Start, while the close listener is added in Awake.
		mOKBtn.onClick.Add(new EventDelegate(this.OnClickOKBtn));
	}

	public void Set()
	{
		this.gameObject.SetActive(true);
	}

	public void ShowAlert(string description)
	{
		this.gameObject.SetActive(true);
	}

	private void OnClickOKBtn()
	{
		UnityEngine.Debug.Log("OnClickOKBtn Pressed");
		closePopup();
	}

	public void OnClickCloseBtn()
	{
		UnityEngine.Debug.Log("OnClickCloseBtn Pressed");
		closePopup();
	}
	
	public void closePopup() {
		// Notifies the manager before deactivating.
		SingletonMonoBehaviour<LFPopupManager>.Instance.OnPopupClosed();
		this.gameObject.SetActive(false);
	}

	public void OnCompleteAnimationFadeOut()
	{
		UnityEngine.Debug.Log("OnCompleteAnimationFadeOut");
		// Hides the popup without notifying the manager, unlike closePopup.
		this.gameObject.SetActive(false);
	}

	public void onValueChangedPortrait()
	{
		// Acts only on the toggle turning on: a toggle named "Mode" sets portrait, and any other
		// name clears it.
		if (UIToggle.current.value) {
			string name = UIToggle.current.transform.name;
			if( name.Equals("Mode") ){
				LFDataManager.systemInfo.isPortrait = true;
			} else {
				LFDataManager.systemInfo.isPortrait = false;
			}
		}
	}
	
	public void onValueChangedControlType()
	{
	}
}
