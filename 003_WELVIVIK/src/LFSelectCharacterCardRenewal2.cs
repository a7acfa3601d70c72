/*
 * Shows one character card in the selection popup and keeps the popup's pick queue in step with
 * the card's toggle. Set fills the thumbnail, race colours and level. When the toggle changes,
 * onChangeValue adds or removes the card's race code in the popup's queue according to the current
 * game mode. The popup then calls SetCheckSprite back to mark picked cards. The hat button opens
 * the costume popup for the card's race.
 */
using JsonFx.Json;
using SimpleJSON;
using UnityEngine;

public class LFSelectCharacterCardRenewal2 : MonoBehaviour
{    
    public string  costumeCode;
    public UIToggle toggle;
    public void Awake()
    {
            
    }

    public LFSelectCharacterPopup2 selectCharacterPopup;
    public UISprite checkSprite;
    public UILabel checkLabel;
	public IO.Swagger.Model.CharacterInfo mInfo;

	public UISprite       mCharacterSprite;
    public UISprite       mBackgroundSprite;
    public UISprite       mBackgroundFrameSprite;

    public UILabel        mLevelLabel;
    public UILabel        mCharacterPoint;
    public UIButton       hat;
    public UISprite       dim;

    // Use this for initialization
    void Start()
    {
        // Registered in Start rather than Awake, so the hat has no handler until the card's first
        // frame.
        hat.onClick.Add(new EventDelegate(OnClickHatButton));
    }

    /// <summary>
    /// Only the thumbnail is refreshed; colours, level and marks stay as they were. A null info is
    /// stored but draws nothing.
    /// </summary>
    public void ResetCostume(IO.Swagger.Model.CharacterInfo info)
    {
        mInfo = info;
        if (info != null)
        {
            SetCostumeSprite();
        }
    }

    public void Set(IO.Swagger.Model.CharacterInfo info)
    {
        mInfo = info;
        if (info != null)
        {
            SetCostumeSprite();
            SetBackGroundSprite();

            mLevelLabel.text = "lv." + info.Level;
            checkLabel.text = string.Empty;
            // Set clears the order label and hides the dim and the hat, but leaves the check
            // sprite as it was.
            dim.gameObject.SetActive(false);
            hat.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// A tick adds mInfo.Racecode to the popup's queue and an untick removes it. When the queue is
	/// full, Survival refuses the tick by turning the toggle back off, while every other listed
	/// mode first drops the oldest pick to make room.
	/// </summary>
	public void onChangeValue()
	{
		if (toggle.value)
		{
			switch ( Singleton<LFMatchMakingManager>.Instance.curGameMode )
			{
			case LFGameManager.GameMode.Survival:
				Debug.Log ("onChangeValue: Survival");
				if ( selectCharacterPopup.AbleQueue() )
				{
					selectCharacterPopup.AddQueue( mInfo.Racecode );
				}
				else
				{
					toggle.value = false;
				}
				break;
			case LFGameManager.GameMode.TeamBattle:
			case LFGameManager.GameMode.Squad:
				Debug.Log ("onChangeValue: TeamBattle");
				if ( selectCharacterPopup.AbleQueue() )
				{
					selectCharacterPopup.AddQueue( mInfo.Racecode );
				}
				else
				{
					// RemoveQueue() unticks the card holding the oldest pick and drops it, so with
					// a one-pick limit this swaps the selection to this card.
					selectCharacterPopup.RemoveQueue();
					selectCharacterPopup.AddQueue( mInfo.Racecode );
				}
				break;
            case LFGameManager.GameMode.Story:
                {
                    if (selectCharacterPopup.AbleQueue())
                    {
                        selectCharacterPopup.AddQueue(mInfo.Racecode);
                    }
                    else
                    {
                        selectCharacterPopup.RemoveQueue();
                        selectCharacterPopup.AddQueue(mInfo.Racecode);
                    }
                }
                break;
            case LFGameManager.GameMode.Soccer:
                if (selectCharacterPopup.AbleQueue())
                {
                    selectCharacterPopup.AddQueue(mInfo.Racecode);
                }
                else
                {
                    selectCharacterPopup.RemoveQueue();
                    selectCharacterPopup.AddQueue(mInfo.Racecode);
                }
                break;
            }

		}
		else
		{
			// An untick on a card with no race code leaves the queue alone.
			if (string.IsNullOrEmpty (mInfo.Racecode))
				return;

			selectCharacterPopup.RemoveQueue (mInfo.Racecode);
		}
	}

	private void SetCostumeSprite()
	{
        string costumeCode = mInfo.EquipedCostume.Code;

        // A code containing neither "201" nor "202" falls back to the race code, so race "BU" with
        // such a costume shows sprite "thumb_BU".
        if (!costumeCode.Contains("201") && !costumeCode.Contains("202"))
            costumeCode = mInfo.Racecode;

        string codeWithHeader = string.Format("thumb_{0}", costumeCode);
        
        mCharacterSprite.spriteName = codeWithHeader;
    }

    private void SetBackGroundSprite()
    {
        // Race codes are matched case-sensitively; any unlisted code, or null, gets the same
        // colours as "TG".
        switch (mInfo.Racecode)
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
                mBackgroundSprite.color = new Color32(255, 200, 67, 255);
                mBackgroundFrameSprite.color = new Color32(255, 223, 147, 255);
                break;
            case "MK":
                mBackgroundSprite.color = new Color32(228, 27, 19, 255);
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
            default:
                mBackgroundSprite.color = new Color32(0, 105, 167, 255);
                mBackgroundFrameSprite.color = new Color32(42, 160, 230, 255);
                break;
        }
    }

    public void SetCheckSprite(int index)
	{        
        // The index is zero-based from the popup's queue, so the first pick shows "1".
        checkLabel.text = (index + 1).ToString();

        dim.gameObject.SetActive(true);
        hat.gameObject.SetActive(true);
    }

    /// <summary>
    /// Used when only one pick is allowed or the card is not picked: it shows or hides the marks
    /// with no order number.
    /// </summary>
    public void SetCheckSprite(bool toggle)
    {
        hat.gameObject.SetActive(toggle);
        dim.gameObject.SetActive(toggle);
        checkSprite.gameObject.SetActive(toggle);
        checkLabel.text = string.Empty;
    }

    private void OnClickHatButton()
    {
        GameObject popuo = SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(Popup.Type_Popup.Typed_Costume, null);
        LFCostumePopup costume = popuo.GetComponent<LFCostumePopup>();
        costume.Set(mInfo.Racecode);
    }
}
