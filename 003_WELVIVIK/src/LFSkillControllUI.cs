/*
 * Shows the local player's skill button during a match. Each frame, Update checks watch mode, the
 * tutorial chapter, game start, player death and the skill data to decide whether the control is
 * hidden. Otherwise UpdateSkillPanel draws the charge as a fill bar and percentage, and once fully
 * charged switches to the ready state with a sound, an animator flag and scale tweens. The
 * controls are grayed while status effects forbid using the skill.
 */
using UnityEngine;
using LFExtensionMethods;
using G;

public class LFSkillControllUI : MonoBehaviour
{
    public GameObject skillBtn = null;
    public UISprite skillProgressBar = null;
    public UISprite activeBtnSprite = null;
    public UISprite skillBack = null;
    public UILabel skillRemainLabel = null;

    private LFPlayer myplayer = null;

    private bool btnanim = false;

    public Animator buttonAnimator;
    public AudioSource audioSource;


    #region override function

    void Awake()
    {
        LFGameScene gameScene = GetComponentInParent<LFGameScene>();

        if (gameScene != null)
        {
            UIButton btn = skillBtn.GetComponent<UIButton>();
            // Existing click handlers are cleared so the button forwards only to the parent game
            // scene's OnClickSkill; without a parent LFGameScene the button keeps the handlers it
            // had.
            btn.onClick.Clear();
            btn.onClick.Add(new EventDelegate(() =>
            {
                gameScene.OnClickSkill();
            }));
        }
    }

    void Update()
    {
        if (LFGameManager.isWatchMode)
        {
            UpdateSkillPanelWithWatchMode();
            return;
        }


        // In a tutorial, the SKILL chapter shows the control even before the game starts, while
        // earlier chapters, or a tutorial game that has not started, hide it. Outside tutorials
        // the control stays hidden until the game starts.
        LFTutorialRule rule = LFGameManager.Instance.Rule as LFTutorialRule;
        if (rule != null)
        {
            if (rule.tutorialChapter == LFTutorialRule.eTutorialChapter.SKILL)
            {
                // 스킬 튜토리얼은 실행합니다.
            }
            else if (!LFGameManager.Instance.isGameStart || (rule != null && rule.tutorialChapter < LFTutorialRule.eTutorialChapter.SKILL))
            {
                SkillControllDeactive();
                return;
            }
        }
        else if (!LFGameManager.Instance.isGameStart)
        {
            SkillControllDeactive();
            return;
        }

        // The player is looked up each frame until found, then cached for later frames.
        if (myplayer == null)
            myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer();

        skillBtn.SetActiveSafe(true);

        if (myplayer == null || myplayer.statusEffectManager.CurrentDie())
        {
            SkillControllDeactive();
            return;
        }
        LFSkillBase skill = myplayer.skill;
        // A missing skill, or one with no positive maximum value, means no skill control is shown.
        if (skill == null || skill.GetMaxSkillValue() <= 0)
        {
            SkillControllDeactive();
            return;
        }

        UpdateSkillPanel(skill.GetRemainSkillUse(), skill.RemainSkillTime);

        if (!myplayer.statusEffectManager.AbleUseSkill(myplayer.raceName))
        {
            G.LFGUtil.SetGray(skillProgressBar);
            G.LFGUtil.SetGray(activeBtnSprite);
            G.LFGUtil.SetGray(skillBack);
            G.LFGUtil.SetGray(skillRemainLabel);
        }
        else
        {
            G.LFGUtil.UnsetGray(skillProgressBar);
            G.LFGUtil.UnsetGray(activeBtnSprite);
            G.LFGUtil.UnsetGray(skillBack);
            G.LFGUtil.UnsetGray(skillRemainLabel);
        }
    }
    #endregion

    #region instance function
    void SkillControllDeactive()
    {
        skillBtn.SetActiveSafe(false);
        skillProgressBar.gameObject.SetActiveSafe(false);
        skillRemainLabel.gameObject.SetActiveSafe(false);

        skillBack.enabled = false;
    }

    void UpdateSkillPanelWithWatchMode()
    {
        skillBack.enabled = true;
        // The label shows the watched player's index as a one-based number, with the bar full.
        skillRemainLabel.text = (LFGameManager.Instance.GetWatchPlayerIndex() + 1).ToString();
        skillBack.color = new Color(1f, 1f, 1f, 1f);

        skillBtn.SetActiveSafe(true);

        skillProgressBar.gameObject.SetActiveSafe(true);
        skillProgressBar.fillAmount = 1f;
    }

    void UpdateSkillPanel(float remain, float rtime)
    {
        // remain is the fraction still uncharged, since the bar fills to 1 - remain; ready means
        // nothing is left to charge.
        bool able = (remain <= 0);

        float backalpha = 0.7f;

        if (able)
        {
            backalpha = 1f;

            // The ready sound plays only when hiding the label makes SetActiveSafe return true and
            // an AudioSource is assigned.
            bool diffbefore = skillRemainLabel.gameObject.SetActiveSafe(false);
            if (diffbefore && audioSource)
            {
                audioSource.Play();
            }
            activeBtnSprite.gameObject.SetActiveSafe(true);
        }
        else {
            skillRemainLabel.gameObject.SetActiveSafe(true);
            activeBtnSprite.gameObject.SetActiveSafe(false);
        }

        // btnanim remembers the tweens' state, so SetBtnAnim runs only when readiness changes.
        if (able && !btnanim)
        {
            btnanim = true;
            SetBtnAnim(true);
        }
        else if (!able && btnanim)
        {
            btnanim = false;
            SetBtnAnim(false);
        }

        skillBack.enabled = true;
        // Percentage charged, capped at 99 so that 100 never shows. Example: remain 0.25 gives
        // 75%, and remain 0.004 gives 99.6, truncated to 99%.
        skillRemainLabel.text = Mathf.Min(99, (int)(100 * (1 - remain))).ToString() + "%";
        // The background is dimmed to 0.7 alpha while charging and is fully opaque when ready.
        skillBack.color = new Color(1f, 1f, 1f, backalpha);

        skillBtn.SetActiveSafe(true);

        buttonAnimator.SetBool("on", able);
        skillProgressBar.gameObject.SetActiveSafe(true);
        skillProgressBar.fillAmount = 1 - remain;
    }

    void SetBtnAnim(bool bactive)
    {
        // Every TweenScale on the background object is enabled or disabled together.
        TweenScale[] tweens = skillBack.GetComponents<TweenScale>();
        for (int i = 0; i < tweens.Length; ++i)
        {
            if (tweens[i].enabled != bactive)
                tweens[i].enabled = bactive;
        }
    }
    #endregion
}
