/*
 * Shows the player's profile in the main UI. Awake finds the name label and icon sprite by child
 * path. Set then fills in nickname, icon, points and tier from UserInfoV2, so it must run after
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LFMainUIUserProfile : MonoBehaviour
{
    Transform transUIRoot;

    UILabel labelName;
    public UILabel labelPoint;
    public UISprite sprTier;
    UISprite sprUserIcon;

    void Awake()
    {
        // This holds the profile's grandparent transform.
        transUIRoot = transform.parent.parent;

        labelName = transform.Find("user_name").GetComponent<UILabel>();
        sprUserIcon = transform.Find("my_profile/img_char").GetComponent<UISprite>();
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public void Set()
    {
        labelName.text = Singleton<LFUserData>.Instance.UserInfoV2.Nickname;
        UpdateUserIcon(Singleton<LFUserData>.Instance.UserInfoV2.UserIcon);
        labelPoint.text = Singleton<LFUserData>.Instance.UserInfoV2.UserPoint.ToString();

        string userTier = Singleton<LFUserData>.Instance.UserInfoV2.UserTier;
        // The tier string is the key into playerTierData, whose entry gives the tier sprite name.
        sprTier.spriteName = LFMasterData.Instance.playerTierData[userTier].img_sprite;
    }

    void OnClickFriends()
    {
        
    }
    
    public void UpdateUserIcon( int number )
    {
        // number is used as an index into LFPopupChangeUserIcon.arrspriteName.
        string iconSprite = LFPopupChangeUserIcon.arrspriteName[number];

        sprUserIcon.spriteName = iconSprite;
    }
}
