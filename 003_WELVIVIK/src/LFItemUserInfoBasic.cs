/*
 * Shows a user's nickname, formatted point score, tier sprite and icon. Awake binds the four
 * widgets by fixed child paths, so the prefab must keep that hierarchy and Init must run after
 * Awake; Init then passes each UserInfo field to its setter.
 */
using UnityEngine;

using IO.Swagger.V2.Models;

public class LFItemUserInfoBasic : MonoBehaviour
{
    UISprite                sprUserIcon;
    UISprite                sprTier;
    UILabel                 scoreLabel;
    UILabel                 nickName;
  
    void Awake()
    {
        sprUserIcon = transform.Find("bg_thumb/img_char").GetComponent<UISprite>();
        sprTier     = transform.Find("bg_tier/img_tier").GetComponent<UISprite>();
        nickName    = transform.Find("user_name").GetComponent<UILabel>();
        scoreLabel  = transform.Find("bg_tier/score").GetComponent<UILabel>();
    }

    public void Init(UserInfo userInfo)
    {
        SetNickName(userInfo.Nickname);
        SetScore(userInfo.UserPoint);
        SetTierIcon(userInfo.UserTier);
        UpdateUserIcon(userInfo.UserIcon);
    }
    
    public void SetTierIcon(string tierCode)
    {
        // The tier code is resolved through master data to a sprite name.
        LFDBPlayertier playertier = LFMasterData.Instance.GetTierData(tierCode);
        sprTier.spriteName = playertier.img_sprite;
    }   

    public void SetScore(int score)
    {
        scoreLabel.text = G.LFGUtil.toMonetaryString(score);
    }

    public void SetNickName(string nick)
    {
        nickName.text = nick;
    }

    public void UpdateUserIcon(int number)
    {
        int temp = number;
        // number indexes the icon sprite name array, so it must be within its bounds.
        string iconType = LFPopupChangeUserIcon.arrspriteName[temp];
        sprUserIcon.spriteName = iconType;
    }
}
