/*
 * One result card for a player who earned a card reward. Init picks the card art and label colors
 * by whether the player is the local user, a teammate or an enemy. It then fills in the nickname,
 * card name, description, reward count and score, and leaves the card inactive. StartShowAnimation
 * slides the card in from the right to a given position, and StartHideAnimation slides it out to
 * the left and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class LFResultRewardCard : MonoBehaviour {
	public UISprite cardImage;
	public UILabel nicknameLabel;
	public UILabel cardnameLabel;
	public UILabel scoreTitleLabel;
	public UILabel scoreValueLabel;
	public UILabel rewardBadgeValueLable;

	public Animator cardAnimator;

	public void Init(LFResultUserInfo userInfo, LFResultReward reward)
	{
		if (userInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}

		LFDBcard cardData = LFMasterData.Instance.cardData[reward.cardcode];

		if (cardData == null)
		{
			gameObject.SetActive(false);
			return;
		}


		// Active only while being set up. Init ends inactive on every path, so the card stays
		// hidden until StartShowAnimation.
		gameObject.SetActive(true);


		// 내카드인 경우
		if (userInfo.isMine)
		{
			cardImage.spriteName = "result_team_card";
			// Color32 takes 0 to 255 byte values.
			nicknameLabel.color = new Color32(144, 231, 53, 255);
			cardnameLabel.color = new Color32(118, 202, 255, 255);
			scoreTitleLabel.color = new Color32(118, 202, 255, 255);
		}
		else
		{
			if (userInfo.isMyTeam)
			{
				cardImage.spriteName = "result_team_card";
				nicknameLabel.color = new Color32(0, 210, 255, 255);
				cardnameLabel.color = new Color32(118, 202, 255, 255);
				scoreTitleLabel.color = new Color32(118, 202, 255, 255);
			}
			else
			{
				cardImage.spriteName = "result_enemy_card";
				nicknameLabel.color = new Color32(255, 151, 88, 255);
				cardnameLabel.color = new Color32(255, 151, 88, 255);
				scoreTitleLabel.color = new Color32(118, 202, 255, 255);
			}
		}

		nicknameLabel.text = userInfo.nickName;
		cardnameLabel.text = LFMasterData.GetString(cardData.name);
		scoreTitleLabel.text = LFMasterData.GetString(cardData.desc);

		rewardBadgeValueLable.text = string.Format("+{0}", cardData.rewardcount);
		scoreValueLabel.text = reward.cardValue.ToString();

		cardAnimator.SetBool("on", false);

		gameObject.SetActive(false);
	}

	public void StartShowAnimation(Vector3 targetPos)
	{
		// Starts off screen to the right. The off-then-on toggle makes the card reappear there
		// before the 0.25 s tween runs.
		gameObject.transform.localPosition = new Vector3(1500f, -60f, 0f);
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		TweenPosition.Begin(gameObject, 0.25f, targetPos);
    }

    public void StartHideAnimation()
    {
        StartCoroutine(HideAnimationCo());
    }

    IEnumerator HideAnimationCo()
    {
        TweenPosition.Begin(gameObject, 0.1f, new Vector3(-1500f, -60f, 0f));
        // Waits longer than the 0.1 s tween, so the card is off screen before it is deactivated.
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }
}
