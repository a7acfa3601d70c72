/*
 * Shows the player's nickname and a trophy sprite chosen by rank; rank 2 selects result_trophy_2,
 * resized to its pixel size.
 */
using UnityEngine;

public class LFSurvivalResultPanel : MonoBehaviour
{
    public UISprite resultRankSprite;
    public UILabel nicknameLabel;

    public void Init(int rank, LFResultUserInfo userInfo)
    {
        nicknameLabel.text = userInfo.nickName;
        resultRankSprite.spriteName = string.Format("result_trophy_{0}", rank);
        resultRankSprite.MakePixelPerfect();
    }
}
