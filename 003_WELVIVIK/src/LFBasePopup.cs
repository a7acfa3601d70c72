/*
 * Shows a message popup with either an OK button or a Yes/No pair. Pressing OK or Yes runs an
 * optional callback, and any close clears the animator's Pop flag and notifies the popup manager.
 * The object is destroyed only in OnCompleteAnimationFadeOut, not in closePopup.
 */
using UnityEngine;
using System;

public class LFBasePopup : MonoBehaviour {
	
	public UILabel mDescription;
	public UIButton mOKBtn;
	public UIButton mYesBtn;
	public UIButton mNoBtn;
	
	/// <summary>
	/// Set replaces this callback on each call, and OnClickOKBtn clears it after one run, so it
	/// fires at most once per Set.
	/// </summary>
	private Popup.OnClickOk m_OnClickOKBtn = null;
	// Use this for initialization
	void Start () {
		// OK and Yes share one handler, so both run the same callback; the No button is not wired
		// here.
		mOKBtn.onClick.Add( new EventDelegate(OnClickOKBtn)); 
		mYesBtn.onClick.Add( new EventDelegate(OnClickOKBtn)); 
	}

	public void Set( String description = null, Popup.Type_Popup type = Popup.Type_Popup.Warning, Popup.Type_Select typeBtn = Popup.Type_Select.OK_Popup, Popup.OnClickOk onClickOKBtn = null) {

		gameObject.SetActive(true);

		this.mDescription.text = description;
		this.m_OnClickOKBtn = onClickOKBtn;

		if ( typeBtn == Popup.Type_Select.OK_Popup) {
			mOKBtn.gameObject.SetActive(true);
			mYesBtn.gameObject.SetActive(false);
			mNoBtn.gameObject.SetActive(false);
		} else if (typeBtn == Popup.Type_Select.Yes_No) {
			mOKBtn.gameObject.SetActive(false);
			mYesBtn.gameObject.SetActive(true);
			mNoBtn.gameObject.SetActive(true);
		} else {
			Debug.LogWarning("Invalid type of botton");
		}
	}
	// 경고메시지 띄우기전용
	public void ShowAlert( string description ) {
		gameObject.SetActive( true );
		mDescription.text = description;
	}
	void OnClickOKBtn () {
		Debug.Log("OnClickOKBtn Pressed");
		if(m_OnClickOKBtn != null)
		{
			Debug.Log("Excute OnClickOKBtn");
			m_OnClickOKBtn();
			m_OnClickOKBtn=null;
		}
		Animator animator = GetComponent<Animator>();
		closePopup();
	}

	public void OnClickNoBtn () {
		Debug.Log("OnClickNoBtn Pressed");
		closePopup();
	}

	public void closePopup() {
		Animator animator = GetComponent<Animator>();
		// Only lowers the Pop flag; the object stays alive until OnCompleteAnimationFadeOut
		// destroys it.
		animator.SetBool("Pop", false);

		SingletonMonoBehaviour<LFPopupManager>.Instance.OnPopupClosed();
	}

	public void OnCompleteAnimationFadeOut() {
		Debug.Log("OnCompleteAnimationFadeOut");
		Destroy(gameObject);
	}
}
