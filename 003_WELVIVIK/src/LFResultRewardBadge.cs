/*
 * Fills one reward row: a title chosen by reward type and the reward's badge count.
 */
using UnityEngine;

public class LFResultRewardBadge : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel countLabel;

	public void Init(LFResultReward reward)
	{
		switch(reward.type)
		{
			case LFResultData.RewardType.WIN:
				titleLabel.text = LFMasterData.GetString("Result_Reward_Text_WIN");
				break;


			case LFResultData.RewardType.LOSE:
				titleLabel.text = LFMasterData.GetString("Result_Reward_Text_LOSE");
				break;


			case LFResultData.RewardType.RANK:
				// The localized grade string is used as a format, with the rank in slot {0}.
				titleLabel.text = string.Format(LFMasterData.GetString("Result_Reward_Text_GRADE"), reward.rank);
				break;


			case LFResultData.RewardType.MOM:
				titleLabel.text = LFMasterData.GetString("Result_Reward_Text_MOM");
				break;
			
			
			case LFResultData.RewardType.CARD:
				LFDBcard cardData = LFMasterData.Instance.cardData[reward.cardcode];
				// Looks up the card by its code, then joins its localized name directly to the
				// card suffix string.
				titleLabel.text = string.Format("{0}{1}", LFMasterData.GetString(cardData.name), LFMasterData.GetString("Result_Reward_Text_Card"));
				break;
		}

		countLabel.text = reward.badge.ToString();
	}
}
