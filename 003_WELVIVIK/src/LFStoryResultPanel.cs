/*
 * Fills the three nickname labels of a story result panel, with the local player passed in as the
 * center one.
 */
using UnityEngine;

public class LFStoryResultPanel : MonoBehaviour
{
    public UILabel leftNicknameLabel;
    public UILabel centerNicknameLabel;
    public UILabel rightNicknameLabel;

    public void Init(bool win, LFResultUserInfo leftUser, LFResultUserInfo myUser, LFResultUserInfo rightUser)
    {
        Debug.Log(string.Format("{0} {1} {2}", leftUser.nickName, myUser.nickName, rightUser.nickName));
        leftNicknameLabel.text = leftUser.nickName;
        centerNicknameLabel.text = myUser.nickName;
        rightNicknameLabel.text = rightUser.nickName;
    }
}
