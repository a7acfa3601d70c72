/*
 * Fills a character card from a CharacterInfo: it picks a thumbnail sprite from the equipped
 * costume code or the race code, shows the level, and tints the background and its frame by race
 * code. Set keeps the info it was given. ResetData redraws the card from that stored value, so Set
 * must have run first.
 */
using IO.Swagger.Model;
using IO.Swagger.V2.Models;
using UnityEngine;

public class LFCharacterCard : MonoBehaviour
{
    #region protected Variables
    /// <summary>
    /// Last info passed to Set, kept so ResetData can redraw the card. It may be null.
    /// </summary>
    private IO.Swagger.Model.CharacterInfo mInfo;
    #endregion

    #region public Variables
    public UISprite mCharacterSprite;
    public UISprite mBackgroundSprite;
    public UISprite mBackgroundFrameSprite;
    public UILabel mLevelLabel;
    public UILabel mCharacterPoint;
    #endregion

    #region MonoBehaviour
    // Use this for initialization
    void Start()
    {
    }
    #endregion

    #region public Methods
    /// <summary>
    /// Shows the card before checking info. A null info therefore leaves the card active with
    /// whatever sprite, level text and colours it already had.
    /// </summary>
    public void Set(IO.Swagger.Model.CharacterInfo info)
    {
        gameObject.SetActive(true);
        mInfo = info;

        if(info != null)
        {
            string spriteEquipCode = info.EquipedCostume.Code;
            // Only costume codes containing 201 or 202 get their own thumbnail; any other costume
            // falls back to the race thumbnail. Example: costume "X201" gives "thumb_X201", while
            // costume "X100" with race "BU" gives "thumb_BU".
            if((spriteEquipCode.Contains("201") || spriteEquipCode.Contains("202"))  == false)
            {
                spriteEquipCode = info.Racecode;
            }

            string spriteCode = string.Format("thumb_{0}", spriteEquipCode);
            mCharacterSprite.spriteName = spriteCode;
            mLevelLabel.text = string.Format("lv.{0}", info.Level);

            // Each known race code sets its own pair of background and frame colours. Unknown
            // codes fall to the same pair as TG.
            switch (info.Racecode)
            {
                case "BU":
                    mBackgroundSprite.color = new Color32(0, 179, 227, 255);
                    mBackgroundFrameSprite.color = new Color32(65, 215, 255, 255);
                    break;
                case "TG":
                    mBackgroundSprite.color = new Color32(0, 105, 167, 255);
                    mBackgroundFrameSprite.color = new Color32(42, 160, 230, 255);
                    break;
                case "CT":
                    mBackgroundSprite.color = new Color32(255, 143, 159, 255);
                    mBackgroundFrameSprite.color = new Color32(255, 185, 195, 255);
                    break;
                case "IP":
                    mBackgroundSprite.color = new Color32(0, 152, 119, 255);
                    mBackgroundFrameSprite.color = new Color32(24, 199, 161, 255);
                    break;
                case "PP":
                    mBackgroundSprite.color = new Color32(255, 200, 67, 255); ;
                    mBackgroundFrameSprite.color = new Color32(255, 223, 147, 255);
                    break;
                case "MK":
                    mBackgroundSprite.color = new Color32(228, 27, 19, 255); ;
                    mBackgroundFrameSprite.color = new Color32(255, 106, 100, 255);
                    break;
                case "KR":
                    mBackgroundSprite.color = new Color32(255, 107, 0, 255);
                    mBackgroundFrameSprite.color = new Color32(254, 161, 94, 255);
                    break;
                case "BD":
                    mBackgroundSprite.color = new Color32(153, 77, 224, 255);
                    mBackgroundFrameSprite.color = new Color32(187, 131, 239, 255);
                    break;
                default :
                    mBackgroundSprite.color = new Color32(0, 105, 167, 255);
                    mBackgroundFrameSprite.color = new Color32(42, 160, 230, 255);
                    break;

            }
        }

    }

    /// <summary>
    /// Re-applies the stored info through Set, which also reactivates the card.
    /// </summary>
    public void ResetData()
    {
        Set(mInfo);
    }
    #endregion
}
