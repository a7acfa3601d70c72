/*
 * Result panel showing an outcome sign and up to three player reward cards. Init turns every sign
 * off, enables the one matching battle type and result, and hides the sign root. It then fills
 * card slots in order from rewards whose player is found in the result data. ShowCard lays out the
 * filled cards by count and slides them in one by one, and HideCard slides them out in the same
 * order before hiding the signs. Init must run before ShowCard or HideCard, since both use
 * rewardCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LFResultRewardCardPanel : MonoBehaviour
{
    public LFResultRewardCard[] resultRewardCard;
    public GameObject winSign;
    public GameObject loseSign;
    public GameObject drawSign;
    public GameObject survivalOverSign;
    public GameObject victorySign;
    public GameObject signRoot;

    /// <summary>
    /// Number of filled card slots, 0 to 3. The show and hide coroutines walk exactly this many
    /// slots from index 0.
    /// </summary>
    protected int rewardCount;

    /// <summary>
    /// Static, so it is shared by every panel; ShowCard rewrites all three entries before each use.
    /// </summary>
    static Vector3[] cardPositions = new Vector3[3];

    public void Init(LFResultData resultData, List<LFResultReward> rewards)
    {
        // 사인들 끄시오
        winSign.SetActive(false);
        loseSign.SetActive(false);
        drawSign.SetActive(false);
        survivalOverSign.SetActive(false);
        victorySign.SetActive(false);


        // 팀전인 경우
        if (resultData.mBattleType == LFResultData.BattleType.Teambattle)
        {
            // 승리/패배/무승부 이미지 활성
            switch (resultData.mBattleResult)
            {
                case LFResultData.BattleResult.Win:
                    winSign.SetActive(true);
                    break;


                case LFResultData.BattleResult.Lose:
                    loseSign.SetActive(true);
                    break;


                case LFResultData.BattleResult.Draw:
                    drawSign.SetActive(true);
                    break;
            }
        }
        // 스토리인 경우
        else if (resultData.mBattleType == LFResultData.BattleType.Story)
        {
            switch (resultData.mBattleResult)
            {
                case LFResultData.BattleResult.Win:
                    winSign.SetActive(true);
                    break;



                // In story mode a time-over counts as a loss, and a story draw shows no sign.
                case LFResultData.BattleResult.Lose:
                case LFResultData.BattleResult.TimeOver:
                    loseSign.SetActive(true);
                    break;
            }
        }
        // 생존전인 경우
        else if (resultData.mBattleType == LFResultData.BattleType.Survival)
        {
            // 1등인지 체크.
            if (resultData.mMyRank == 1)
            {
                victorySign.SetActive(true);
            }
            else
            {
                survivalOverSign.SetActive(true);
            }
        }

        signRoot.SetActive(false);

        int i = 0;

        // Needs at least three entries in resultRewardCard.
        for (int j = 0; j < 3; ++j)
        {
            resultRewardCard[j].gameObject.SetActive(false);
        }

        rewardCount = 0;
        for (int j = 0; j < rewards.Count; ++j)
        {
            if (i >= 3)
                break;

            LFResultUserInfo userInfo = resultData.GetUserInfoByUserIdx(rewards[j].userIdx);

            if (userInfo == null)
            {
                // A reward whose player is not found is skipped without using a slot. For example,
                // rewards for players A, an unknown player and B fill slots 0 and 1.
                continue;
            }

            resultRewardCard[i].Init(userInfo, rewards[j]);
            ++i;
            ++rewardCount;
        }

        rewardCount = Mathf.Min(3, rewardCount);
    }

    public void ShowCard()
    {
        signRoot.SetActive(true);

        if (rewardCount == 2)
        {
            cardPositions[0] = new Vector3(-320f, -60f, 0f);
            cardPositions[1] = new Vector3(320f, -60f, 0f);
            cardPositions[2] = new Vector3(0f, -60f, 0f);
        }
        else if (rewardCount == 3)
        {
            cardPositions[0] = new Vector3(-520f, -60f, 0f);
            cardPositions[1] = new Vector3(0f, -60f, 0f);
            cardPositions[2] = new Vector3(520f, -60f, 0f);
        }
        // 보상이 없는경우
        else
        {
            // A single card lands at the center, (0, -60).
            cardPositions[0] = new Vector3(0f, -60f, 0f);
            cardPositions[1] = new Vector3(0f, -60f, 0f);
            cardPositions[2] = new Vector3(0f, -60f, 0f);
        }

        StartCoroutine(ShowCardCo());
    }

    IEnumerator ShowCardCo()
    {
        for (int i = 0; i < rewardCount; ++i)
        {
            resultRewardCard[i].StartShowAnimation(cardPositions[i]);
            // Cards start 0.1 s apart, so with three cards the last begins 0.2 s after the first.
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void HideCard()
    {
        StartCoroutine(HideCardCo());
    }

    IEnumerator HideCardCo()
    {
        for(int i = 0; i < rewardCount; ++i)
        {
            resultRewardCard[i].StartHideAnimation();
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.1f);
        // With three cards, this runs about 0.4 s after HideCard, when the last card, started at
        // 0.2 s, deactivates after its 0.2 s wait.
        signRoot.SetActive(false);
	}
}
