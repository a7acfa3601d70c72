/*
 * Drives the end-of-battle result screen from LFGameManager.resultData. It orders the players so
 * the local one comes first, then picks the panel, animator, sound and 3D characters for story,
 * survival or team battle, and updates per-mode consecutive-loss counters. Timed coroutines then
 * move through the stages: the reward-card panel after 5 seconds (not in survival), then the cards
 * are hidden, the tier change plays and the final reward panel appears. ArrangeResultUserInfo
 * fixes the index layout that Init and ShowPlayerIcon both depend on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LFResultUIScene : MonoBehaviour
{
    public LFResultRTT resultRTT;
    public LFStoryResultPanel storyWinResultPanel;
    public LFStoryResultPanel storyLoseResultPanel;
    public LFSurvivalResultPanel survivalVictoryResultPanel;
    public LFSurvivalResultPanel survivalOverResultPanel;
    public LFTeambattleResultPanel teambattleWinResultPanel;
    public LFTeambattleResultPanel teambattleLoseResultPanel;
    public LFTeambattleResultPanel teambattleDrawResultPanel;
    public LFResultRewardPanel resultRewardPanel;
    public LFResultRewardCardPanel rewardCardPanel;
    public LFResultTierChange resultTierChange;
    public LFResultRewardPoint resultRewardPoint;
    
    /// <summary>
    /// Icon slots for the card stage; team battle fills three of each array, story only the first
    /// three of myteamPlayerIcons.
    /// </summary>
    public LFResultPlayerIcon[] myteamPlayerIcons;
    public LFResultPlayerIcon[] enemyTeamPlayerIcons;

    public Animator iconMomAnimator;
    public Animator loseAnimator;
    public Animator rewardGoldAnimator;
    public Animator rewardPointAnimator;
    public Animator survivalOverAnimator;
    public Animator teamDrawAnimator;
    public Animator teamLoseAnimator;
    public Animator teamWinAnimator;
    public Animator tierAnimator;
    public Animator victoryAnimator;
    public Animator winAnimator;

    bool tierUp;

    /// <summary>
    /// Init runs only when master data is loaded; otherwise Awake only changes the font and builds
    /// nothing.
    /// </summary>
    void Awake()
    {
        Debug.Log("awake : " + LFMasterData.Instance.isLoaded);
        if (LFMasterData.Instance.isLoaded)
        {
            Init();
        }
        else
        {
            LFGameManager.Resource.ChangeFont();
        }
    }

    void Start()
    {
        LFSoundManager.Instance.Play(SoundName.ResultStart);
    }

    /// <summary>
    /// In the arranged list, index 0 is the local player and 1 and 2 are teammates; in team battle,
    /// 3 to 5 are opponents. So story mode needs at least three entries and team battle six.
    /// </summary>
    public void Init()
    {
        LFResultData resultData = LFGameManager.resultData;

        var resultUserInfo = ArrangeResultUserInfo(resultData);

        resultTierChange.Init(resultData.GetTireChange(), resultData.mCurTier);
        resultRewardPoint.Init(resultData.mCurTierPoint, resultData.mOldTierPoint, resultData.mCurTier);

        switch (resultData.mBattleType)
        {
            case LFResultData.BattleType.Story:
                // isWin is also passed as the last argument to each MakeCharacter call below.
                bool isWin = resultData.mBattleResult == LFResultData.BattleResult.Win;

                if (resultData.mBattleResult == LFResultData.BattleResult.Win)
                {
                    winAnimator.SetBool("on", true);
                    LFSoundManager.Instance.Play(SoundName.ResultSTWinMFX);
                    // Arguments go left, center, right, so the local player at index 0 lands in
                    // the center.
                    storyWinResultPanel.Init(isWin, resultUserInfo[1], resultUserInfo[0], resultUserInfo[2]);
                    LFGameManager.Instance.failStoryContinuesCount = 0;
                }
                else
                {
                    loseAnimator.SetBool("on", true);
                    LFSoundManager.Instance.Play(SoundName.ResultSTLoseMFX);
                    storyLoseResultPanel.Init(isWin, resultUserInfo[1], resultUserInfo[0], resultUserInfo[2]);
                    LFGameManager.Instance.failStoryContinuesCount++;
                    // The check uses ==, so the placement request fires on exactly the third loss
                    // in a row; a story win resets the counter to 0.
                    if (LFGameManager.Instance.failStoryContinuesCount == 3)
                    {
                        LFGameManager.Instance.RequestPlacement("FailStory3times");
                    }
                }
                
                // Both delays count from now, so the cards show about 5 seconds before the reward
                // coroutine hides them.
                StartCoroutine(cShowResultRewardCardPanel(resultData, 5f));
                StartCoroutine(cShowResultRewardPanel(resultData, 10f));
                resultRTT.MakeCharacter(resultUserInfo[1].costumeCode, LFResultRTT.Position.Team1Left, isWin);
                resultRTT.MakeCharacter(resultUserInfo[0].costumeCode, LFResultRTT.Position.Team1Center, isWin);
                resultRTT.MakeCharacter(resultUserInfo[2].costumeCode, LFResultRTT.Position.Team1Right, isWin);
                break;
            case LFResultData.BattleType.Survival:

                if (resultData.mMyRank == 1)
                {
                    victoryAnimator.SetBool("on", true);
                    LFSoundManager.Instance.Play(SoundName.ResultSVictoryMFX);
                    // This reads the arranged list, so the local player is shown here.
                    survivalVictoryResultPanel.Init(resultData.mMyRank, resultUserInfo[0]);
                    LFGameManager.Instance.failBattleRoyalContinuesCount = 0;
                }
                else
                {
                    survivalOverAnimator.SetBool("on", true);
                    LFSoundManager.Instance.Play(SoundName.ResultSOverMFX);
                    survivalOverResultPanel.Init(resultData.mMyRank, resultUserInfo[0]);
                    LFGameManager.Instance.failBattleRoyalContinuesCount++;
                    if (LFGameManager.Instance.failBattleRoyalContinuesCount == 3)
                    {
                        LFGameManager.Instance.RequestPlacement("FailSurvival3times");
                    }
                }

                // Survival skips the card stage, so the reward panel comes after 5 seconds and
                // tier points show at once instead of after the cards.
                StartCoroutine(cShowResultRewardPanel(resultData, 5f));

                resultRewardPoint.ShowTierPoint();
                resultRTT.MakeCharacter(resultUserInfo[0].costumeCode, LFResultRTT.Position.Team1Center, true);
                break;
            case LFResultData.BattleType.Teambattle:
                // Draw is the default panel, animator and sound, and both team flags stay false
                // unless the result is Win or Lose.
                Animator animator = teamDrawAnimator;
                LFTeambattleResultPanel tmResultPanel = teambattleDrawResultPanel;
                SoundName soundName = SoundName.ResultDrawMFX;

                bool isResultTeam1 = false;
                bool isResultTeam2 = false;
                
                if (resultData.mBattleResult == LFResultData.BattleResult.Win)
                {
                    animator = teamWinAnimator;
                    tmResultPanel = teambattleWinResultPanel;
                    soundName = SoundName.ResultWinMFX;
                    LFGameManager.Instance.failSquadContinuesCount = 0;
                    isResultTeam1 = true;
                }
                else if (resultData.mBattleResult == LFResultData.BattleResult.Lose)
                {
                    animator = teamLoseAnimator;
                    tmResultPanel = teambattleLoseResultPanel;
                    soundName = SoundName.ResultLoseMFX;
                    LFGameManager.Instance.failSquadContinuesCount++;
                    // Same rule of exactly three losses in a row as story, with a separate counter
                    // for team battles.
                    if (LFGameManager.Instance.failSquadContinuesCount == 3)
                    {
                        LFGameManager.Instance.RequestPlacement("FailTeambattle3times");
                    }
                    isResultTeam2 = true;
                }

                animator.SetBool("on", true);

                LFSoundManager.Instance.Play(soundName);

                // The local team fills the first three labels and the other team the last three,
                // whichever of the win, lose or draw panels was chosen.
                tmResultPanel.Init(
                    resultUserInfo[1],
                    resultUserInfo[0],
                    resultUserInfo[2],

                    resultUserInfo[3],
                    resultUserInfo[4],
                    resultUserInfo[5]);


                StartCoroutine(cShowResultRewardCardPanel(resultData, 5f));
                StartCoroutine(cShowResultRewardPanel(resultData, 10f));
                // Team 1 positions hold the local team and Team 2 the opponents; each side gets
                // its own flag, and both are false on a draw.
                resultRTT.MakeCharacter(resultUserInfo[1].costumeCode, LFResultRTT.Position.Team1Left, isResultTeam1);
                resultRTT.MakeCharacter(resultUserInfo[0].costumeCode, LFResultRTT.Position.Team1Center, isResultTeam1);
                resultRTT.MakeCharacter(resultUserInfo[2].costumeCode, LFResultRTT.Position.Team1Right, isResultTeam1);
                resultRTT.MakeCharacter(resultUserInfo[3].costumeCode, LFResultRTT.Position.Team2Left, isResultTeam2);
                resultRTT.MakeCharacter(resultUserInfo[4].costumeCode, LFResultRTT.Position.Team2Center, isResultTeam2);
                resultRTT.MakeCharacter(resultUserInfo[5].costumeCode, LFResultRTT.Position.Team2Right, isResultTeam2);
                break;
        }
        
        // Runs for every battle type, including survival, whose card panel no timer here ever
        // shows.
        List<LFResultReward> rewardCards = resultData.GetResultByType(LFResultData.RewardType.CARD);
        rewardCardPanel.Init(resultData, rewardCards);
    }

    /// <summary>
    /// Returns the players with the local one first. In team battle, each teammate is inserted at
    /// index 1, so teammates end up in reverse order, and opponents are appended: [E1(B), T1(A),
    /// Me(A), T2(A), E2(B), E3(B)] becomes [Me, T2, T1, E1, E2, E3]. Other modes keep everyone else
    /// in input order.
    /// </summary>
    private List<LFResultUserInfo> ArrangeResultUserInfo(LFResultData resultData)
    {
        List<LFResultUserInfo> result = new List<LFResultUserInfo>();

        if(resultData.mBattleType == LFResultData.BattleType.Teambattle)
        {
            // Team A is only a default for when no entry is marked isMine.
            var team = PunTeams.Team.A;

            // 내 정보가 포함된 팀을 찾아서 연결
            for (int eachUser = 0; eachUser < resultData.mUserInfos.Length; eachUser++)
            {
                if (resultData.mUserInfos[eachUser].isMine)
                {
                    result.Insert(0, resultData.mUserInfos[eachUser]);
                    team = resultData.mUserInfos[eachUser].team;
                    break;
                }
            }

            for (int eachUser = 0; eachUser < resultData.mUserInfos.Length; eachUser++)
            {
                if (resultData.mUserInfos[eachUser].isMine)
                {
                    continue;
                }

                if (resultData.mUserInfos[eachUser].team == team)
                {
                    result.Insert(1, resultData.mUserInfos[eachUser]);
                }
                else
                {
                    result.Add(resultData.mUserInfos[eachUser]);
                }
            }

            return result;
        }
        else
        {
            for (int eachUser = 0; eachUser < resultData.mUserInfos.Length; eachUser++)
            {
                if (resultData.mUserInfos[eachUser].isMine)
                {
                    result.Insert(0, resultData.mUserInfos[eachUser]);
                }
                else
                {
                    result.Add(resultData.mUserInfos[eachUser]);
                }
            }
        }

        return result;
    }

#region 보상 카드 보여주는 곳
    /// <summary>
    /// Tier points appear only after the card panel is built.
    /// </summary>
    IEnumerator cShowResultRewardCardPanel(LFResultData resultData, float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowResultRewardCardPanel(resultData);
        resultRewardPoint.ShowTierPoint();
    }

    /// <summary>
    /// Switches from the battle result to the card stage. It plays the result music, and rebuilds
    /// the 3D characters from the first three card rewards at Team1Left, Center and Right in reward
    /// order. It then turns off the story and team-battle result animators and shows the player
    /// icons.
    /// </summary>
    void ShowResultRewardCardPanel(LFResultData resultData)
    {
        LFBGM.Play("RM_result_BGM", true, true);
        LFSoundManager.Instance.Play(SoundName.ResultRewardCard);

        resultRTT.Clear();

        List<LFResultReward> rewardCards = resultData.GetResultByType(LFResultData.RewardType.CARD);

        if (rewardCards.Count > 0)
        {
            resultRTT.MakeCharacter(resultData.GetCostumeCode(rewardCards[0].userIdx), LFResultRTT.Position.Team1Left, true);
        }

        if (rewardCards.Count > 1)
        {
            resultRTT.MakeCharacter(resultData.GetCostumeCode(rewardCards[1].userIdx), LFResultRTT.Position.Team1Center, true);
        }

        if (rewardCards.Count > 2)
        {
            resultRTT.MakeCharacter(resultData.GetCostumeCode(rewardCards[2].userIdx), LFResultRTT.Position.Team1Right, true);
        }

        teamLoseAnimator.SetBool("on", false);
        teamWinAnimator.SetBool("on", false);
        teamDrawAnimator.SetBool("on", false);
        winAnimator.SetBool("on", false);
        loseAnimator.SetBool("on", false);

        rewardCardPanel.ShowCard();

        ShowPlayerIcon();
    }
#endregion

#region 결과 보상 보여주는 곳
    public void HideResultRewardCardPanel()
    {
        rewardCardPanel.HideCard();
    }

    /// <summary>
    /// After the delay, hides the cards, then waits for the tier animation coroutine to finish
    /// before the final reward panel appears.
    /// </summary>
    IEnumerator cShowResultRewardPanel(LFResultData resultData, float delay)
    {
        yield return new WaitForSeconds(delay);
        HideResultRewardCardPanel();
        yield return StartCoroutine(resultTierChange.ShowTier());
        ShowResultRewardPanel(resultData);
    }
    
    /// <summary>
    /// Only story replays the result music here. The survival animators are turned off here, since
    /// the card stage leaves them on. The rewards listed are those of the logged-in user, by its
    /// UserIdx.
    /// </summary>
    public void ShowResultRewardPanel(LFResultData resultData)
    {
        if (resultData.mBattleType == LFResultData.BattleType.Story)
        {
            LFBGM.Play("RM_result_BGM", true, true);
        }

        victoryAnimator.SetBool("on", false);
        survivalOverAnimator.SetBool("on", false);
        LFSoundManager.Instance.Play(SoundName.ResultRewardFinal);
        rewardGoldAnimator.SetBool("on", true);
        var myReward = resultData.GetResultReward(Singleton<LFUserData>.Instance.UserInfoV2.UserIdx);
        resultRewardPanel.Init(resultData, myReward.ToList());
    }
#endregion

    /// <summary>
    /// Story reads mUserInfos in raw order, while team battle uses the arranged list, split at
    /// index 3 into own and enemy icons; survival sets no icons.
    /// </summary>
    void ShowPlayerIcon()
    {
        LFResultData resultData = LFGameManager.resultData;
        List<LFResultUserInfo> resultUserInfo = ArrangeResultUserInfo(resultData);

        switch (resultData.mBattleType)
        {
            case LFResultData.BattleType.Story:
                myteamPlayerIcons[0].Init(resultData.mUserInfos[0]);
                myteamPlayerIcons[1].Init(resultData.mUserInfos[1]);
                myteamPlayerIcons[2].Init(resultData.mUserInfos[2]);
                break;
            case LFResultData.BattleType.Teambattle:
                myteamPlayerIcons[0].Init(resultUserInfo[0]);
                myteamPlayerIcons[1].Init(resultUserInfo[1]);
                myteamPlayerIcons[2].Init(resultUserInfo[2]);
                enemyTeamPlayerIcons[0].Init(resultUserInfo[3]);
                enemyTeamPlayerIcons[1].Init(resultUserInfo[4]);
                enemyTeamPlayerIcons[2].Init(resultUserInfo[5]);
                break;
        }
    }

    IEnumerator cTierUp(int delay)
    {
        yield return new WaitForSeconds(delay);
    }
}
