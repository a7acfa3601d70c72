/*
 * Drives a costume level-up popup. Awake finds every label, button and progress bar by fixed child
 * paths under "Anim", wires the close and level-up buttons, and starts endless alpha pulses on the
 * three "Guage_Up" bars. ResetData rebuilds the view by calling Set again with the stored race,
 * list index and LFCostumePopup. A successful level-up broadcasts ResetData across the UI roots
 * and tells the costume popup to show the same index. Failed calls parse the error code and show a
 * popup for the one code handled.
 */
using UnityEngine;
using IO.Swagger.V2.Models;
using G;
using IO.Swagger.V2.APIs;
using IO.Swagger.Model;
using IO.Swagger.Client;
using DG.Tweening;
using CharacterInfo = IO.Swagger.Model.CharacterInfo;

public class LFPopupLevelUpCostume : MonoBehaviour {

	/// <summary>
	/// Index into the costume list, passed back to Set and to charPopup.ChangeChar.
	/// </summary>
	int IndexOfCostumeListCurrent;

	CharacterInfo mSelectedRace;
	int reqLevelupCost;
	public GameObject mLevelupEffect;
	LFCostumePopup charPopup;
	UILabel mCostumeName;
	UILabel mCostumeLevel;
	IO.Swagger.V2.Models.CostumeInfo mSelectedCostume;
	Animator animPop;
	UILabel mPriceLevelUp;

	const int starMax = 5;

	/// <summary>
	/// Each stat has a base bar, a "Guage_Up" bar and a "Guage" bar nested under that up bar.
	/// </summary>
	private UIProgressBar mAttackProg;
	private UIProgressBar mAttackProgUp;
	private UIProgressBar mAttackProgUpNormal;
	private UIProgressBar mHpProg;
	private UIProgressBar mHpProgUp;
	private UIProgressBar mHpProgUpNormal;
	private UIProgressBar mCriticalProg;
	private UIProgressBar mCriticalProgUp;
	private UIProgressBar mCriticalProgUpNormal;

	private UILabel mAttackLabel;
	private UILabel mHPLabel;
	private UILabel mCriticalDamageLabel;

	/// <summary>
	/// The three gap labels sit under Anim/UP and differ only by the names "Label", "Label (1)" and
	/// "Label (2)".
	/// </summary>
	private UILabel mAttackGapLabel;
	private UILabel mHPGapLabel;
	private UILabel mCriticalGapDamageLabel;

