/*
 * Result-screen player slot. Init shows the player's profile icon and decides whether the
 * add-friend button and its effect appear. Clicking the button sends a friend request, and the
 * reply pops up a notice naming the player.
 */
using UnityEngine;

public class LFResultPlayerIcon : MonoBehaviour {
	public UIButton addBtn;
	public GameObject attBtnEffect;
	public UISprite iconSprite;

	private string mNickname;
	private int userIdx;

	void Awake()
	{
		if (addBtn)
		{
			addBtn.onClick.Add(new EventDelegate(OnClickAddFriend));
		}
	}

	public void Init(LFResultUserInfo userInfo)
	{
		gameObject.SetActive(true);

		userIdx = userInfo.userIdx;
		mNickname = userInfo.nickName;
		// Uses the costume code up to the first underscore. For example, "lu_agent" gives
		// "battle_profile_lu".
		iconSprite.spriteName = string.Format("battle_profile_{0}",userInfo.costumeCode.Split('_')[0]);

		// The add-friend button is shown only for other real players who are not already friends.
		bool showAddFriend = false;
		
		if (userInfo.isMine == true)
		{
			showAddFriend = false;
		}
		else if (Singleton<LFUserData>.Instance.IsFriend(userInfo.userIdx.ToString()))
		{
			showAddFriend = false;
		}
		else
		{
			showAddFriend = userInfo.isPlayer;
		}
		
		if (addBtn)
		{
			addBtn.gameObject.SetActive(showAddFriend);
		}

		if (attBtnEffect)
		{
			attBtnEffect.SetActive(showAddFriend);
		}
	}

	void OnClickAddFriend()
	{
		Singleton<LFUserData>.Instance.RequstFriend(userIdx, OnReceiveRequstFriend);
	}

	/// <summary>
	/// The response content is not inspected; any reply shows the same message with the stored
	/// nickname.
	/// </summary>
	void OnReceiveRequstFriend(IO.Swagger.V2.Models.DefaultResponse response)
	{
		string msg = string.Format(LFMasterData.GetString("Result_Common_Text_AddFriend"), mNickname);
		SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(msg, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
	}
}
