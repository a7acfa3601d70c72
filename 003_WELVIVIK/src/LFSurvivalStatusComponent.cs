/*
 * Shows one player's survival status: profile icon, hearts for remaining lives, an HP bar with a
 * delayed red damage bar, a dead marker, a watch-mode camera icon and a kill effect. Set must run
 * before ChangeHp, because it stores the max HP that ChangeHp divides by and then fills the bar.
 * Each HP drop starts or retargets a single DOTween tween that drains the red bar behind the main
 * bar, and it also triggers the hit animator.
 */
using UnityEngine;
using DG.Tweening;

public class LFSurvivalStatusComponent : MonoBehaviour
{
    public UISprite mIcon;
    public int mPlayerId = -1;
    public UISprite[] mHeart;
    public UISlider mHpBar;
    public UISlider mHpRedBar;
    public UILabel mHpLabel;
    public GameObject mCamObject;
    public GameObject mDead;

    /// <summary>
    /// Written only by Set and used as the divisor in ChangeHp.
    /// </summary>
    int mMaxHp;

    void Awake()
    {
        // Starts hidden; Set shows it.
        gameObject.SetActive(false);
        mHpRedBar.gameObject.SetActive(false);
        ShowCamIcon(false);
    }

    public void Set(string costumeCode, int maxHp, int playerId, int remainLife, bool isMine)
    {
        mIsMine = isMine;

        gameObject.SetActive(true);

        mMaxHp = maxHp;
        mPlayerId = playerId;
        if(!string.IsNullOrEmpty(costumeCode))
        {
            // Only the text before the first underscore picks the sprite, so a code "abc_02" gives
            // battle_profile_abc.
            var code = costumeCode.Split('_')[0];
            mIcon.spriteName = string.Format("battle_profile_{0}", code);
        }

        mHpBar.value = 1;

        if(mIsMine)
        {
            var player = LFGameManager.Instance.ActorManager.GetPlayerById(playerId);
        }

        // Heart i shows when i < remainLife: with 2 lives and 3 hearts, hearts 0 and 1 show. Lives
        // beyond the array length simply show all hearts.
        for(int i=0; i<mHeart.Length; i++)
        {
            bool isEnabled = i < remainLife ? true : false;
            mHeart[i].gameObject.SetActive(isEnabled);
        }

        if (remainLife <= 0)
        {
            G.LFGUtil.SetGray(mIcon);
            mDead.SetActive(true);
        }
        else
        {
            G.LFGUtil.UnsetGray(mIcon);
            mDead.SetActive(false);
        }

        // Ends with a full bar. The bar was just set to 1, so a ratio of 1 is not a drop and no
        // red-bar tween starts.
        ChangeHp(mMaxHp);
    }

    /// <summary>
    /// The ratio is curHp/mMaxHp, e.g. 30/120 = 0.25. Only a fall below the current bar value
    /// animates: the red bar tweens from the old value down to the ratio over 0.5 s after a 0.2 s
    /// delay, then hides. A hit during a running tween retargets that tween from the red bar's
    /// current value instead of starting a second one. Increases just move the bar.
    /// </summary>
    public void ChangeHp(int curHp)
    {
        float ratio = (float)curHp / (float)mMaxHp;
        float old = mHpBar.value;
        if (ratio < old)
        {
            mHpRedBar.gameObject.SetActive(true);

            if(hitBarTween != null)
            {
                hitBarTween.ChangeValues(mHpRedBar.value, ratio, 0.5f);
            }
            else
            {
                hitBarTween = DOTween.To(x =>
                {
                    mHpRedBar.value = x;
                }
                , old, ratio, 0.5f).SetDelay(0.2f)
                .OnComplete(()=>
                {
                    mHpRedBar.gameObject.SetActive(false);
                    // Clearing the field lets the next hit start a fresh tween.
                    hitBarTween = null;
                });
            }            

            // Sets the animator's on flag only if it is not already set.
            bool isHitAnimation = hitAnimator.GetBool(LFAnimatorHash.on);
            if (!isHitAnimation)
            {
                hitAnimator.SetBool(LFAnimatorHash.on, true);
            }
        }
        mHpBar.value = ratio;
        mHpLabel.text = string.Format("{0}/{1}", curHp, mMaxHp);

    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            Kill();
        }
    }
    public UIWidget frame;
    public UIWidget killPlusOne;
    /// <summary>
    /// Plays the +1 kill effect: frame and label fade in over 0.5 s and out after 1.5 s, while the
    /// label rises 30 units over 1 s from y 75 (own panel) or 45. All tweens share the id "kill"
    /// plus the player ID, so a repeat call first kills running ones and restarts from zero alpha.
    /// Returns early without a frame.
    /// </summary>
    public void Kill()
    {
        if(!frame)
        {
            return;
        }

        DOTween.Kill(string.Format("kill{0}", mPlayerId));
        frame.alpha = 0f;
        killPlusOne.alpha = 0f;
        killPlusOne.transform.localPosition = mIsMine ? 
            new Vector3(20f, 75f) : new Vector3(20f, 45f);

        DOTween.ToAlpha(() => { return frame.color;}, (Color x) =>
        {
            frame.color = x;
        },1, 0.5f).SetId(string.Format("kill{0}", mPlayerId));

        DOTween.ToAlpha(() => { return frame.color; }, (Color x) =>
        {
            frame.color = x;
        }, 0, 0.5f).SetDelay(1.5f).SetId(string.Format("kill{0}", mPlayerId));

        DOTween.ToAlpha(() => { return killPlusOne.color; }, (Color x) =>
        {
            killPlusOne.color = x;
        }, 1, 0.5f).SetId(string.Format("kill{0}", mPlayerId));

        DOTween.ToAlpha(() => { return killPlusOne.color; }, (Color x) =>
        {
            killPlusOne.color = x;
        }, 0, 0.5f).SetDelay(1.5f).SetId(string.Format("kill{0}", mPlayerId));

        killPlusOne.transform.
            DOLocalMoveY(mIsMine ? 105f : 75f, 1f).SetId(string.Format("kill{0}", mPlayerId));
    }
    public Animator hitAnimator;
    private Tweener hitBarTween;
    private bool mIsMine;

    /// <summary>
    /// No-op when no camera object is assigned.
    /// </summary>
    public void ShowCamIcon(bool tf)
    {
        if(!mCamObject)
        {
            return;
        }
        mCamObject.gameObject.SetActive(tf);
    }
}
