/*
 * Manages one character card in the selection popup. Set draws the thumbnail, the race-based
 * background colours and the level, then resets the selection marks. When the toggle changes,
 * onChangeValue adds or removes the race code in the owning LFSelectCharacterPopup queue according
 * to the game mode. The popup then calls SetCheckSprite back to show each card's selection state.
 * The hat button opens the costume popup for the card's race.
 */
using UnityEngine;
using G;
using System.Collections.Generic;
using IO.Swagger.V2.APIs;
using IO.Swagger.Model;
using CharacterInfo = IO.Swagger.Model.CharacterInfo;

public class LFSelectCharacterCardRenewal : MonoBehaviour {
	/// <summary>
	/// LFSelectCharacterPopup.RemoveQueue() finds the card to uncheck by testing this string with
	/// Contains against a queued race code.
	/// </summary>
	public string costumeCode;
	public UIToggle toggle;
	public LFSelectCharacterPopup selectCharacterPopup;

	public UISprite checkSprite;
	public UILabel checkLabel;

	public CharacterInfo mInfo;

	public UISprite mCharacterSprite;
	public UILabel mLevelLabel;
	public UILabel mCharacterPoint;
	public UIButton hat;

	private static Dictionary<string, int> raceDictionary;

	public UISprite mBackgroundSprite;

	public UISprite mBackgroundFrameSprite;

	public UISprite dim;

	// Use this for initialization
	void Awake () 
	{
	}

	// Use this for initialization
	void Start () 
	{
		// 모자 버튼
		hat.onClick.Add (new EventDelegate (this.OnClickHatButton));
	}

	/// <summary>
	/// Only the thumbnail is redrawn; a null info is still stored but leaves the sprite unchanged.
	/// </summary>
	public void ResetCostume(CharacterInfo info){
		mInfo = info;
		if(info != null){
			SetCostumeSprite();
		}
	}

	public void Set(CharacterInfo info)
	{
		mInfo = info;
		if(info != null){
			SetCostumeSprite();
			SetBackGroundSprite();

			mLevelLabel.text = "lv." + info.Level.ToString();
			// Clears the order number and hides the dim and hat until the popup marks the card
			// selected.
			checkLabel.text = string.Empty;
			
			dim.gameObject.SetActive(false);
			hat.gameObject.SetActive(false);
		}
	}

	private void onChangeValue() {
		// Survival refuses a new pick once the queue is full and turns the toggle back off.
		// TeamBattle, Squad, Story and Soccer instead drop the oldest entry and add this one.
		// Example with a cap of 1 and "BU" queued: picking TG in Story removes BU and queues TG.
		// Modes not listed do nothing.
		if (toggle.value)
		{
			switch (Singleton<LFMatchMakingManager>.Instance.curGameMode)
			{
				case LFGameManager.GameMode.Survival:
					Debug.Log("onChangeValue: Survival");
					if (selectCharacterPopup.AbleQueue()) {
						selectCharacterPopup.AddQueue(mInfo.Racecode);
					} else {
						toggle.value = false;
					}
					break;
				case LFGameManager.GameMode.TeamBattle:
				case LFGameManager.GameMode.Squad:
					Debug.Log("onChangeValue: TeamBattle");
					if (selectCharacterPopup.AbleQueue()) {
						selectCharacterPopup.AddQueue(mInfo.Racecode);
					} else {
						selectCharacterPopup.RemoveQueue();
						selectCharacterPopup.AddQueue(mInfo.Racecode);
					}
					break;
				case LFGameManager.GameMode.Story:
					if (selectCharacterPopup.AbleQueue()) {
						selectCharacterPopup.AddQueue(mInfo.Racecode);
					} else {
						selectCharacterPopup.RemoveQueue();
						selectCharacterPopup.AddQueue(mInfo.Racecode);
					}
					break;
				case LFGameManager.GameMode.Soccer:
					if (selectCharacterPopup.AbleQueue()) {
						selectCharacterPopup.AddQueue(mInfo.Racecode);
					} else {
						selectCharacterPopup.RemoveQueue();
						selectCharacterPopup.AddQueue(mInfo.Racecode);
					}
					break;
			}
		} else {
			// Unchecking removes this race code from the queue; a null or empty code returns
			// first.
			if (string.IsNullOrEmpty(mInfo.Racecode)) return;

			selectCharacterPopup.RemoveQueue(mInfo.Racecode);
		}
	}

