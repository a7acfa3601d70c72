/*
 * Battle mode menu built on LFPanelBase, opened and closed through an Animator "on" flag. Its
 * buttons choose team battle, survival or story mode; each is ignored while loading or before
 * login, and each closes this panel after opening the next popup. Story mode leads to chapter
 * selection, and the other two lead to the start-battle popup. Group members who are not the
 * master are sent back as soon as the panel opens.
 */
using UnityEngine;

public class LFPanelBattle : LFPanelBase {

	public UIButton		btnClose;
	public UIButton		btnStoryMode;
	public UIButton		btnSurvival;
	public UIButton		btnTeamBattle;

	private Transform panelLoading;
	private Animator animOpenClose;

	public void Awake()
	{
		animOpenClose = GetComponent<Animator>();
		panelLoading = transform.parent.Find("popup_loading_panel");
		// Only the close button is optional; the three mode buttons are used without a null check.
		if( btnClose != null )
		{
			btnClose.onClick.Add( new EventDelegate ( OnClickClose ) );
		}
		btnTeamBattle.onClick.Add( new EventDelegate( OnClickTeamBattleMode ) );
		btnSurvival.onClick.Add( new EventDelegate( OnClickSurvivalMode ) );
		btnStoryMode.onClick.Add( new EventDelegate( OnClickStoryMode ) );
	}

	void OnEnable()
	{
		LFSoundManager.Instance.Play( SoundName.BattleStart );
	}

	public override void onClose()
	{
		base.onClose();
		animOpenClose.SetBool("on",false);
	}

	public override void onOpen()
	{
		base.onOpen();

		// A grouped player who is not the master cannot choose a mode, so the panel closes right
		// after opening, with a toast.
		if( LFSocketManager.Instance.groupData.IsGrouping() == true && LFSocketManager.Instance.groupData.iAmMaster == false )
		{
			LFSimpleToast.Show( LFMasterData.GetString( "Alerttoast_gr_imp2" ) );
			OnClickClose();
			return ;
		}

		animOpenClose.SetBool("on",true);
		// Hides the main UI while the menu is open; OnClickClose shows it again.
		LFMainUIScene.instance.ShowMainUIPanel( false );
		LFGameManager.Instance.RequestPlacement( "EnterBattle" );
		LFTutorialManager.Instance.BattleTutorial();

		// The tutorial step is completed the first time the menu opens, and its guide object is
		// removed.
		if( !LFTutorialManager.Instance.CheckStep( LFTutorialManager.TutorialStep.TutogotoBattle ) )
		{
			LFTutorialManager.Instance.DestoryGuideObj();
			LFTutorialManager.Instance.DoneStep( LFTutorialManager.TutorialStep.TutogotoBattle );
		}

	}

	private void OnClickClose()
	{
		// Closing is refused while loading is in progress, so the main UI stays hidden.
		if( LFGameManager.Instance.LoadingManager.IsLoading() == true )
		{
			return;
		}

		LFMainUIScene.instance.ShowMainUIPanel( true );
		LFMainUIScene.ClosePanel( this );
	}

	private void OnClickTeamBattleMode()
	{
		if( LFGameManager.Instance.LoadingManager.IsLoading() == true )
		{
			return;
		}

		Debug.Log( "OnClickTeamBattleBtn" );
		if( Singleton<LFUserData>.Instance.DidLogin == false )
		{
			return;
		}
		ShowPopupConfirmStartMode( LFGameManager.GameMode.Squad );
	}

	private void OnClickSurvivalMode()
	{
		if( LFGameManager.Instance.LoadingManager.IsLoading() == true )
		{
			return;
		}

		Debug.Log( "OnClickSurvivalMode" );
		if( Singleton<LFUserData>.Instance.DidLogin == false )
		{
			return;
		}

		// Survival is offered only outside a group; grouped players get a toast and the panel
		// closes.
		if( LFSocketManager.Instance.groupData.IsGrouping() == false )
		{
			ShowPopupConfirmStartMode( LFGameManager.GameMode.Survival );
		}
		else
		{
			LFSimpleToast.Show( LFMasterData.GetString("Alerttoast_gr_imp1") );
			OnClickClose();
		}
	}

	private void OnClickStoryMode()
	{
		if( LFGameManager.Instance.LoadingManager.IsLoading() == true )
		{
			return;
		}

		Debug.Log( "OnClickStoryMode" );
		if( Singleton<LFUserData>.Instance.DidLogin == false )
		{
			return;
		}

		ShowPopupConfirmStartMode( LFGameManager.GameMode.Story );
	}

	private void ShowPopupConfirmStartMode( LFGameManager.GameMode mode )
	{
		if( mode == LFGameManager.GameMode.Story )
		{
			ShowPopupSelectChapterStoryMode();
			LFMainUIScene.ClosePanel( this );

			return;
		}

        // Only Survival is passed as one-shot; Squad is not.
        bool isOneShot = LFGameManager.GameMode.Survival == mode;
		LFMainUIScene.instance.mainMenu.ShowPopupStartBattle( isOneShot );
		LFMainUIScene.ClosePanel( this );

	}

	private void ShowPopupSelectChapterStoryMode()
	{
		LFMainUIScene.instance.mainMenu.ShowPopupSelectChapterStoryMode();
		LFMainUIScene.ClosePanel( this );

	}

	/// <summary>
	/// Turns the panel object off; onClose only clears the animator flag.
	/// </summary>
	private void on_complete_anim()
    {
		gameObject.SetActive(false);
	}
}
