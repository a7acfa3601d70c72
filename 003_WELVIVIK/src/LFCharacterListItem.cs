/*
 * Shows one character entry with a thumbnail chosen by race code and an owned-over-total costume
 * count. The thumbnail is greyed out when no costume is owned. The restricted button shows a
 * warning popup and plays a sound.
 */
using System;
using System.Linq;
using UnityEngine;

public class LFCharacterListItem : MonoBehaviour {
	private UISprite sprCharacter;
	private UILabel labelCostumeCount;
	public int countCostume;

	void Awake() {
		sprCharacter = transform.Find("img").GetComponent<UISprite>();
		labelCostumeCount = transform.Find("number").GetComponent<UILabel>();
	}

	public void Init(string raceCode, int count) {
		// The count must be stored before SetSprite, because SetSprite reads it to decide on the
		// grey tint.
		countCostume = count;
		this.SetSprite(raceCode);
		SetCostumeCount(raceCode);
	}

	private void SetSprite(string raceCode) {
		switch(raceCode) {
		case "kg":
			this.sprCharacter.spriteName = "character_select_thumb_kg";
			break;
		case "lk":
			this.sprCharacter.spriteName = "character_select_thumb_lk";
			break;
		// The lu code and any unknown code both fall back to the liu thumbnail.
		case "lu":
			this.sprCharacter.spriteName = "character_select_thumb_liu";
			break;
		case "my":
			this.sprCharacter.spriteName = "character_select_thumb_my";
			break;
		case "gi":
			this.sprCharacter.spriteName = "character_select_thumb_gi";
			break;
		case "pp":
			this.sprCharacter.spriteName = "character_select_thumb_pp";
			break;
		case "pl":
			this.sprCharacter.spriteName = "character_select_thumb_pl";
			break;
		case "cg":
			this.sprCharacter.spriteName = "character_select_thumb_cg";
			break;
		default:
			this.sprCharacter.spriteName = "character_select_thumb_liu";
			break;
		}

		if (countCostume == 0)
		   G.LFGUtil.SetGray (sprCharacter);
	}

	private void SetCostumeCount (string raceCode) {
		// The total is the number of costume entries that master data holds for this race.
		int maxCostume = LFMasterData.Instance.raceCostumeData[raceCode].Count();
		// A complete set is wrapped in an NGUI colour tag. For example, 5 of 5 is coloured, while
		// 3 of 5 shows as plain 3/5.
		if (countCostume == maxCostume)
			this.labelCostumeCount.text = String.Format("[FCDA2FFF]{0}[-]/{1}", countCostume, maxCostume);
		else
		  this.labelCostumeCount.text = String.Format("{0}/{1}", countCostume, maxCostume);
	}

	public void OnClickInvaildButton() {
		SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(LFMasterData.GetString("Battle_Lobby_Popup_RestrictedChar"), 
		                                                      Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup, null, null);
		LFSoundManager.Instance.Play(SoundName.ClickCharacterDeac);
	}

	public void OnPressCharacter() {
	}
}
