/*
 * Visuals for the attack pad that LFChargeControlPanel drives. When idle, a pulsing default button
 * is shown. StartMove moves the pad to the touch and hides the button, Moving offsets the inner
 * knob, and FinishMove puts the pad back and restarts the button's tween. Update switches the
 * charging and full-charge effects from the local player's charge percent.
 */
using UnityEngine;

public class LFWelvolinAttackpad : LFControllerBase
{

    public GameObject controller;
    public GameObject attackMover;
    public GameObject defaultAttackBtn;
    public TweenScale defaultAttackBtnTweeener;

    public GameObject chargingEffect;
    public GameObject fullChargeEffect;

    Vector3 touchPos;
    Vector3 initPos;

    public LFPlayer myPlayer;

    void Awake()
    {
    }

    void Start()
    {

        gameObject.SetActive(true);

        // Captured before the pad is hidden, so FinishMove can return it here.
        initPos = controller.transform.position;
        // Removing the handler before adding it keeps a single subscription.
        LFGameManager.Instance.onGameStart -= OnGameStart;
        LFGameManager.Instance.onGameStart += OnGameStart;
        controller.SetActive(false);

        defaultAttackBtn.SetActive(true);
        defaultAttackBtnTweeener.ResetToBeginning();
        defaultAttackBtnTweeener.PlayForward();

    }

    public override void StartMove(Vector3 pos)
    {
        LFTutorialRule rule = LFGameManager.Instance.Rule as LFTutorialRule;
        // After the game starts, the pad stays closed before tutorial chapter 2. Before the game
        // starts it opens normally.
        if (isGameStart && rule != null && (int)rule.tutorialChapter < 2)
        {
            return;
        }
        base.StartMove(pos);
        gameObject.SetActive(true);
        touchPos = pos;
        Vector3 p = UICamera.currentCamera.ScreenToWorldPoint(pos);
        controller.transform.position = p;
        attackMover.transform.position = p;
        controller.SetActive(true);
        defaultAttackBtn.SetActive(false);
    }

    public override void Moving(Vector3 pos)
    {
        base.Moving(pos);
        Vector3 touch = UICamera.currentCamera.ScreenToWorldPoint(pos);
        // The knob offset is the screen delta scaled by 0.15, with a length of min(120, squared
        // length). A delta of (40, 30) gives (6, 4.5), squared length 56.25, so the knob sits at
        // (45, 33.75). A delta of (100, 0) gives (15, 0), squared length 225, so the knob is
        // capped at 120.
        Vector3 diff = (pos - touchPos) * 0.15f;

        float dist = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        float centerMoveDist = Mathf.Min(120, diff.sqrMagnitude);
        Vector3 centerImgDelta = diff.normalized * centerMoveDist;

        dist = Mathf.Atan2(diff.x, diff.y) * Mathf.Rad2Deg;
        if (dist < 0.0f) dist += 360.0f;

        attackMover.transform.localPosition = centerImgDelta;
    }

    public override void FinishMove()
    {
        base.FinishMove();
        attackMover.transform.localPosition = Vector3.zero;
        controller.transform.position = initPos;
        controller.SetActive(false);
        defaultAttackBtn.SetActive(true);
        defaultAttackBtnTweeener.ResetToBeginning();
        defaultAttackBtnTweeener.PlayForward();

    }

    void OnGameStart()
    {
        isGameStart = true;
    }

    void Update()
    {
        if (myPlayer == null)
        {
            myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }
        if (myPlayer == null)
        {
            return;
        }

        // At 0.3 or below no effect is shown, between 0.3 and 1 the charging effect is shown, and
        // at 1 or above the full-charge effect is shown.
        var iner = myPlayer.Controller.GetChargePercent();
        if (iner <= 0.3f)
        {
            chargingEffect.SetActive(false);
            fullChargeEffect.SetActive(false);
        }

        if (iner > 0.3f && iner < 1f)
        {
            chargingEffect.SetActive(true);
            fullChargeEffect.SetActive(false);
        }
        else if (iner >= 1f)
        {
            chargingEffect.SetActive(false);
            fullChargeEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Disabling the pad hides both charge effects.
    /// </summary>
    void OnDisable()
    {
        HideChargeEffect();
    }

    public void HideChargeEffect()
    {
        chargingEffect.SetActive(false);
        fullChargeEffect.SetActive(false);
    }
}
