/*
 * Fills a user's name card with nickname, points and a sticker icon chosen from the Icon value.
 * Clicking the card opens a user info popup for the stored user.
 */
using UnityEngine;
using IO.Swagger.Model;
using System.Collections.Generic;
using Photon;
using UnityEngine.SceneManagement;

public class LFUserNameCard : UnityEngine.MonoBehaviour {

    IO.Swagger.Model.UserInfo mUserInfo;

    public UISprite UserIcon;
    public UILabel nickName;
    public UILabel UserPoint;
    public UISprite frame;
    public GameObject IsLogInBulb;
    public GameObject IsLogInBulbOn;

    List<string> iconFileNameList = new List<string>();

    void Start () {
	
	}

    public void Set(IO.Swagger.Model.UserInfo info)
    {
        Debug.Log("info.Nickname : " + info.Nickname);

        nickName.text = info.Nickname;
        UserPoint.text = info.UserPoint.ToString();
        mUserInfo = info;

        // Names are appended in this order, so indices 0 to 4 map to BU, CT, KR, MK and PP.
        iconFileNameList.Add("sticker_BU");
        iconFileNameList.Add("sticker_CT");
        iconFileNameList.Add("sticker_KR");
        iconFileNameList.Add("sticker_MK");
        iconFileNameList.Add("sticker_PP");

        int iconIdx = info.Icon;
        string ThumbnailName;
        // C# % keeps the sign of the dividend, so a negative Icon gives a negative iconListIndex. The range
        // check sends that to index 0.
        int iconListIndex = iconIdx % 5;
        if (0 <= iconListIndex && iconListIndex < 5)
        {
            ThumbnailName = iconFileNameList[iconListIndex];
        }
        else
        {
            ThumbnailName = iconFileNameList[0];
        }

        UserIcon.spriteName = ThumbnailName;
    }

    public void ResetData()
    {
    }

    public void OnClick()
    {
        // Requests the user info popup and passes it the record given to the last Set.
        GameObject popup = SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(Popup.Type_Popup.Typed_User_Info, (Transform)null);
        LFUserInfoPopup uiUdateUser = popup.GetComponent<LFUserInfoPopup>();
        uiUdateUser.Set(mUserInfo);
    }
}
