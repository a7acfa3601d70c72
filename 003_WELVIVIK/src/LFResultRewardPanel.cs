/*
 * Final result panel. It lists every reward with its badge count and the total, and shows the
 * outcome sign chosen by the same rules as LFResultRewardCardPanel. Its button returns to the main
 * UI scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFResultRewardPanel : MonoBehaviour {

	public UIButton gotoMainBtn;

	public List<LFResultRewardBadge> rewardBadge;

	public GameObject winSign;
	public GameObject loseSign;
	public GameObject drawSign;
	public GameObject survivalOverSign;
	public GameObject victorySign;

	public UILabel totalCount;


	void Awake () {
		gotoMainBtn.onClick.Add(new EventDelegate(OnClickGotoMainBtn));
	}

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
		else if(resultData.mBattleType == LFResultData.BattleType.Story)
		{
			switch (resultData.mBattleResult)
			{
				case LFResultData.BattleResult.Win:
					winSign.SetActive(true);
					break;



				// A story time-over shows the lose sign, and a story draw shows none.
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

		// All badge rows are hidden first, so rows beyond the reward count stay hidden.
		foreach (var item in rewardBadge)
		{
			item.gameObject.SetActive(false);
		}

		int score = 0;
		
		// Row i shows reward i, so the list needs at least as many rows as there are rewards.
		for (int i = 0; i < rewards.Count; ++i)
		{
			rewardBadge[i].gameObject.SetActive(true);
			rewardBadge[i].Init(rewards[i]);
			// For example, rewards of 10 and 5 badges show a total of 15; with no rewards the
			// total is 0.
			score += rewards[i].badge;
		}

		totalCount.text = score.ToString();
	}

	
	void OnClickGotoMainBtn()
	{
        LFGameManager.Instance.LoadingManager.LoadMainUIScene();
	}
}
