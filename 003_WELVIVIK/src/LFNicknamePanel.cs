/*
 * Nickname entry panel: the OK button checks the length and registers the user, blocking input
 * until the server answers. On success it unblocks, notifies the game manager, sends tracking
 * events and hides; on failure it shows the error, logs out and reopens the nickname popup.
 */
using UnityEngine;

public class LFNicknamePanel : MonoBehaviour {

	public LFMainUIScene			mainUi;
	public UIInput nicknameInput;
	public UILabel errorDescriptionLabel;
	public UIButton okBtn;
	public UIToggle toggle;

	void Start () 
	{
		okBtn.onClick.Add( new EventDelegate( SetNickname ) );
	}

	void OnEnable()
	{
		// The toggle is visible only in test mode.
		toggle.gameObject.SetActive( LFDataManager.systemInfo.TestMode );
	}

	public void SetNickname()
	{
		// Accepts 3 to 10 characters; a name outside either bound shows the same toast.
		if( nicknameInput.value.Length < 3 )
		{
			LFSimpleToast.Show(LFMasterData.GetString("Alertpopup_makenickname"));
			return;
		}
		if( nicknameInput.value.Length > 10 )
		{
			LFSimpleToast.Show(LFMasterData.GetString("Alertpopup_makenickname"));
			return;
		}


		// While the toggle is on, no registration is sent.
		if( toggle.value == false )
		{
			LFUserData.Instance.RegisterUserV2( nicknameInput.value, OnCompleteRegist, OnErrorRegistGuest );
			LFPanelBlock.setActive( true );
		}
	}



	private void OnErrorRegistGuest(string code, string message)
	{
		errorDescriptionLabel.text = "[b]" + message;
		nicknameInput.value = string.Empty;
		
		SingletonMonoBehaviour<LFPopupManager>.Instance.Popup( LFMasterData.GetString( string.Format( "servererror_{0}", code ) ), Popup.Type_Popup.Warning );	
		Singleton<LFUserData>.Instance.Logout();
		SingletonMonoBehaviour<LFPopupManager>.Instance.Popup( Popup.Type_Popup.Typed_Input_Nickname );
	}

	private void OnCompleteRegist()
	{
		LFPanelBlock.setActive(false);

		LFGameManager.Instance.OnCompleteGetMyInfo();

		if (com.cyletix.mpub.NXAds.instance != null)
		{
			com.cyletix.mpub.NXAds.instance.trackingEvent("04_Create_Nickname");
		}
		LFGameManager.Instance.SendFunnel("Early_08_CreateNick");
		gameObject.SetActive( false );
	}
}
