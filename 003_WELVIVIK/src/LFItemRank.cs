/*
 * Fills one ranking row with icon, name, tier sprite, formatted score and rank, each through its
 * own setter that writes straight to the assigned NGUI widgets.
 */
using UnityEngine;

public class LFItemRank : MonoBehaviour
{
    public IO.Swagger.V2.Models.RankingV3DataUser userInfo;
    
    [Header("== for UI 직접 입력 ==")]
    public UISprite     icon;
    public UILabel      userName;
    public UISprite     tierIcon;
    public UILabel      tierScore;
    public UILabel      rankLabel;
    public UISprite     rankSprite;

    public void setIcon(int idx)
    {
        int temp = idx;
        // idx indexes the shared icon sprite name array directly, so it must lie within that
        // array.
        string iconType = LFPopupChangeUserIcon.arrspriteName[temp];
        icon.spriteName = iconType;
    }

    public void setName(string _name)
    {
        userName.text = _name;
    }

    public void setTier(string tierKey)
    {
        LFDBPlayertier tierData = LFMasterData.Instance.GetTierData(tierKey);
        if (tierData == null)
        {
            Debug.Log("tier data not exit. key :" + tierKey);
            return;
        }

        tierIcon.spriteName = tierData.img_sprite;
    }

    public void setTierScore(int score)
    {
        tierScore.text = G.LFGUtil.toMonetaryString(score);
    }

    public void setRank(int rank)
    {
        
        // Top ranks show a sprite instead of text, e.g. rank 2 uses "rank_no_2"; any rank of 3 or
        // below, including 0, takes this branch.
        if (rank <= 3)
        {
            rankLabel.gameObject.SetActive(false);
            rankSprite.gameObject.SetActive(true);
            rankSprite.spriteName = string.Format("rank_no_{0}", rank);
        }
        else
        {
            rankLabel.gameObject.SetActive(true);
            rankSprite.gameObject.SetActive(false);
            rankLabel.text = rank.ToString();
        }
    }
}
