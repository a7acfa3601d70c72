/*
 * ShowAlert activates the panel and sets its description text. The OK button, wired in Start,
 * deactivates the panel again.
 */
using UnityEngine;

public class LFUIAlertPopupPanel : MonoBehaviour {
	public UILabel mDescription;
	public UIButton mOKBtn;
	// Use this for initialization
	void Start () {
		mOKBtn.onClick.Add( new EventDelegate( OnClickOKBtn ) );
	}

	public void ShowAlert( string description ) {
		gameObject.SetActive( true );
		mDescription.text = description;
	}

	void OnClickOKBtn() {
		gameObject.SetActive( false );
	}
}
