/*
 * Popup announcing a ranking tier reward. open shows it, stores an optional callback and fills the
 * title, tier icon, colored tier name, reward icon and reward count. It looks up the tier in
 * master data and uses either its season-reward or first-reward fields, chosen by the notice type.
 * onOkay hides the popup before running the callback.
 */
using System;
using UnityEngine;
using G;
using IO.Swagger.V2.Models;

public class LFPopupRankingReward : MonoBehaviour {

	Action onOkayAction;
	public UILabel titleText;
	public UILabel tierText;
	public UISprite tierIcon;
	public UISprite rewardIcon;
	public UILabel rewardCountLabel;
	public UIButton okayBtn;

	void Awake(){
		okayBtn.onClick.Add(new EventDelegate(onOkay));
	}

	public void open(NoticeV3DataTierReward tierInfo, Action _onOkayAction){
		this.gameObject.SetActive(true);
		this.onOkayAction = _onOkayAction;

		LFDBPlayertier tierData = LFMasterData.Instance.GetTierData(tierInfo.UserTier);

		int rewardCount = 0;
        string rewardType = string.Empty;
		// Only "season_reward" and "first_reward" are handled. Any other type keeps the old title
		// text and shows a count of zero.
		if (tierInfo.Type == "season_reward") {
			titleText.text = LFMasterData.GetString("Ranking_AlertPopup_Title2");
			rewardCount = tierData.season_reward_cnt;
            rewardType = tierData.season_reward_type;
		} else if (tierInfo.Type == "first_reward") {
			titleText.text = LFMasterData.GetString("Ranking_AlertPopup_Title1");
			rewardCount = tierData.first_reward_cnt;
            rewardType = tierData.first_reward_type;
		}
        LFDBitemdata data = LFMasterData.Instance.GetItemData(rewardType);
        rewardIcon.spriteName = data.ui_item_m;
        tierIcon.spriteName = tierData.img_sprite;
        // The color tag and the closing "[-]" are NGUI markup that tint only the tier name.
        tierText.text = string.Format("{0}{1}[-]", getTierStrColor(tierData.playertier_type),LFMasterData.GetString(tierData.tier_nm));
        rewardCountLabel.text = string.Format("x{0}", rewardCount);
    }

	public void onOkay(){
		// The popup is hidden before the callback, so the callback can reopen it or show another
		// popup without being undone.
		this.gameObject.SetActive(false);
		if(onOkayAction != null){
			onOkayAction();
		}
    }
    #region utils
    public static String getTierStrColor(String tierType)
    {
        // GOLD and PLATINUM return the same color. An unknown type returns no tag, so the name
        // shows in the label's own color and the trailing "[-]" closes nothing.
        if (tierType == "BRONZE") {
            return "[c37b41]";
        } else if (tierType == "SILVER") {
            return "[ced7e0]";
        } else if(tierType == "GOLD") {
            return "[9c94ff]";
        } else if (tierType == "PLATINUM") {
            return "[9c94ff]";
        } else if(tierType == "DIAMOND") {
            return "[75edfd]";
        }
        return string.Empty;
    }
    #endregion
}
