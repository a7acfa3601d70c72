/*
 * Writes six nicknames into a team-battle result panel, three per side.
 */
using UnityEngine;

public class LFTeambattleResultPanel : MonoBehaviour
{
    public UILabel winLeftNicknameLabel;
    public UILabel winCenterNicknameLabel;
    public UILabel winRightNicknameLabel;

    public UILabel loseLeftNicknameLabel;
    public UILabel loseCenterNicknameLabel;
    public UILabel loseRightNicknameLabel;

    /// <summary>
    /// LFResultUIScene passes the local team as the three win arguments and the other team as the
    /// three lose arguments on every outcome, so the prefixes name label groups rather than who
    /// won.
    /// </summary>
    public void Init(
        LFResultUserInfo winLeftUser, 
        LFResultUserInfo winCenterUser, 
        LFResultUserInfo winRightUser, 
        
        LFResultUserInfo loseLeftUser, 
        LFResultUserInfo loseCenterUser, 
        LFResultUserInfo loseRightUser)
    {
        winLeftNicknameLabel.text = winLeftUser.nickName;
        winCenterNicknameLabel.text = winCenterUser.nickName;
        winRightNicknameLabel.text = winRightUser.nickName;

        loseLeftNicknameLabel.text = loseLeftUser.nickName;
        loseCenterNicknameLabel.text = loseCenterUser.nickName;
        loseRightNicknameLabel.text = loseRightUser.nickName;
    }
}