	// Use this for initialization
	void Awake () 
	{
		// Transform.Find returns null for a missing child, so renaming or moving any node on these
		// paths makes Awake throw.
		UIButton closeButton = this.gameObject.transform.Find("Anim").Find("Head").Find("Btn_Close").Find("Icon").GetComponent<UIButton>();
		closeButton.onClick.Add(new EventDelegate(this.OnClickCloseBtn));

		UIButton mLevelupBtn = this.gameObject.transform.Find("Anim").Find("BodyFrame").Find("Btn").Find("image").GetComponent<UIButton>();
		mLevelupBtn.onClick.Add(new EventDelegate(this.OnClickLevelupBtn));
		
		// The price label is a child of the level-up button's image.
		mPriceLevelUp = this.gameObject.transform.Find("Anim").Find("BodyFrame").Find("Btn").Find("image").Find("Label").GetComponent<UILabel>();

		Transform mCostumeNamePTR = this.gameObject.transform.Find("Anim").Find("BodyFrame").Find("Top").Find("Name").Find("Label");
		mCostumeName = mCostumeNamePTR.GetComponent<UILabel>();

		Transform mCostumeLevelPTR = this.gameObject.transform.Find("Anim").Find("BodyFrame").Find("Top").Find("Level").Find("Num");
		mCostumeLevel = mCostumeLevelPTR.GetComponent<UILabel>();

		// The Animator's "Pop" bool is cleared when the popup closes.
		animPop = gameObject.GetComponent<Animator>();

		mAttackLabel = this.gameObject.transform.Find("Anim").Find("BodyFrame").Find("State").Find("Attack").Find("Guage_BG").Find("Label").GetComponent<UILabel>();
		mHPLabel = this.gameObject.transform.Find("Anim").Find("BodyFrame").Find("State").Find("HP").Find("Guage_BG").Find("Label").GetComponent<UILabel>();
		mCriticalDamageLabel = this.gameObject.transform.Find("Anim").Find("BodyFrame").Find("State").Find("Cri").Find("Guage_BG").Find("Label").GetComponent<UILabel>();

		mAttackGapLabel = this.gameObject.transform.Find("Anim").Find("UP").Find("Label").GetComponent<UILabel>();
		mHPGapLabel = this.gameObject.transform.Find("Anim").Find("UP").Find("Label (1)").GetComponent<UILabel>();
		mCriticalGapDamageLabel = this.gameObject.transform.Find("Anim").Find("UP").Find("Label (2)").GetComponent<UILabel>();

		Transform mStatePtr = this.gameObject.transform.Find("Anim").Find("BodyFrame").Find("State");

		Transform mGageBGAttack = mStatePtr.Find("Attack").Find("Guage_BG");
		mAttackProg = mGageBGAttack.Find("Guage").GetComponent<UIProgressBar>();
		// The bar's own sprite is set as its foreground widget, so the fill draws on that sprite.
		mAttackProg.foregroundWidget = mAttackProg.gameObject.GetComponent<UISprite>();
		mAttackProgUp = mGageBGAttack.Find("Guage_Up").GetComponent<UIProgressBar>();
		mAttackProgUpNormal = mGageBGAttack.Find("Guage_Up").Find("Guage").GetComponent<UIProgressBar>();

		Transform mGageBGHp = mStatePtr.Find("HP").Find("Guage_BG");
		mHpProg = mGageBGHp.Find("Guage").GetComponent<UIProgressBar>();
		mHpProg.foregroundWidget = mHpProg.gameObject.GetComponent<UISprite>();
		mHpProgUp = mGageBGHp.Find("Guage_Up").GetComponent<UIProgressBar>();
		mHpProgUpNormal = mGageBGHp.Find("Guage_Up").Find("Guage").GetComponent<UIProgressBar>();
		
		Transform mGageBGCri = mStatePtr.Find("Cri").Find("Guage_BG");
		mCriticalProg = mGageBGCri.Find("Guage").GetComponent<UIProgressBar>();
		mCriticalProg.foregroundWidget = mCriticalProg.gameObject.GetComponent<UISprite>();
		mCriticalProgUp = mGageBGCri.Find("Guage_Up").GetComponent<UIProgressBar>();
		mCriticalProgUpNormal = mGageBGCri.Find("Guage_Up").Find("Guage").GetComponent<UIProgressBar>();

		UISprite sprAttack = mAttackProgUp.GetComponent<UISprite>();
		UISprite sprHP = mHpProgUp.GetComponent<UISprite>();
		UISprite sprCri = mCriticalProgUp.GetComponent<UISprite>();
		// Each tween moves alpha from 1 to 0.4 over 0.5 s; Yoyo with -1 loops forever, giving a
		// one-second pulse of 1 to 0.4 to 1.
		DOTween.To((float x)=>{
			sprAttack.alpha = x; 
		},1f,0.4f,0.5f).SetLoops(-1, LoopType.Yoyo);

		DOTween.To((float x)=>{
			sprHP.alpha = x; 
		},1f,0.4f,0.5f).SetLoops(-1, LoopType.Yoyo);

		DOTween.To((float x)=>{
			sprCri.alpha = x; 
		},1f,0.4f,0.5f).SetLoops(-1, LoopType.Yoyo);
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnClickCloseBtn(){
		// Pop is reset before hiding, so the next show can play its animation again.
		animPop.SetBool("Pop", false);
		this.gameObject.SetActive (false);
	}


	public void Set(string raceCode, int indexOfCostumeList, LFCostumePopup charPopupRef){
	}

	public void ResetData ()
	{
		// Relies on mSelectedRace, IndexOfCostumeListCurrent and charPopup already holding values.
		Set(mSelectedRace.Racecode, IndexOfCostumeListCurrent, charPopup);
	}

	public void OnClickLevelupBtn(){
	}

	private void OnCompleteLevelupCostume()
	{
		// UIRoot.Broadcast sends "ResetData" to every component under the UI roots, which also
		// reaches this class and LFSelectCharacterPopup.
		UIRoot.Broadcast("ResetData");
		// After the broadcast, the costume popup switches to the stored index.
		charPopup.ChangeChar(IndexOfCostumeListCurrent);
		
		Debug.Log("OnCompleteLevelupCostume");
	}

	private void OnErrorLevelupCostume(string code, string message) 
	{
		Debug.Log("OnErrorLevelupCostume");
		Debug.Log(string.Format("{0} : {1}", code, message));
		// int.Parse throws on a non-numeric code, and the cast accepts any integer, even one that
		// is not a defined enum value.
		LFAPIRESULTDEFINE apiResultDefine = (LFAPIRESULTDEFINE)int.Parse(code);
		// Only this one code gets a popup; every other code is just logged.
		switch (apiResultDefine) {
		case LFAPIRESULTDEFINE.LEVEL_UP_COSTUME_HIGHER_THEN_CHARACTER_LEVEL_ERROR:
			// 캐릭터의 레벨보다 코스튬\n 레벨이 높을 수 없습니다.
			var msg = "캐릭터의 레벨보다 코스튬\n레벨이 높을 수 없습니다.";
			// The message is a fixed Korean string rather than one looked up through LFMasterData.
			SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(msg, Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup);
			break;
		}
	}
}
