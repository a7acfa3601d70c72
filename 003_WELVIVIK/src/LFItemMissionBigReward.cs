/*
 * Shows a reward icon and count from item master data, and hides its own GameObject when
 * rewardcode has no item data.
 */
using WELVIVIK;
using UnityEngine;

public class LFItemMissionBigReward : MonoBehaviour {

    public UISprite rewardIcon;
    public UILabel rewardCount;

    public void RefreshReward(string rewardcode, int rewardcount) 
    {
        LFDBitemdata itemData = LFMasterData.Instance.GetItemData(rewardcode);

        if(itemData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        rewardIcon.spriteName = itemData.ui_item_m;
        rewardCount.text = rewardcount.ToString();
    }

}
