using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using IO.Swagger.Model;
using UnityEngine;

/// <summary>
/// Costume screen for one race. It compares the costume on display with the equipped one across
/// attack, HP and critical damage, and drives the page dots, the details panel, and the level-up
/// and equip actions.
/// </summary>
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
	private const int max_table_dot = 8;
	private int equipedCostumeIndex;
	private CharacterUIDragChecker dragChecker;
	public Animator showHiddenMenuAnim;
	private const int starMax = 5;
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
	private List<UISprite> costumeScrolls = new List<UISprite>();
	private bool isFirstChangeCharacter = true;

	private void Awake()
	{
		// RDTChar renders the character. On screens taller than 16:9 (height / width above 1.7778)
		// it is scaled up by that excess. For example, at 1080x2340 the ratio is 2.1667, so x and
		// y grow by 2.1667 / 1.7778 ≈ 1.22. Wider screens keep their scale, and z is never
		// changed.
		RDT = base.gameObject.transform.Find("Costume").Find("RDTPanel").Find("RDTChar");
		float num = 1.77777779f;
		float num2 = (float)Screen.height / (float)Screen.width;
		float num3 = num2 / num;
		if (num3 > 1f)
		{
			RDT.localScale = new Vector3(RDT.localScale.x * num3, RDT.localScale.y * num3, RDT.localScale.z);
		}
		lvLabel_head = base.gameObject.transform.Find("Costume_Detail").Find("Top").Find("Level")
			.Find("Level")
			.GetComponent<UILabel>();
		lvLabel_tail = base.gameObject.transform.Find("Costume_Detail").Find("Top").Find("Level")
			.Find("Num")
			.GetComponent<UILabel>();
		UIButton component = base.gameObject.transform.Find("Costume").Find("Btn_X").Find("icon")
			.GetComponent<UIButton>();
		component.onClick.Add(new EventDelegate(OnClickCloseBtn));
		UIButton component2 = base.gameObject.transform.Find("Costume").Find("Indi_Arrow_L").Find("Icon")
			.GetComponent<UIButton>();
		UIButton component3 = base.gameObject.transform.Find("Costume").Find("Indi_Arrow_R").Find("Icon")
			.GetComponent<UIButton>();
		component2.onClick.Add(new EventDelegate(OnClickPrevBtn));
		component3.onClick.Add(new EventDelegate(OnClickNextBtn));
		Transform transform = base.gameObject.transform.Find("Costume_Detail").Find("Middle")
			.Find("Btn")
			.Find("Btn_Equip")
			.Find("icon");
		equipBtn = transform.GetComponent<UIButton>();
		equipBtn.onClick.Add(new EventDelegate(OnClickEquipBtn));
		equipLabel = transform.Find("Label").GetComponent<UILabel>();
		equipDim = transform.Find("Sprite").GetComponent<UISprite>();
		Transform transform2 = base.gameObject.transform.Find("Costume").Find("Indi_Page");
		UISprite component4 = transform2.Find("Normal").GetComponent<UISprite>();
		UISprite component5 = transform2.Find("Select").GetComponent<UISprite>();
		UISprite component6 = transform2.Find("Focus").GetComponent<UISprite>();
		equipedMarker = base.gameObject.transform.Find("Costume").Find("EquipMarker").Find("UnEquiped")
			.Find("Equiped")
			.GetComponent<UISprite>();
		// The page dots are clones of the "Normal" sprite laid out by a runtime UITable under
		// Indi_Page. Exactly 8 are made, matching max_table_dot, so any index into costumeScrolls
		// (such as equipedCostumeIndex) must stay in 0..7.
		m_Table = new GameObject
		{
			name = "TableTmp"
		}.AddComponent<UITable>();
		m_Table.transform.parent = transform2;
		m_Table.transform.localScale = Vector3.one;
		for (int i = 0; i < 8; i++)
		{
			GameObject gameObject = Object.Instantiate(component4.gameObject);
			gameObject.transform.parent = m_Table.transform;
			gameObject.SetActive(true);
			gameObject.transform.localScale = Vector3.one;
			costumeScrolls.Add(gameObject.GetComponent<UISprite>());
		}
		// This is the horizontal gap between dots. It is set after the children are added, and
		// UITable applies it on its next layout pass.
		m_Table.padding.x = 10f;
		// This is a full-area collider with CharacterUIDragChecker, used to catch drags over the
		// character. The UISprite at depth 13 lets NGUI order its collider against the other
		// widgets.
		GameObject gameObject3 = new GameObject();
		gameObject3.name = "DragCheckerTmp";
		gameObject3.transform.parent = base.transform;
		gameObject3.transform.localPosition = new Vector3(-3f, 190f);
		gameObject3.transform.localScale = Vector3.one;
		BoxCollider boxCollider = gameObject3.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(708f, 983f);
		boxCollider.center = new Vector3(-1f, 31f);
		dragChecker = gameObject3.AddComponent<CharacterUIDragChecker>();
		UISprite uISprite = gameObject3.AddComponent<UISprite>();
		uISprite.depth = 13;
		UIButton component7 = base.gameObject.transform.Find("Costume_Detail").Find("Btn_Up").GetComponent<UIButton>();
		component7.onClick.Add(new EventDelegate(OnClickHiddenUpBtn));
		showHiddenMenuAnim = base.gameObject.transform.Find("Costume_Detail").GetComponent<Animator>();
		UIButton component8 = base.gameObject.transform.Find("Costume_Detail").Find("Middle")
			.Find("Btn")
			.Find("Btn_LevelUp")
			.Find("icon")
			.GetComponent<UIButton>();
		component8.onClick.Add(new EventDelegate(OnClickLevelUpBtn));
		// The level-up popup is a sibling of this screen, so the parent must contain
		// "Popup_LevelUp". The component is added here, so this runs once per Awake.
		mLevelUpPopup = base.transform.parent.Find("Popup_LevelUp").gameObject.AddComponent<LFPopupLevelUpCostume>();
		Transform transform3 = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("Attack")
			.Find("Guage_BG");
		mAttackLabel = transform3.Find("Label").GetComponent<UILabel>();
		Transform transform4 = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("HP")
			.Find("Guage_BG");
		mHPLabel = transform4.Find("Label").GetComponent<UILabel>();
		Transform transform5 = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("Cri")
			.Find("Guage_BG");
		mCriticalDamageLabel = transform5.Find("Label").GetComponent<UILabel>();
		Transform transform6 = transform3.Find("LabelChange");
		mAttackGapLabel = transform6.GetComponent<UILabel>();
		Transform transform7 = transform4.Find("LabelChange");
		mHPGapLabel = transform7.GetComponent<UILabel>();
		Transform transform8 = transform5.Find("LabelChange");
		mCriticalGapDamageLabel = transform8.GetComponent<UILabel>();
		Transform transform9 = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State");
		Transform transform10 = transform9.Find("Attack").Find("Guage_BG");
		Transform transform11 = transform10.Find("Guage");
		mAttackProg = transform11.GetComponent<UIProgressBar>();
		mAttackProg.foregroundWidget = transform11.GetComponent<UISprite>();
		Transform transform12 = transform10.Find("Guage_Up");
		mAttackProgUp = transform12.GetComponent<UIProgressBar>();
		mAttackProgUp.foregroundWidget = transform12.gameObject.GetComponent<UISprite>();
		Transform transform13 = transform10.Find("Guage_Up").Find("Guage");
		mAttackProgUpNormal = transform13.GetComponent<UIProgressBar>();
		mAttackProgUpNormal.foregroundWidget = transform13.GetComponent<UISprite>();
		Transform transform14 = transform10.Find("Guage_Down");
		mAttackProgDown = transform14.GetComponent<UIProgressBar>();
		mAttackProgDown.foregroundWidget = transform14.GetComponent<UISprite>();
		Transform transform15 = transform10.Find("Guage_Down").Find("Guage");
		mAttackProgDownNormal = transform15.GetComponent<UIProgressBar>();
		mAttackProgDownNormal.foregroundWidget = transform15.GetComponent<UISprite>();
		Transform transform16 = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("HP")
			.Find("Guage_BG");
		Transform transform17 = transform16.Find("Guage");
		mHPProg = transform17.GetComponent<UIProgressBar>();
		mHPProg.foregroundWidget = transform17.GetComponent<UISprite>();
		Transform transform18 = transform16.Find("Guage_Up");
		mHPProgUp = transform18.GetComponent<UIProgressBar>();
		mHPProgUp.foregroundWidget = transform18.gameObject.GetComponent<UISprite>();
		Transform transform19 = transform16.Find("Guage_Up").Find("Guage");
		mHPProgUpNormal = transform19.GetComponent<UIProgressBar>();
		mHPProgUpNormal.foregroundWidget = transform19.GetComponent<UISprite>();
		Transform transform20 = transform16.Find("Guage_Down");
		mHPProgDown = transform20.GetComponent<UIProgressBar>();
		mHPProgDown.foregroundWidget = transform20.GetComponent<UISprite>();
		Transform transform21 = transform16.Find("Guage_Down").Find("Guage");
		mHPProgDownNormal = transform21.GetComponent<UIProgressBar>();
		mHPProgDownNormal.foregroundWidget = transform21.GetComponent<UISprite>();
		Transform transform22 = base.gameObject.transform.Find("Costume_Detail").Find("Middle").Find("State")
			.Find("Cri")
			.Find("Guage_BG");
		Transform transform23 = transform22.Find("Guage");
		mCriticalProg = transform23.GetComponent<UIProgressBar>();
		mCriticalProg.foregroundWidget = transform23.GetComponent<UISprite>();
		Transform transform24 = transform22.Find("Guage_Up");
		mCriticalProgUp = transform24.GetComponent<UIProgressBar>();
		mCriticalProgUp.foregroundWidget = transform24.gameObject.GetComponent<UISprite>();
		Transform transform25 = transform22.Find("Guage_Up").Find("Guage");
		mCriticalProgUpNormal = transform25.GetComponent<UIProgressBar>();
		mCriticalProgUpNormal.foregroundWidget = transform25.GetComponent<UISprite>();
		Transform transform26 = transform22.Find("Guage_Down");
		mCriticalProgDown = transform26.GetComponent<UIProgressBar>();
		mCriticalProgDown.foregroundWidget = transform26.GetComponent<UISprite>();
		Transform transform27 = transform22.Find("Guage_Down").Find("Guage");
		mCriticalProgDownNormal = transform27.GetComponent<UIProgressBar>();
		mCriticalProgDownNormal.foregroundWidget = transform27.GetComponent<UISprite>();
		// These six tweens pulse the gain and loss overlays forever: alpha goes from 1 to 0.37 and
		// back (Yoyo, -1 loops). Gains take 0.45 s with InSine and losses take 0.55 s with
		// OutCubic. Hiding an overlay does not stop its tween.
		UISprite sprAttack = mAttackProgUp.GetComponent<UISprite>();
		UISprite sprHP = mHPProgUp.GetComponent<UISprite>();
		UISprite sprCri = mCriticalProgUp.GetComponent<UISprite>();
		UISprite sprAttackDown = mAttackProgDown.GetComponent<UISprite>();
		UISprite sprHPDown = mHPProgDown.GetComponent<UISprite>();
		UISprite sprCriDown = mCriticalProgDown.GetComponent<UISprite>();
		float transTime = 0.37f;
		float transDelay = 0.45f;
		float transDelayDown = 0.55f;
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

	/// <summary>
	/// Rebuilds the screen from the last race code passed to Set.
	/// </summary>
	public void ResetData()
	{
		Set(mRaceCode);
	}

	public void Set(string raceCode)
	{
	}

	/// <summary>
	/// Waits until the end of the frame before marking the equipped costume's dot. This way the
	/// select sprite, full white colour and pixel-perfect size are applied after the dots have been
	/// set up in the same frame.
	/// </summary>
	private IEnumerator EndOfFrame(int costumeIndex_)
	{
		yield return new WaitForEndOfFrame();
		costumeScrolls[equipedCostumeIndex].spriteName = "costume_page_select";
		costumeScrolls[equipedCostumeIndex].color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		costumeScrolls[equipedCostumeIndex].MakePixelPerfect();
	}

	/// <summary>
	/// Turns the character panel's colliders back on before closing. The reference is cleared so a
	/// later close does not touch that panel again.
	/// </summary>
	private void OnClickCloseBtn()
	{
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

	/// <summary>
	/// Flips the "open" bool on the details animator. The up and down arrows are then matched to
	/// the new state, so exactly one of them is shown.
	/// </summary>
	private void OnClickHiddenUpBtn()
	{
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
	/// Shows the stats of costumeInfo against the equipped costume. Both sets come from
	/// LFMasterData for the same race and, for HP, the same character level. Labels show the raw
	/// values, and bars are normalised to fixed maxima.
	/// </summary>
	private void setProgressbar(CostumeInfo costumeInfo)
	{
		int attackVal = LFMasterData.Instance.GetAttackVal(mRaceCode, costumeInfo.Code, costumeInfo.Grade, costumeInfo.Lv);
		int hp = LFMasterData.Instance.GetHp(mRaceCode, mSelectedRace.Level, costumeInfo.Code, costumeInfo.Lv, costumeInfo.Grade);
		int costumeCriDamage = LFMasterData.Instance.GetCriDamage(mRaceCode, costumeInfo.Code, costumeInfo.Grade, costumeInfo.Lv);
		mAttackLabel.text = attackVal.ToString();
		mHPLabel.text = hp.ToString();
		// Critical damage is held scaled up. It is turned into a percent with one decimal place:
		// 250000 × 0.01 = 2500, which rounds to 2500, and × 0.1 gives 250.0%.
		float num = (float)costumeCriDamage * 0.01f;
		num = Mathf.Round(num);
		num *= 0.1f;
		mCriticalDamageLabel.text = string.Format("{0}%", num.ToString());
		// After the label is written, only the part above 100% is kept for the bar. For example,
		// 250% becomes 150.
		num -= 100f;
		int maxLevel = LFMasterData.Instance.GetMaxLevel();
		int maxLv = LFMasterData.Instance.GetMaxLevelCostume(mSelectedRace.EquipedCostume.Code);
		// These are the bar maxima: attack 2000, HP 18000, and 150 points of critical damage above
		// 100%. So attack 1000 fills 0.5 of the bar and HP 9000 fills 0.5.
		float num2 = 2000f;
		float num3 = 18000f;
		float num4 = 150f;
		int attackVal2 = LFMasterData.Instance.GetAttackVal(mRaceCode, mSelectedRace.EquipedCostume.Code, mSelectedRace.EquipedCostume.Grade, mSelectedRace.EquipedCostume.Lv);
		int hp2 = LFMasterData.Instance.GetHp(mRaceCode, mSelectedRace.Level, mSelectedRace.EquipedCostume.Code, mSelectedRace.EquipedCostume.Lv, mSelectedRace.EquipedCostume.Grade);
		int costumeCriDamage2 = LFMasterData.Instance.GetCriDamage(mRaceCode, mSelectedRace.EquipedCostume.Code, mSelectedRace.EquipedCostume.Grade, mSelectedRace.EquipedCostume.Lv);
		float num5 = (float)attackVal2 / num2;
		float num6 = (float)hp2 / num3;
		// The equipped critical value uses the same scale without rounding: 250000 × 0.001 − 100 =
		// 150, and 150 / 150 = 1.0 bar.
		float num7 = (float)costumeCriDamage2 * 0.001f - 100f;
		num7 /= num4;
		float num8 = (float)costumeCriDamage2 * 0.01f;
		float num9 = Mathf.Round(num8);
		float num10 = num9 * 0.1f;
		float num11 = (float)attackVal / num2;
		float num12 = (float)hp / num3;
		float num13 = num / num4;
		Debug.Log("perAttackVal:" + num11);
		Debug.Log("perHP:" + num12);
		Debug.Log("perCriticalDamage:" + num13);
		Debug.Log("criticalDamageEquiped:" + costumeCriDamage2);
		Debug.Log("criticalDamageMax:" + num4);
		Debug.Log("equipedRateCri:" + num7);
		// Every gain and loss overlay is hidden first, so at most one of up or down per stat is
		// visible after this call.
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
		// With a gain, the base bar shows the equipped value and the up overlay shows the new,
		// larger one. With a loss, the down overlay shows the equipped value and the base bar
		// shows the new, smaller one. Either way the base bar shows the lower of the two.
		int num14 = attackVal - attackVal2;
		if (num14 == 0)
		{
			mAttackLabel.color = Color.white;
			mAttackProg.value = num5;
			mAttackGapLabel.color = Color.white;
			mAttackGapLabel.text = "-";
		}
		else if (0 < num14)
		{
			mAttackLabel.color = Color.green;
			mAttackProgUp.gameObject.SetActive(true);
			mAttackProgUpNormal.gameObject.SetActive(true);
			mAttackProgUp.value = num11;
			mAttackProgUpNormal.value = num11;
			mAttackProg.value = num5;
			mAttackGapLabel.color = Color.green;
			// A positive gap gets an explicit "+". A negative gap already carries its own minus
			// sign in the DOWN text.
			mAttackGapLabel.text = string.Format("+{0} UP", num14.ToString());
		}
		else
		{
			mAttackLabel.color = Color.red;
			mAttackProgDown.gameObject.SetActive(true);
			mAttackProgDownNormal.gameObject.SetActive(true);
			mAttackProgDown.value = num5;
			mAttackProgDownNormal.value = num5;
			mAttackProg.value = num11;
			mAttackGapLabel.color = Color.red;
			mAttackGapLabel.text = string.Format("{0} DOWN", num14.ToString());
		}
		int num15 = hp - hp2;
		if (num15 == 0)
		{
			mHPLabel.color = Color.white;
			mHPProg.value = num6;
			mHPGapLabel.color = Color.white;
			mHPGapLabel.text = "-";
		}
		else if (0 < num15)
		{
			mHPLabel.color = Color.green;
			mHPProgUp.gameObject.SetActive(true);
			mHPProgUpNormal.gameObject.SetActive(true);
			mHPProgUp.value = num12;
			mHPProgUpNormal.value = num12;
			mHPProg.value = num6;
			mHPGapLabel.color = Color.green;
			mHPGapLabel.text = string.Format("+{0} UP", num15.ToString());
		}
		else
		{
			mHPLabel.color = Color.red;
			mHPProgDown.gameObject.SetActive(true);
			mHPProgDownNormal.gameObject.SetActive(true);
			mHPProgDown.value = num6;
			mHPProgDownNormal.value = num6;
			mHPProg.value = num12;
			mHPGapLabel.color = Color.red;
			mHPGapLabel.text = string.Format("{0} DOWN", num15.ToString());
		}
		// The critical gap is rounded to 0.1% in the same way as the label. A difference that
		// rounds to 0.0% counts as no change and shows "-".
		float num16 = costumeCriDamage - costumeCriDamage2;
		num16 *= 0.01f;
		num16 = Mathf.Round(num16);
		num16 *= 0.1f;
		float num17 = num16;
		if (num17 == 0f)
		{
			mCriticalDamageLabel.color = Color.white;
			mCriticalProg.value = num7;
			mCriticalGapDamageLabel.color = Color.white;
			mCriticalGapDamageLabel.text = "-";
		}
		else if (0f < num17)
		{
			mCriticalDamageLabel.color = Color.green;
			mCriticalProgUp.gameObject.SetActive(true);
			mCriticalProgUpNormal.gameObject.SetActive(true);
			mCriticalProgUp.value = num13;
			mCriticalProgUpNormal.value = num13;
			mCriticalProg.value = num7;
			mCriticalGapDamageLabel.color = Color.green;
			mCriticalGapDamageLabel.text = string.Format("+{0}% UP", num17);
		}
		else
		{
			mCriticalDamageLabel.color = Color.red;
			mCriticalProgDown.gameObject.SetActive(true);
			mCriticalProgDownNormal.gameObject.SetActive(true);
			mCriticalProgDown.value = num7;
			mCriticalProgDownNormal.value = num7;
			mCriticalProg.value = num13;
			mCriticalGapDamageLabel.color = Color.red;
			mCriticalGapDamageLabel.text = string.Format("{0}% DOWN", num17);
		}
	}

	/// <summary>
	/// Steps to the next character animation, wrapping the counter back to 0 once it reaches the
	/// controller's animation count.
	/// </summary>
	public void changeAnimation()
	{
		if (++iAnimantion >= charController.GetCharAnimationCount())
		{
			iAnimantion = 0;
		}
		charController.ChangeCharAnimationByIndex(iAnimantion);
	}

	/// <summary>
	/// The popup is activated before Set, so it is active when it receives the race, the costume
	/// index and this screen.
	/// </summary>
	public void OnClickLevelUpBtn()
	{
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
		charController.Winning();
	}

	/// <summary>
	/// The server error code is turned into the localisation key "servererror_{code}" and shown as
	/// a warning with an OK button. The message text is only used for logging, which here logs just
	/// the method name.
	/// </summary>
	private void OnErrorEquipCostume(string code, string message)
	{
		Debug.Log("OnErrorEquipCostume");
		SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(string.Format("servererror_{0}", code), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup, null, null);
	}

	private void SetStringInit()
	{
		// Localisation keys are built from the race code. A key that is missing gives whatever
		// LFMasterData.GetString returns for it.
		string stringId = $"Character_CostumePopUp_Area_Character_{mRaceCode}_Text_Title";
		raceName.text = LFMasterData.GetString(stringId);
		strAttack.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Text_Stat_Attack");
		strHp.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Text_Stat_HP");
		strCri.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Text_Stat_Critical");
	}

	private void SetStringOnChangeCostume()
	{
		string stringId = $"Character_CostumePopUp_Area_Info_Text_CostumeName_{currentCostume.Code}";
		costumeName.text = LFMasterData.GetString(stringId);
		strEvolution.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Evolve_Possible");
		strLevelup.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Reinforce_Possible");
		strEquip.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Wear_Possible");
		// The charge-attack texts are keyed by the costume's chargecode, so currentCostume.Code
		// must exist in costumeData. The active-skill texts are keyed by race, and the
		// costume-option texts always use the "None" entries.
		string chargecode = LFMasterData.Instance.costumeData[currentCostume.Code].chargecode;
		strTitleChargeAttack.text = LFMasterData.GetString($"Character_CostumePopUp_Area_Info_ChargeAttack_{chargecode}_Title");
		strTitleActiveSkill.text = LFMasterData.GetString($"Character_CostumePopUp_Area_Info_ActiveSkill_{mRaceCode}_Title");
		strTitleCostumeOption.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_CostumeSkill_None_Title");
		strDescChargeAttack.text = LFMasterData.GetString($"Character_CostumePopUp_Area_Info_ChargeAttack_{chargecode}_Description");
		strDescActiveSkill.text = LFMasterData.GetString($"Character_CostumePopUp_Area_Info_ActiveSkill_{mRaceCode}_Description");
		strDescCostumeOption.text = LFMasterData.GetString("Character_CostumePopUp_Area_Info_CostumeSkill_None_Description");
	}
}
