/*
 * Runs the user info popup as a singleton MonoBehaviour. Awake resolves the profile labels and
 * buttons, creates one character card per race in the table, and wires the close and OK buttons of
 * the popup and its icon-change sub-popup. SetCards fills cards from a character list by child
 * position and hides the rest. Toggle callbacks record the chosen icon index, and a successful
 * icon change broadcasts ResetData to the UI.
 */
using System.Collections.Generic;

using UnityEngine;
using IO.Swagger.Model;
using System.Linq;
using G;

public class LFUserInfoPopup : SingletonMonoBehaviour<LFUserInfoPopup>
{
	private int iSelected = 0;
	/// <summary>
	/// Static, so the check in Init covers the whole app and MakeInstance runs at most once.
	/// </summary>
	static bool initialized = false;
	//=======================================================================================
	UILabel	m_NickName;
	UILabel	m_UserPoint;
	UILabel	m_VictoryScore;
	UILabel	m_SurvialScore;
	UISprite	m_UserIcon;//유저의 대표 캐릭터 사진
	UITable	m_Table;//캐릭터 리스트를 담을 테이블

	UIButton	m_IconChangeBtn;//유저에 대표캐릭터 intro사진을 바꾸는 버튼

	UIButton	m_CloseBtn;

	List<string>	iconFileNameList	= new List<string>();

	GameObject	m_PopupIconChange;

	void Awake () {
		Transform trans = transform.Find( "Anim" ).Find( "BodyFrame" );
		Transform	tranUserInfo	= trans.Find( "My_info" );
		m_NickName	= tranUserInfo.Find( "Nickname" ).GetComponent<UILabel>();
		m_NickName.text = "test";
		Transform	tranProfile	= tranUserInfo.Find( "Profile" );
		m_UserIcon		= tranProfile.Find( "Sticker" ).Find( "icon" ).GetComponent<UISprite>();
		
		m_UserPoint		= tranProfile.Find( "Point" ).Find( "Label" ).GetComponent<UILabel>();
		m_IconChangeBtn = tranProfile.Find( "icon_change_btn" ).GetComponent<UIButton>();
		m_IconChangeBtn.onClick.Add( new EventDelegate( this.OnClickIconChangeBtn ) );

		//v5	대표캐릭터 선정 팝업
		m_PopupIconChange = base.transform.Find("icon_popup_Mod").gameObject;
		m_CloseBtn = this.transform.Find( "Anim" ).Find( "Head" ).Find("Btn_Close").Find("Icon").GetComponent<UIButton>();
		m_CloseBtn.onClick.Add( new EventDelegate( this.OnClickCloseBtn ) );

		// The card count is fixed here from the number of races, and SetCards later relies on it,
		// so Awake must have run first.
		m_CharacterMax = LFMasterData.Instance.raceData.Count;
		m_Table = trans.Find( "Table" ).GetComponent<UITable>();
		// Cards are added as table children in order. SetCards addresses them by child index, so
		// the table should hold nothing else.
		for ( int ii=0;ii<m_CharacterMax;ii++ ) {
			GameObject prefab = Resources.Load( "Prefabs/UI/MediumCardRenewal2" ) as GameObject;
			GameObject go = Instantiate( prefab );
			go.transform.parent = m_Table.transform;
			go.transform.localScale = Vector3.one;
			go.SetActive( true );
		}
		// Asks the table to lay out its children again on its next update.
		m_Table.repositionNow = true;

		UIButton popupCloseBtn = base.transform.Find( "icon_popup_Mod" ).Find( "Anim" ).Find( "Head" ).Find( "Btn_Close" ).Find( "Icon" ).GetComponent<UIButton>();
		popupCloseBtn.onClick.Add( new EventDelegate( this.OnClickCloseBtnPopupIconChange ) );
		UIButton popupOKBtn = base.transform.Find( "icon_popup_Mod" ).Find( "Anim" ).Find( "BodyFrame" ).Find( "Btn" ).Find( "image" ).GetComponent<UIButton>();
		popupOKBtn.onClick.Add( new EventDelegate( this.OnClickOKIconBtn ) );
	}

	// Use this for initialization
	void Start () {
	}

	static private void Init () {
		if ( initialized == true )
			return;
		initialized = true;
		SingletonMonoBehaviour<LFUserInfoPopup>.MakeInstance();
	}

	public void Set( UserInfo user ) {
	}
	
	void SetCards( List<IO.Swagger.Model.CharacterInfo> list ) {
		if ( m_Table != null ) {
			// The list must not be longer than the number of cards, because each entry is matched
			// to the child at the same index.
			for ( int ii=0;ii<list.Count();ii++) {
				LFCharacterCard	card = m_Table.transform.GetChild( ii ).GetComponent<LFCharacterCard>();
				card.gameObject.SetActive( true );
				card.Set( list[ii] );
			}

			// Hides the unused cards from the end. With 8 cards and 5 characters, children 7, 6
			// and 5 are turned off.
			for ( int ii=0;ii<m_CharacterMax - list.Count();ii++) {
				m_Table.transform.GetChild( m_CharacterMax - 1 - ii ).gameObject.SetActive( false );
			}
			m_Table.repositionNow = true;
		}
	}

	void	OnClickIconChangeBtn() {
		GameObject	go = 
			SingletonMonoBehaviour<LFPopupManager>
			.Instance
			.Popup( Popup.Type_Popup.Typed_Icon_Change, null );
	}

	public void	OnClickCloseBtn() {
		gameObject.SetActive( false );
	}

	//v5 캐릭터 선정 팝업창
	public void OnClickCloseBtnPopupIconChange() {
		m_PopupIconChange.SetActive(false);
	}

	public void OnValueChangedIcon()
	{
		if(UIToggle.current.value == true)
		{
			// The toggle's object name must be a plain integer, because Int32.Parse throws a
			// FormatException otherwise.
			iSelected = System.Int32.Parse(UIToggle.current.name);
			Debug.Log("iSelected : " + iSelected);
		}
	}

	public void OnClickOKIconBtn()
	{
		// OK closes the sub-popup the same way its close button does.
		OnClickCloseBtnPopupIconChange ();
	}

	//v6 유저 캐릭터 정보 리스트 처리. LFUserInfoPopup에서만 호출되므로 바로 받아 처리합니다.
	void OnReceiveGetUserCharacters(ResGetCharacters res) {
		Debug.Log("OnReceiveGetUserCharacters - LFUserInfoPopup");

		SetCards( res.Data.Characters );
	}
	void OnErrorGetUserCharacters(string code, string message) {
		Debug.Log("OnErrorGetUserCharacters - LFUserInfoPopup");
	}

	//v5 대표캐릭터 변경
	void OnReceiveChangeIcon() {
		Debug.Log("OnReceiveChangeIcon - LFUserInfoPopup");
		
		// Sends ResetData to every object under the UI roots so that other panels can reload their
		// data.
		UIRoot.Broadcast ("ResetData");
	}
	void OnErrorChangeIcon(string code, string message) {
		Debug.Log("OnErrorChangeIcon - LFUserInfoPopup");
	}

	/// <summary>
	/// Stays -1 until Awake sets it.
	/// </summary>
	int	m_CharacterMax	= -1;
}
