/*
 * Sets the character panel's localized title. A card click opens a costume popup through the popup
 * manager and hands it this panel. While that popup is open, card clicks are blocked by disabling
 * each grid child's BoxCollider, and BoxColliderON turns them back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFCharacterPanel : MonoBehaviour
{
	public GameObject CharacterCardTemplate;
	public UIGrid grid;
	
	public List<UIToggle> toggleSprites;
	
	public UILabel characterTitle;

	void Awake()
	{
	}
    // Use this for initialization
	void Start()
	{
	}

	private void Set()
	{
		SetString();
		
	}
	
	public void OnClickCard(int index)
	{
		var obj = SingletonMonoBehaviour<LFPopupManager>.Instance.Popup( Popup.Type_Popup.Typed_Costume, null );
		var costumeCard = obj.GetComponent<LFCostumePopup>();
		costumeCard.characterPanel = this;
		BoxColliderOff();
	}
	
	public void BoxColliderOff()
	{
		foreach(Transform child in grid.transform) {
			BoxCollider collider = child.GetComponent<BoxCollider>();
			collider.enabled = false;
		}
	}
	
	public void BoxColliderON()
	{
		foreach(Transform child in grid.transform) {
			BoxCollider collider = child.GetComponent<BoxCollider>();
			collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Public entry point that reapplies the localized title text through Set.
	/// </summary>
	public void ResetData()
	{
		Set();
	}
	
	private void SetString()
	{
		characterTitle.text = LFMasterData.GetString("Character_Text_Title");
	}
}