	private void SetCostumeSprite(){
		// The equipped costume code names the thumbnail only when it contains either substring;
		// otherwise the race code does, so race BU with another costume code gives "thumb_BU".
		string costumePrefix = mInfo.EquipedCostume.Code;
		if(!costumePrefix.Contains("201") && !costumePrefix.Contains("202")){
			costumePrefix = mInfo.Racecode; 
		}
		
		string spriteName = string.Format("thumb_{0}", costumePrefix);
		
		mCharacterSprite.spriteName = spriteName;
	}

	private void SetBackGroundSprite(){
		// Each known race code sets a fill and frame colour pair; unknown codes get the same pair
		// as "TG".
		switch(mInfo.Racecode)
		{
		case "BU" : {
			mBackgroundSprite.color = new Color32(0, 179, 227, 255);
			mBackgroundFrameSprite.color = new Color32(65, 215, 255, 255);
		} break;

		case "TG" : {
			mBackgroundSprite.color = new Color32(0, 105, 167, 255);
			mBackgroundFrameSprite.color = new Color32(42, 160, 230, 255);
		} break;

		case "CT" : {
			mBackgroundSprite.color = new Color32(255, 143, 159, 255);
			mBackgroundFrameSprite.color = new Color32(255, 185, 195, 255);
		} break;

		case "IP" : {
			mBackgroundSprite.color = new Color32(0, 152, 119, 255);
			mBackgroundFrameSprite.color = new Color32(24, 199, 161, 255);
		} break;

		case "PP" : {
			mBackgroundSprite.color = new Color32(255, 200, 67, 255);
			mBackgroundFrameSprite.color = new Color32(255, 223, 147, 255);
		} break;

		case "MK" : {
			mBackgroundSprite.color = new Color32(228, 27, 19, 255);
			mBackgroundFrameSprite.color = new Color32(255, 106, 100, 255);
		} break;

		case "KR" : {
			mBackgroundSprite.color = new Color32(255, 107, 0, 255);
			mBackgroundFrameSprite.color = new Color32(254, 161, 94, 255);
		} break;

		case "BD" : {
			mBackgroundSprite.color = new Color32(153, 77, 224, 255);
			mBackgroundFrameSprite.color = new Color32(187, 131, 239, 255);
		} break;

		default : {
			mBackgroundSprite.color = new Color32(0, 105, 167, 255);
			mBackgroundFrameSprite.color = new Color32(42, 160, 230, 255);
		} break;
		}
	}

	public void SetCheckSprite(int index){
		// The zero-based queue position is shown one-based, so index 0 shows "1"; the dim and hat
		// appear, and checkSprite is left unchanged.
		int i = index + 1;
		checkLabel.text = i.ToString();
		dim.gameObject.SetActive(true);
		hat.gameObject.SetActive(true);
	}

	/// <summary>
	/// Used when only one pick is allowed: hat, dim and check sprite show or hide together, and the
	/// number is cleared.
	/// </summary>
	public void SetCheckSprite(bool toggle){
		hat.gameObject.SetActive(toggle);
		dim.gameObject.SetActive(toggle);
		checkSprite.gameObject.SetActive(toggle);
		checkLabel.text = string.Empty;
	}

	void OnClickHatButton(){
		// The popup manager returns the new popup's GameObject, and its LFCostumePopup is filled
		// for this card's race.
		GameObject o = SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(Popup.Type_Popup.Typed_Costume);
		LFCostumePopup popup = o.GetComponent<LFCostumePopup>();
		popup.Set(mInfo.Racecode);
	}
}
