/*
 * Drives a costume popup for one character race. Awake finds the popup's widgets by fixed child
 * paths, wires the buttons, builds a row of page dots and a drag-catching collider, and starts
 * looping alpha pulses on the stat comparison bars. setProgressbar reads a viewed costume's
 * attack, HP and critical damage from LFMasterData and compares them with the race's equipped
 * costume, showing the differences as colored labels and layered bars. Localized labels come from
 * string keys built from mRaceCode and the current costume's code, so those must be set before the
 * string methods run. The level-up button passes the race code and costumeIndex to a sibling
 * level-up popup, and closing restores the character panel's colliders before hiding this object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using IO.Swagger.Model;
using UnityEngine;

public class LFCostumePopup : MonoBehaviour
{
	public GameObject charPrefab;
	public LFPlayerAnimatorController charController;

	public UIButton mNextCostumBtn;
	public UIButton mPrevCostumBtn;
	private int countRaceCostumes;
	public Transform tweenObjTransform;
	public GameObject arrowBtnUp;
	public GameObject arrowBtnDown;
	public GameObject detailPart;

	public UIProgressBar mProgAttack;
	public UIProgressBar mProgAvoid;
	public UIProgressBar mProgCritical;
	public UISprite mWallpaper;
	private int currentCostumeId;
	private CostumeInfo currentCostume;
	public GameObject scrollDot;
	public List<UISprite> StarList;

	private UILabel raceName;
	private UILabel costumeName;
	private Transform transNameCostumeName;
	private UILabel lvLabel_head;
	private UILabel lvLabel_tail;
	protected int costumeIndex;
	private IO.Swagger.Model.CharacterInfo mSelectedRace;
	private UITable m_Table;
	/// <summary>
	/// Number of page-dot clones Awake creates.
	/// </summary>
	private const int max_table_dot = 8;
	private int equipedCostumeIndex;
	private CharacterUIDragChecker dragChecker;
	public Animator showHiddenMenuAnim;
	private const int starMax = 5;
	/// <summary>
	/// Added in Awake as a component on the sibling object named "Popup_LevelUp".
	/// </summary>
	private LFPopupLevelUpCostume mLevelUpPopup;
	public List<GameObject> mCostumeScrollsOriginal = new List<GameObject>();
	private List<GameObject> mCostumeScrolls = new List<GameObject>();
	private string mRaceCode;
	private UILabel mAttackLabel;
	private UILabel mHPLabel;
	private UILabel mCriticalDamageLabel;
	private UIProgressBar mAttackProg;
	private UIProgressBar mAttackProgUp;
	private UIProgressBar mAttackProgUpNormal;
	private UIProgressBar mAttackProgDown;
	private UIProgressBar mAttackProgDownNormal;
	private UIProgressBar mHPProg;
	private UIProgressBar mHPProgUp;
	private UIProgressBar mHPProgUpNormal;
	private UIProgressBar mHPProgDown;
	private UIProgressBar mHPProgDownNormal;
	private UIProgressBar mCriticalProg;
	private UIProgressBar mCriticalProgUp;
	private UIProgressBar mCriticalProgUpNormal;
	private UIProgressBar mCriticalProgDown;
	private UIProgressBar mCriticalProgDownNormal;
	private UILabel mAttackGapLabel;
	private UILabel mHPGapLabel;
	private UILabel mCriticalGapDamageLabel;
	private Transform RDT;
	/// <summary>
	/// Index of the character animation most recently picked by changeAnimation; it wraps back to
	/// 0.
	/// </summary>
	private int iAnimantion;
	private UILabel equipLabel;
	private UISprite equipDim;
	private UIButton equipBtn;
	private UISprite equipedMarker;
	public UILabel strAttack;
	public UILabel strHp;
	public UILabel strCri;
	public UILabel strEvolution;
	public UILabel strLevelup;
	public UILabel strEquip;
	public UILabel strTitleChargeAttack;
	public UILabel strTitleActiveSkill;
	public UILabel strTitleCostumeOption;
	public UILabel strDescChargeAttack;
	public UILabel strDescActiveSkill;
	public UILabel strDescCostumeOption;
	public LFCharacterPanel characterPanel;
	/// <summary>
	/// The page-dot sprites cloned in Awake, kept in the order they were created, which is also
	/// their order in the UITable.
	/// </summary>
	private List<UISprite> costumeScrolls = new List<UISprite>();
	private bool isFirstChangeCharacter = true;

	private void Awake()
	{
		// Each lookup in Awake goes by fixed child names. If a child is renamed, the chained Find
		// returns null and the next call throws.
		RDT = base.gameObject.transform.Find("Costume").Find("RDTPanel").Find("RDTChar");
		float baseAspectRatio = 1.77777779f;
		// The ratio is height over width, so it is compared against 16:9 measured on the tall
		// side.
		float screenAspectRatio = (float)Screen.height / (float)Screen.width;
		float aspectScale = screenAspectRatio / baseAspectRatio;
		// Only screens taller than 16:9 enlarge the character. For example, 2340x1080 gives 2.1667
		// / 1.7778 ≈ 1.22, so x and y grow by 22% while z is kept. A 1920x1080 screen gives
		// exactly 1, and wider screens give less than 1, so in both cases the scale is left alone.
		if (aspectScale > 1f)
		{
			RDT.localScale = new Vector3(RDT.localScale.x * aspectScale, RDT.localScale.y * aspectScale, RDT.localScale.z);
		}
		lvLabel_head = base.gameObject.transform.Find("Costume_Detail").Find("Top").Find("Level")
			.Find("Level")
			.GetComponent<UILabel>();
		lvLabel_tail = base.gameObject.transform.Find("Costume_Detail").Find("Top").Find("Level")
			.Find("Num")
			.GetComponent<UILabel>();
		UIButton closeButton = base.gameObject.transform.Find("Costume").Find("Btn_X").Find("icon")
			.GetComponent<UIButton>();
		closeButton.onClick.Add(new EventDelegate(OnClickCloseBtn));
		UIButton prevArrowButton = base.gameObject.transform.Find("Costume").Find("Indi_Arrow_L").Find("Icon")
			.GetComponent<UIButton>();
		UIButton nextArrowButton = base.gameObject.transform.Find("Costume").Find("Indi_Arrow_R").Find("Icon")
			.GetComponent<UIButton>();
		prevArrowButton.onClick.Add(new EventDelegate(OnClickPrevBtn));
		nextArrowButton.onClick.Add(new EventDelegate(OnClickNextBtn));
		Transform equipButtonIcon = base.gameObject.transform.Find("Costume_Detail").Find("Middle")
			.Find("Btn")
			.Find("Btn_Equip")
			.Find("icon");
		equipBtn = equipButtonIcon.GetComponent<UIButton>();
		equipBtn.onClick.Add(new EventDelegate(OnClickEquipBtn));
		equipLabel = equipButtonIcon.Find("Label").GetComponent<UILabel>();
		equipDim = equipButtonIcon.Find("Sprite").GetComponent<UISprite>();
		Transform pageIndicator = base.gameObject.transform.Find("Costume").Find("Indi_Page");
		UISprite pageDotNormal = pageIndicator.Find("Normal").GetComponent<UISprite>();
		UISprite pageDotSelect = pageIndicator.Find("Select").GetComponent<UISprite>();
		UISprite pageDotFocus = pageIndicator.Find("Focus").GetComponent<UISprite>();
		equipedMarker = base.gameObject.transform.Find("Costume").Find("EquipMarker").Find("UnEquiped")
			.Find("Equiped")
			.GetComponent<UISprite>();
		// The page dots are clones of the "Normal" sprite laid out by a runtime UITable under
		// Indi_Page. Exactly max_table_dot are made, so any index into costumeScrolls (such as
		// equipedCostumeIndex) must stay in 0..7.
		m_Table = new GameObject
		{
			name = "TableTmp"
		}.AddComponent<UITable>();
		m_Table.transform.parent = pageIndicator;
		// Setting transform.parent keeps the world transform, so the local scale is reset to one
		// to undo the parent's scaling.
		m_Table.transform.localScale = Vector3.one;
		for (int i = 0; i < max_table_dot; i++)
		{
			GameObject pageDot = Object.Instantiate(pageDotNormal.gameObject);
			pageDot.transform.parent = m_Table.transform;
			pageDot.SetActive(true);
			// Same reason as for the table: after reparenting, each dot's local scale is set back
			// to one so the dots match the source sprite's size.
			pageDot.transform.localScale = Vector3.one;
			costumeScrolls.Add(pageDot.GetComponent<UISprite>());
		}
		// Ten units of horizontal space are placed between neighboring dots.
		m_Table.padding.x = 10f;
		GameObject dragCheckerObject = new GameObject();
		dragCheckerObject.name = "DragCheckerTmp";
		// The drag checker is a new child of the popup, holding a 708x983 collider offset from the
		// popup's origin. The collider covers the character area so CharacterUIDragChecker can
		// receive drags there.
		dragCheckerObject.transform.parent = base.transform;
		dragCheckerObject.transform.localPosition = new Vector3(-3f, 190f);
		dragCheckerObject.transform.localScale = Vector3.one;
		BoxCollider boxCollider = dragCheckerObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(708f, 983f);
		boxCollider.center = new Vector3(-1f, 31f);
		dragChecker = dragCheckerObject.AddComponent<CharacterUIDragChecker>();
		// The sprite gives this collider a widget depth of 13. NGUI uses that depth to order
		// overlapping colliders when it picks the one that was touched.
		UISprite dragCheckerSprite = dragCheckerObject.AddComponent<UISprite>();
		dragCheckerSprite.depth = 13;
		UIButton hiddenMenuUpButton = base.gameObject.transform.Find("Costume_Detail").Find("Btn_Up").GetComponent<UIButton>();
		hiddenMenuUpButton.onClick.Add(new EventDelegate(OnClickHiddenUpBtn));
		showHiddenMenuAnim = base.gameObject.transform.Find("Costume_Detail").GetComponent<Animator>();
		UIButton levelUpButton = base.gameObject.transform.Find("Costume_Detail").Find("Middle")
			.Find("Btn")
			.Find("Btn_LevelUp")
			.Find("icon")
			.GetComponent<UIButton>();
		levelUpButton.onClick.Add(new EventDelegate(OnClickLevelUpBtn));
		// A new LFPopupLevelUpCostume is added to the sibling each time Awake runs, so the sibling
		// must not carry one already if duplicates matter.
		mLevelUpPopup = base.transform.parent.Find("Popup_LevelUp").gameObject.AddComponent<LFPopupLevelUpCostume>();
		Transform attackLabelGaugeBg = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("Attack")
			.Find("Guage_BG");
		mAttackLabel = attackLabelGaugeBg.Find("Label").GetComponent<UILabel>();
		Transform hpLabelGaugeBg = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("HP")
			.Find("Guage_BG");
		mHPLabel = hpLabelGaugeBg.Find("Label").GetComponent<UILabel>();
		Transform critLabelGaugeBg = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("Cri")
			.Find("Guage_BG");
		mCriticalDamageLabel = critLabelGaugeBg.Find("Label").GetComponent<UILabel>();
		Transform attackLabelChange = attackLabelGaugeBg.Find("LabelChange");
		mAttackGapLabel = attackLabelChange.GetComponent<UILabel>();
		Transform hpLabelChange = hpLabelGaugeBg.Find("LabelChange");
		mHPGapLabel = hpLabelChange.GetComponent<UILabel>();
		Transform critLabelChange = critLabelGaugeBg.Find("LabelChange");
		mCriticalGapDamageLabel = critLabelChange.GetComponent<UILabel>();
		Transform stateRoot = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State");
		Transform attackBarGaugeBg = stateRoot.Find("Attack").Find("Guage_BG");
		Transform attackGauge = attackBarGaugeBg.Find("Guage");
		mAttackProg = attackGauge.GetComponent<UIProgressBar>();
		// Each bar's foreground is pointed explicitly at the sprite on the same object, so the
		// value set later changes that sprite's fill.
		mAttackProg.foregroundWidget = attackGauge.GetComponent<UISprite>();
		Transform attackGaugeUp = attackBarGaugeBg.Find("Guage_Up");
		mAttackProgUp = attackGaugeUp.GetComponent<UIProgressBar>();
		mAttackProgUp.foregroundWidget = attackGaugeUp.gameObject.GetComponent<UISprite>();
		Transform attackGaugeUpGauge = attackBarGaugeBg.Find("Guage_Up").Find("Guage");
		mAttackProgUpNormal = attackGaugeUpGauge.GetComponent<UIProgressBar>();
		mAttackProgUpNormal.foregroundWidget = attackGaugeUpGauge.GetComponent<UISprite>();
		Transform attackGaugeDown = attackBarGaugeBg.Find("Guage_Down");
		mAttackProgDown = attackGaugeDown.GetComponent<UIProgressBar>();
		mAttackProgDown.foregroundWidget = attackGaugeDown.GetComponent<UISprite>();
		Transform attackGaugeDownGauge = attackBarGaugeBg.Find("Guage_Down").Find("Guage");
		mAttackProgDownNormal = attackGaugeDownGauge.GetComponent<UIProgressBar>();
		mAttackProgDownNormal.foregroundWidget = attackGaugeDownGauge.GetComponent<UISprite>();
		Transform hpBarGaugeBg = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("HP")
			.Find("Guage_BG");
		Transform hpGauge = hpBarGaugeBg.Find("Guage");
		mHPProg = hpGauge.GetComponent<UIProgressBar>();
		mHPProg.foregroundWidget = hpGauge.GetComponent<UISprite>();
		Transform hpGaugeUp = hpBarGaugeBg.Find("Guage_Up");
		mHPProgUp = hpGaugeUp.GetComponent<UIProgressBar>();
		mHPProgUp.foregroundWidget = hpGaugeUp.gameObject.GetComponent<UISprite>();
		Transform hpGaugeUpGauge = hpBarGaugeBg.Find("Guage_Up").Find("Guage");
		mHPProgUpNormal = hpGaugeUpGauge.GetComponent<UIProgressBar>();
		mHPProgUpNormal.foregroundWidget = hpGaugeUpGauge.GetComponent<UISprite>();
		Transform hpGaugeDown = hpBarGaugeBg.Find("Guage_Down");
		mHPProgDown = hpGaugeDown.GetComponent<UIProgressBar>();
		mHPProgDown.foregroundWidget = hpGaugeDown.GetComponent<UISprite>();
		Transform hpGaugeDownGauge = hpBarGaugeBg.Find("Guage_Down").Find("Guage");
		mHPProgDownNormal = hpGaugeDownGauge.GetComponent<UIProgressBar>();
		mHPProgDownNormal.foregroundWidget = hpGaugeDownGauge.GetComponent<UISprite>();
		Transform critBarGaugeBg = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("Cri")
			.Find("Guage_BG");
		Transform critGauge = critBarGaugeBg.Find("Guage");
		mCriticalProg = critGauge.GetComponent<UIProgressBar>();
		mCriticalProg.foregroundWidget = critGauge.GetComponent<UISprite>();
		Transform critGaugeUp = critBarGaugeBg.Find("Guage_Up");
		mCriticalProgUp = critGaugeUp.GetComponent<UIProgressBar>();
		mCriticalProgUp.foregroundWidget = critGaugeUp.gameObject.GetComponent<UISprite>();
		Transform critGaugeUpGauge = critBarGaugeBg.Find("Guage_Up").Find("Guage");
		mCriticalProgUpNormal = critGaugeUpGauge.GetComponent<UIProgressBar>();
		mCriticalProgUpNormal.foregroundWidget = critGaugeUpGauge.GetComponent<UISprite>();
		Transform critGaugeDown = critBarGaugeBg.Find("Guage_Down");
		mCriticalProgDown = critGaugeDown.GetComponent<UIProgressBar>();
		mCriticalProgDown.foregroundWidget = critGaugeDown.GetComponent<UISprite>();
		Transform critGaugeDownGauge = critBarGaugeBg.Find("Guage_Down").Find("Guage");
		mCriticalProgDownNormal = critGaugeDownGauge.GetComponent<UIProgressBar>();
		mCriticalProgDownNormal.foregroundWidget = critGaugeDownGauge.GetComponent<UISprite>();
		// Only the Up and Down overlay sprites are pulsed. The plain gauges keep full alpha.
		UISprite sprAttack = mAttackProgUp.GetComponent<UISprite>();
		UISprite sprHP = mHPProgUp.GetComponent<UISprite>();
		UISprite sprCri = mCriticalProgUp.GetComponent<UISprite>();
		UISprite sprAttackDown = mAttackProgDown.GetComponent<UISprite>();
		UISprite sprHPDown = mHPProgDown.GetComponent<UISprite>();
		UISprite sprCriDown = mCriticalProgDown.GetComponent<UISprite>();
		float transTime = 0.37f;
		float transDelay = 0.45f;
		float transDelayDown = 0.55f;
		// DOTween.To runs from a start value to an end value over a duration. Here each Up
		// overlay's alpha goes from 1 to 0.37 over 0.45 s and back, looping without end.
		DOTween.To(delegate(float x)
		{
			sprAttack.alpha = x;
		}, 1f, transTime, transDelay).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo);
		DOTween.To(delegate(float x)
		{
			sprHP.alpha = x;
		}, 1f, transTime, transDelay).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo);
		DOTween.To(delegate(float x)
		{
			sprCri.alpha = x;
		}, 1f, transTime, transDelay).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo);
		// Down overlays use a 0.55 s duration and an OutCubic ease, so they pulse out of step with
		// the Up overlays rather than in unison.
		DOTween.To(delegate(float x)
		{
			sprAttackDown.alpha = x;
		}, 1f, transTime, transDelayDown).SetEase(Ease.OutCubic).SetLoops(-1, LoopType.Yoyo);
		DOTween.To(delegate(float x)
		{
			sprHPDown.alpha = x;
		}, 1f, transTime, transDelayDown).SetEase(Ease.OutCubic).SetLoops(-1, LoopType.Yoyo);
		DOTween.To(delegate(float x)
		{
			sprCriDown.alpha = x;
		}, 1f, transTime, transDelayDown).SetEase(Ease.OutCubic).SetLoops(-1, LoopType.Yoyo);
	}

	public void ResetData()
	{
		// Re-applies Set with the race code that is already stored, rebuilding the popup for the
		// same race.
		Set(mRaceCode);
	}

	public void Set(string raceCode)
	{
	}

	/// <summary>
	/// Waits until the end of the frame so this styling is applied after the rest of the frame's
	/// updates. equipedCostumeIndex must be within 0..7, the range of costumeScrolls.
	/// </summary>
	private IEnumerator EndOfFrame(int costumeIndex_)
	{
		yield return new WaitForEndOfFrame();
		costumeScrolls[equipedCostumeIndex].spriteName = "costume_page_select";
		costumeScrolls[equipedCostumeIndex].color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		// Resizes the dot to its new sprite's native pixel size, since the select sprite can
		// differ in size from the normal dot.
		costumeScrolls[equipedCostumeIndex].MakePixelPerfect();
	}

	private void OnClickCloseBtn()
	{
		// The panel reference is cleared after its colliders are turned back on, so a second close
		// does not call it again.
		if (characterPanel != null)
		{
			characterPanel.BoxColliderON();
			characterPanel = null;
		}
		base.gameObject.SetActive(false);
	}

	private void OnClickNextBtn()
	{
	}

	private void OnClickPrevBtn()
	{
	}

	private void OnClickHiddenUpBtn()
	{
		// The animator bool is flipped first, then read back, so the arrows always match the state
		// that was just set: when open, only the down arrow shows.
		showHiddenMenuAnim.SetBool("open", !showHiddenMenuAnim.GetBool("open"));
		if (showHiddenMenuAnim.GetBool("open"))
		{
			arrowBtnUp.SetActive(false);
			arrowBtnDown.SetActive(true);
		}
		else
		{
			arrowBtnUp.SetActive(true);
			arrowBtnDown.SetActive(false);
		}
	}

	public void ChangeChar(int costumeIndex_)
	{
	}

	/// <summary>
	/// Fills the three stat rows for costumeInfo, comparing each value with
	/// mSelectedRace.EquipedCostume, so the selected race and its equipped costume must be set.
	/// Attack and HP are shown raw. Critical damage is shown as a percentage with one decimal.
	/// </summary>
	private void setProgressbar(CostumeInfo costumeInfo)
	{
		int attackVal = LFMasterData.Instance.GetAttackVal(mRaceCode, costumeInfo.Code, costumeInfo.Grade, costumeInfo.Lv);
		int hp = LFMasterData.Instance.GetHp(mRaceCode, mSelectedRace.Level, costumeInfo.Code, costumeInfo.Lv, costumeInfo.Grade);
		int costumeCriDamage = LFMasterData.Instance.GetCriDamage(mRaceCode, costumeInfo.Code, costumeInfo.Grade, costumeInfo.Lv);
		mAttackLabel.text = attackVal.ToString();
		mHPLabel.text = hp.ToString();
		// Scaling by 0.01, rounding, then scaling by 0.1 keeps one decimal. For example, 150000
		// becomes 1500, stays 1500 after rounding, and becomes 150, so the label shows "150%".
		float critPercent = (float)costumeCriDamage * 0.01f;
		critPercent = Mathf.Round(critPercent);
		critPercent *= 0.1f;
		mCriticalDamageLabel.text = string.Format("{0}%", critPercent.ToString());
		// After the label is written, 100 is taken off so the bar shows only the amount above
		// 100%. With the 150% example this leaves 50, and 50 / 150 ≈ 0.33 of the bar.
		critPercent -= 100f;
		int maxLevel = LFMasterData.Instance.GetMaxLevel();
		int maxLv = LFMasterData.Instance.GetMaxLevelCostume(mSelectedRace.EquipedCostume.Code);
		// Fixed full-scale values for the bars: attack 1000 fills half the bar (1000 / 2000 =
		// 0.5), and HP 9000 fills half as well (9000 / 18000).
		float attackBarMax = 2000f;
		float hpBarMax = 18000f;
		float critBarMax = 150f;
		int equippedAttackVal = LFMasterData.Instance.GetAttackVal(mRaceCode, mSelectedRace.EquipedCostume.Code, mSelectedRace.EquipedCostume.Grade, mSelectedRace.EquipedCostume.Lv);
		int equippedHp = LFMasterData.Instance.GetHp(mRaceCode, mSelectedRace.Level, mSelectedRace.EquipedCostume.Code, mSelectedRace.EquipedCostume.Lv, mSelectedRace.EquipedCostume.Grade);
		int equippedCriDamage = LFMasterData.Instance.GetCriDamage(mRaceCode, mSelectedRace.EquipedCostume.Code, mSelectedRace.EquipedCostume.Grade, mSelectedRace.EquipedCostume.Lv);
		float equippedAttackRate = (float)equippedAttackVal / attackBarMax;
		float equippedHpRate = (float)equippedHp / hpBarMax;
		// Scales by 0.001 in one step, with no rounding, and then takes off 100. For 150000 this
		// gives 150 − 100 = 50, and 50 / 150 ≈ 0.33, matching the viewed costume's bar when the
		// values are equal.
		float equippedCritRate = (float)equippedCriDamage * 0.001f - 100f;
		equippedCritRate /= critBarMax;
		float equippedCritScaled = (float)equippedCriDamage * 0.01f;
		float equippedCritRounded = Mathf.Round(equippedCritScaled);
		float equippedCritPercent = equippedCritRounded * 0.1f;
		float perAttackVal = (float)attackVal / attackBarMax;
		float perHp = (float)hp / hpBarMax;
		float perCriticalDamage = critPercent / critBarMax;
		Debug.Log("perAttackVal:" + perAttackVal);
		Debug.Log("perHP:" + perHp);
		Debug.Log("perCriticalDamage:" + perCriticalDamage);
		Debug.Log("criticalDamageEquiped:" + equippedCriDamage);
		Debug.Log("criticalDamageMax:" + critBarMax);
		Debug.Log("equipedRateCri:" + equippedCritRate);
		// All Up and Down overlays start hidden, so only the branch chosen below turns on the
		// overlay pair for each stat.
		mAttackProgUp.gameObject.SetActive(false);
		mAttackProgUpNormal.gameObject.SetActive(false);
		mAttackProgDown.gameObject.SetActive(false);
		mAttackProgDownNormal.gameObject.SetActive(false);
		mHPProgUp.gameObject.SetActive(false);
		mHPProgUpNormal.gameObject.SetActive(false);
		mHPProgDown.gameObject.SetActive(false);
		mHPProgDownNormal.gameObject.SetActive(false);
		mCriticalProgUp.gameObject.SetActive(false);
		mCriticalProgUpNormal.gameObject.SetActive(false);
		mCriticalProgDown.gameObject.SetActive(false);
		mCriticalProgDownNormal.gameObject.SetActive(false);
		// Equal values show only the base bar at the equipped rate, with a white "-". A gain draws
		// the Up overlays at the new value behind the base bar at the equipped rate, so the extra
		// length shows. A loss works the other way round, with the Down overlays at the equipped
		// rate and the base bar at the new value.
		int attackGap = attackVal - equippedAttackVal;
		if (attackGap == 0)
		{
			mAttackLabel.color = Color.white;
			mAttackProg.value = equippedAttackRate;
			mAttackGapLabel.color = Color.white;
			mAttackGapLabel.text = "-";
		}
		else if (0 < attackGap)
		{
			mAttackLabel.color = Color.green;
			mAttackProgUp.gameObject.SetActive(true);
			mAttackProgUpNormal.gameObject.SetActive(true);
			mAttackProgUp.value = perAttackVal;
			mAttackProgUpNormal.value = perAttackVal;
			mAttackProg.value = equippedAttackRate;
			mAttackGapLabel.color = Color.green;
			// A gain of 150, for example, reads "+150 UP" in green.
			mAttackGapLabel.text = string.Format("+{0} UP", attackGap.ToString());
		}
		else
		{
			mAttackLabel.color = Color.red;
			mAttackProgDown.gameObject.SetActive(true);
			mAttackProgDownNormal.gameObject.SetActive(true);
			mAttackProgDown.value = equippedAttackRate;
			mAttackProgDownNormal.value = equippedAttackRate;
			mAttackProg.value = perAttackVal;
			mAttackGapLabel.color = Color.red;
			// The negative gap already carries its minus sign, so a loss of 80 reads "-80 DOWN".
			mAttackGapLabel.text = string.Format("{0} DOWN", attackGap.ToString());
		}
		// HP follows the same three cases as attack, using hpBarMax for the bar rates.
		int hpGap = hp - equippedHp;
		if (hpGap == 0)
		{
			mHPLabel.color = Color.white;
			mHPProg.value = equippedHpRate;
			mHPGapLabel.color = Color.white;
			mHPGapLabel.text = "-";
		}
		else if (0 < hpGap)
		{
			mHPLabel.color = Color.green;
			mHPProgUp.gameObject.SetActive(true);
			mHPProgUpNormal.gameObject.SetActive(true);
			mHPProgUp.value = perHp;
			mHPProgUpNormal.value = perHp;
			mHPProg.value = equippedHpRate;
			mHPGapLabel.color = Color.green;
			mHPGapLabel.text = string.Format("+{0} UP", hpGap.ToString());
		}
		else
		{
			mHPLabel.color = Color.red;
			mHPProgDown.gameObject.SetActive(true);
			mHPProgDownNormal.gameObject.SetActive(true);
			mHPProgDown.value = equippedHpRate;
			mHPProgDownNormal.value = equippedHpRate;
			mHPProg.value = perHp;
			mHPGapLabel.color = Color.red;
			mHPGapLabel.text = string.Format("{0} DOWN", hpGap.ToString());
		}
		// The gap is rounded to one decimal before it is tested. A raw difference of 5500 gives
		// "+5.5% UP", while a difference of 40 rounds to 0 and is shown as equal, in white with
		// "-".
		float critGapPercent = costumeCriDamage - equippedCriDamage;
		critGapPercent *= 0.01f;
		critGapPercent = Mathf.Round(critGapPercent);
		critGapPercent *= 0.1f;
		if (critGapPercent == 0f)
		{
			mCriticalDamageLabel.color = Color.white;
			mCriticalProg.value = equippedCritRate;
			mCriticalGapDamageLabel.color = Color.white;
			mCriticalGapDamageLabel.text = "-";
		}
		else if (0f < critGapPercent)
		{
			mCriticalDamageLabel.color = Color.green;
			mCriticalProgUp.gameObject.SetActive(true);
			mCriticalProgUpNormal.gameObject.SetActive(true);
			mCriticalProgUp.value = perCriticalDamage;
			mCriticalProgUpNormal.value = perCriticalDamage;
			mCriticalProg.value = equippedCritRate;
			mCriticalGapDamageLabel.color = Color.green;
			mCriticalGapDamageLabel.text = string.Format("+{0}% UP", critGapPercent);
		}
		else
		{
			mCriticalDamageLabel.color = Color.red;
			mCriticalProgDown.gameObject.SetActive(true);
			mCriticalProgDownNormal.gameObject.SetActive(true);
			mCriticalProgDown.value = equippedCritRate;
			mCriticalProgDownNormal.value = equippedCritRate;
			mCriticalProg.value = perCriticalDamage;
			mCriticalGapDamageLabel.color = Color.red;
			mCriticalGapDamageLabel.text = string.Format("{0}% DOWN", critGapPercent);
		}
	}

	public void changeAnimation()
	{
		// The index is advanced before the bounds check, so with 3 animations the sequence is 1,
		// 2, 0, 1 and so on. If the count is 0 or less, the index is reset to 0 every time.
		if (++iAnimantion >= charController.GetCharAnimationCount())
		{
			iAnimantion = 0;
		}
		charController.ChangeCharAnimationByIndex(iAnimantion);
	}

	public void OnClickLevelUpBtn()
	{
		// The popup object is activated before Set is called, so Set runs on an active object. The
		// popup also receives this instance along with the race code and costumeIndex.
		mLevelUpPopup.gameObject.SetActive(true);
		mLevelUpPopup.Set(mRaceCode, costumeIndex, this);
	}

	private void OnCompleteLevelup()
	{
	}

	public void OnClickEquipBtn()
	{
	}

	private void OnCompleteEquipCostume()
	{
	}

	private void PlayWinning()
	{
		// Plays the character controller's Winning animation.
		charController.Winning();
	}

	private void OnErrorEquipCostume(string code, string message)
	{
		Debug.Log("OnErrorEquipCostume");
		// The server error code becomes part of a string key, and the message argument is not
		// shown. The warning popup has a single OK choice and passes null for both callbacks.
		SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(string.Format("servererror_{0}", code), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup, null, null);
	}

	private void SetStringInit()
	{
		// The race title key is built from mRaceCode, so mRaceCode must be set before this runs.
		string stringId = $"Character_CostumePopUp_Area_Character_{mRaceCode}_Text_Title";
		raceName.text = LFMasterData.GetString(stringId);
		strAttack.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Text_Stat_Attack");
		strHp.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Text_Stat_HP");
		strCri.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Text_Stat_Critical");
	}

	private void SetStringOnChangeCostume()
	{
		// Needs currentCostume to be set. Its Code picks both the name key and the costumeData
		// entry used below.
		string stringId = $"Character_CostumePopUp_Area_Info_Text_CostumeName_{currentCostume.Code}";
		costumeName.text = LFMasterData.GetString(stringId);
		strEvolution.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Evolve_Possible");
		strLevelup.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Reinforce_Possible");
		strEquip.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Wear_Possible");
		// The charge-attack title and description keys come from the costume's chargecode, the
		// active-skill keys come from the race code, and the costume-option text always uses the
		// "None" keys.
		string chargecode = LFMasterData.Instance.costumeData[currentCostume.Code].chargecode;
		strTitleChargeAttack.text = LFMasterData.GetString($"Character_CostumePopUp_Area_Info_ChargeAttack_{chargecode}_Title");
		strTitleActiveSkill.text = LFMasterData.GetString($"Character_CostumePopUp_Area_Info_ActiveSkill_{mRaceCode}_Title");
		strTitleCostumeOption.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_CostumeSkill_None_Title");
		strDescChargeAttack.text = LFMasterData.GetString($"Character_CostumePopUp_Area_Info_ChargeAttack_{chargecode}_Description");
		strDescActiveSkill.text = LFMasterData.GetString($"Character_CostumePopUp_Area_Info_ActiveSkill_{mRaceCode}_Description");
		strDescCostumeOption.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_CostumeSkill_None_Description");
	}
}
