/*
 * Drives one story episode entry. Awake finds the labels and wires the play and difficulty
 * buttons. SetData fills the title, description, lock panel and title image. The plus and minus
 * buttons step the difficulty between normal and master and refresh the ticket cost from master
 * data. Play closes the popup through closeDelegate and then asks the main scene for the matching
 * panel. SetData is a coroutine and must be started with StartCoroutine so an asset bundle load
 * can be awaited.
 */
using UnityEngine;
using System.Collections;

public class LFItemChapterStoryMode : MonoBehaviour
{
	UIButton btnPlay			= null;
	UIButton btnLevelPlus		= null;
	UIButton btnLevelMinus		= null;
	
	UILabel labelTitle			= null;
	UILabel labelDescription	= null;
	UILabel labelBtnPlay		= null;
	UILabel labelDifficulty		= null;
	
	UILabel labelCountLeaf		= null;
	
	public UITexture texTitleImg		= null;

	public GameObject lockPanel;

	private Animator scaleAnimator	= null;

	// 지정된 delegate를 팝업 닫을 때마다 호출함.
	public delegate void		DelegateClosePopup();
	/// <summary>
	/// Must be assigned before play is clicked, because ClosePopup invokes it without a check.
	/// </summary>
	public DelegateClosePopup	closeDelegate		= null;

	public LFDBepisode episodeData;
	/// <summary>
	/// Not reset by SetData, so a chosen difficulty carries over when the entry is refilled.
	/// </summary>
	private EPISODEDIFFICULTY difficulty = EPISODEDIFFICULTY.normal;

	void Awake() {
		btnPlay			= transform.Find("bg/btn_play").GetComponent<UIButton>();

		btnLevelPlus	= transform.Find("bg/difficulty/btn_plus").GetComponent<UIButton>();
		// Clearing first leaves this handler as the button's only click target.
		btnLevelPlus.onClick.Clear();
		btnLevelPlus.onClick.Add( new EventDelegate( OnClickLevelPlus ) );
		
		btnLevelMinus	= transform.Find ("bg/difficulty/btn_minus").GetComponent<UIButton>();
		btnLevelMinus.onClick.Clear();
		btnLevelMinus.onClick.Add( new EventDelegate( OnClickLevelMinus ) );

		labelTitle			= transform.Find( "title/name" ).GetComponent<UILabel>();
		labelDescription	= transform.Find( "bg/description" ).GetComponent<UILabel>();
		labelBtnPlay		= transform.Find ("bg/btn_play/name").GetComponent<UILabel>();
		labelDifficulty		= transform.Find ("bg/difficulty/name").GetComponent<UILabel>();
		labelCountLeaf		= transform.Find ("bg/btn_play/count/count").GetComponent<UILabel>();

		scaleAnimator		= gameObject.GetComponent<Animator>();
		
		btnPlay.onClick.Clear();
		btnPlay.onClick.Add( new EventDelegate( this.OnClickPlay ) );
	}

	public void isCenter(bool isCenter)
	{
		// The two bools are always set opposite to each other, so the animator gets exactly one of
		// focus_on or focus_off.
		if (isCenter == true) {
			scaleAnimator.SetBool ("focus_on", true);
			scaleAnimator.SetBool ("focus_off", false);
		} else {
			scaleAnimator.SetBool ("focus_on", false);
			scaleAnimator.SetBool ("focus_off", true);
		}
	}

	public IEnumerator SetData( LFDBepisode _episodeData, int openedNum ) {
		episodeData = _episodeData;
		// An episode opens once openedNum reaches its order minus one. For episode_order 3,
		// openedNum 1 locks it (2 > 1), while openedNum 2 unlocks it.
		bool beLock = episodeData.episode_order - 1 > openedNum;
		SetLock (beLock);
		labelTitle.text = LFMasterData.GetString(episodeData.episode_name);
		labelDescription.text = LFMasterData.GetString(episodeData.episode_dc);

		SetDifficulty (difficulty);

		// The image file is chosen by episode order. The name is lower-cased for the bundle lookup
		// and used as is for the Resources path.
		string filename = string.Format ("story_img_dummy_{0}", episodeData.episode_order);

		Texture tex = null;
		if( LFDataManager.systemInfo.useAssetBundles )
		{
			// Load...
			LFResourceManager.ResourceUITexture loadData = LFGameManager.Resource.Load( LFResourceManager.ResourceType.UITexture, "story_img", filename.ToLower(), null ) as LFResourceManager.ResourceUITexture;
			// Polls once per frame until the resource manager reports that the load has finished.
			while( !loadData.m_bLoad )
				yield return null;
			
			if( !loadData.m_bOK)
			{
				Debug.Log( "SoundMgr+CoPlayBGM() Fail : " + name );
				yield break;
			}
			
			// Get...
			tex = LFGameManager.Resource.GetAsset<Texture>( loadData.m_AssetBundleProxyHandle, loadData.m_AssetRequestHandle );
		}
		else
		{
			tex = Resources.Load<Texture>( "AssetBundle/UI/Texture/" + filename );
		}
		
		// On a missing texture the previous image stays in place.
		if( tex == null )
		{
			Debug.LogError( "texture is not exist. path : " + filename );
			yield break;
		}
		
		texTitleImg.mainTexture = tex;
	}

	public void SetLock( bool beLock ) {
		lockPanel.SetActive( beLock );
	}
	
	private void ClosePopup() {
		closeDelegate();
	}
	
	//---------------------------
	/// EventHandler
	
	void OnClickPlay() {
		ClosePopup ();
		// If the matching panel cannot be shown, the main UI panel is brought back instead.
		if( !LFMainUIScene.instance.ShowMatchingPanel( LFGameManager.GameMode.Story, episodeData.episode_code, difficulty ) ) {
			LFMainUIScene.instance.ShowMainUIPanel(true);
		}
	}

	void OnClickLevelPlus()
	{
		// Difficulty is clamped by enum order. Plus at master keeps master but still refreshes the
		// labels.
		if (difficulty < EPISODEDIFFICULTY.master) {
			difficulty++;
		}
		SetDifficulty (difficulty);
	}

	void OnClickLevelMinus()
	{
		if (EPISODEDIFFICULTY.normal < difficulty) {
			difficulty--;
		}
		SetDifficulty (difficulty);
	}

	void SetDifficulty(EPISODEDIFFICULTY difficulty)
	{
		switch (difficulty) {
		case EPISODEDIFFICULTY.normal:
			labelDifficulty.text = LFMasterData.GetString ("Battle_Popup_Story_Level_Normal");
			break;
		case EPISODEDIFFICULTY.hard:
			labelDifficulty.text = LFMasterData.GetString ("Battle_Popup_Story_Level_Hard");
			break;
		case EPISODEDIFFICULTY.master:
			labelDifficulty.text = LFMasterData.GetString ("Battle_Popup_Story_Level_Master");
			break;
		}

		// Master data gives the ticket cost for this episode and difficulty. When it is missing,
		// the count label keeps its old value.
		LFDBep_difficulty data = LFMasterData.Instance.GetEpisodeDifficultyData (episodeData.episode_code, difficulty);
		if (data == null) {
			Debug.LogError ("difficulty data is not exist. code : " + episodeData.episode_code);
			return;
		}

		labelCountLeaf.text = data.difficulty_use_ticket.ToString ();
	}

	void SetCountLeaf (int count) {
		labelCountLeaf.text = count.ToString ();
	}
}
