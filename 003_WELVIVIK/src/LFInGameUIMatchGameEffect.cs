/*
 * Plays match-phase effects on an animator and runs a countdown display.
 */
using UnityEngine;

public class LFInGameUIMatchGameEffect : MonoBehaviour {

    public enum TYPE
    {
        NONE = 0,
        BATTLESTART,    // 배틀 스타트
        DEATHMATCH,     // 데스매치
        TIMEUP,         // 시간 종료
        DEATH,          // 사망 (내 상태)
        MATCHOVER,      // 매치 종료
        COUNTDOWN       // 카운트 다운
    }

    public Animator matchAnimator;
    public GameObject countDownEffect;
    public UILabel countDownLabel;

    public void ShowEffect(TYPE type)
    {
        // Any new effect turns the countdown off first, so only COUNTDOWN leaves it on, and NONE
        // just hides it.
        countDownEffect.SetActive(false);

        switch (type)
        {
            case TYPE.BATTLESTART:
                matchAnimator.SetTrigger("BattleStart");
                break;

            case TYPE.DEATHMATCH:
                matchAnimator.SetTrigger("DeathMatch");
                break;

            case TYPE.TIMEUP:
                // TIMEUP fires the same "MatchOver" trigger as MATCHOVER.
                matchAnimator.SetTrigger("MatchOver");
                break;

            case TYPE.DEATH:
                matchAnimator.SetTrigger("Death");
                break;

            case TYPE.MATCHOVER:
                matchAnimator.SetTrigger("MatchOver");
                break;

            case TYPE.COUNTDOWN:
                countDownEffect.SetActive(true);
                break;
        }
    }

    void Update()
    {
        if (countDownEffect.gameObject.activeSelf && LFGameManager.Instance.Rule != null)
        {
            // Remaining time is truncated and clamped to 0..9, e.g. 12.7 shows 9, 3.9 shows 3 and
            // -1 shows 0.
            int cnt = Mathf.Max(0, Mathf.Min(9, (int)LFGameManager.Instance.Rule.GetRemainTime()));
            countDownLabel.text = cnt.ToString();
        }
    }
}
