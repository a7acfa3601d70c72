/*
 * Keeps an ordered queue of race codes picked by the character cards, capped at playerMaxCount.
 * OnEnable reloads the cards, sets the cap to 1 and refreshes the title and ready-count labels.
 * Adding or removing by code updates the ready button and re-marks every card through CheckCards.
 * OnDisable unchecks every card toggle.
 */
using UnityEngine;
using G;
using System.Collections.Generic;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;
using IO.Swagger.Model;
using IO.Swagger.Client;

public class LFSelectCharacterPopup : MonoBehaviour {

	/// <summary>
	/// Race codes in pick order; index 0 is the oldest and the first evicted.
	/// </summary>
	List<string> playerQueue = new List<string> ();
	List<LFSelectCharacterCardRenewal> cards = new List<LFSelectCharacterCardRenewal>();
	
	private UILabel mSelectCountMax;

	private UIButton mOKReady;

	private UILabel mSelectingCount;
	
	private UIButton mCloseBtn;

	private UISprite mDimOKBtn;

	public LFMainUIScene mainUIScene;

	private UITable table;
	/// <summary>
	/// Stays 0 until OnEnable sets it.
	/// </summary>
	private int playerMaxCount = 0;

	public UILabel strTitle;
	public UILabel strButton;
	private string stringButtonReady;

	// Use this for initialization
	void Awake () 
	{
	}

	// Use this for initialization
	void Start () 
	{
	}
	#region Physics
	void OnEnable(){
		Debug.Log("LFSelectCharacterPanelRenewal - OnEnable()");
		ReloadCard ();
		// Reset on every enable; with a cap of 1, AbleQueue is true only while the queue is empty.
		playerMaxCount = 1;
		mSelectCountMax.text = string.Format( "{0}명의", playerMaxCount );
		SetCards();
		table.repositionNow = true;
		strTitle.text = LFMasterData.GetString ("SelectCharacterPopUp_Text_Title");
		stringButtonReady = LFMasterData.GetString ("SelectCharacterPopUP_Button_Ready");
		// The arguments are out of order on purpose for the template: ready text, 0 picked, cap 1
		// gives "<ready> (0/1)".
		strButton.text = string.Format ("{2} ({0}/{1})",playerQueue.Count , playerMaxCount, stringButtonReady );
	}

	void OnDisable(){
		foreach(LFSelectCharacterCardRenewal card in cards) {
			// Unchecks every card when the popup is hidden.
			card.toggle.value = false;
		}
	}
	#endregion

	public bool AbleQueue() {
		return playerQueue.Count < playerMaxCount;
	}
	
	public void AddQueue(string costume) {
		UnityEngine.Debug.Log("AddQueue: " + costume);
		playerQueue.Add(costume);
		OnChangeReadyCount();
		CheckCards();
	}
	
	public void RemoveQueue(string costume) {
		// List.Remove drops the first match and does nothing if the code is absent.
		playerQueue.Remove(costume);
		OnChangeReadyCount();
		CheckCards();
	}

	public void RemoveQueue() {
		// Needs a non-empty queue; callers use it only after AbleQueue is false, which with a cap
		// of 1 means one entry is queued.
		var costume = playerQueue[0];
		for (int i = 0; i < cards.Count; i++) {
			// Only the first non-null card whose costumeCode contains the oldest code is
			// unchecked.
			if (cards[i] != null && cards[i].costumeCode.Contains(costume)) {
				cards[i].toggle.value = false;
				break;
			}
		}

		// The ready count and card marks are not refreshed here; callers follow up with AddQueue,
		// which does.
		playerQueue.RemoveAt(0);
	}

	private void SetCards(){
	}


	public void OnClickCloseButton ()
	{
		this.gameObject.SetActive (false);
	}

	private void OnClickReadyButton() 
	{
	}

	private void OnChangeReadyCount(){
		// The OK button stays disabled and dimmed until the queue reaches the cap.
		if(playerQueue.Count < playerMaxCount)
		{
			this.mOKReady.isEnabled = false;
			mDimOKBtn.gameObject.SetActive(true);
		}
		else
		{
			this.mOKReady.isEnabled = true;
			mDimOKBtn.gameObject.SetActive(false);
		}

		strButton.text = string.Format ("{2} ({0}/{1})",playerQueue.Count , playerMaxCount, stringButtonReady );

	}

	private void OnClickBackButton()
	{
		
	}

	private void CheckCards(){
		foreach(LFSelectCharacterCardRenewal card in cards) {
			if (playerQueue.Contains(card.mInfo.Racecode)) {
				var index = playerQueue.IndexOf(card.mInfo.Racecode);
				// With several picks allowed, cards show their order number; with one, just the
				// check mark.
				if(playerMaxCount > 1) {
					card.SetCheckSprite(index);
				} else {
					card.SetCheckSprite(index == 0);
				}
			}
			else {
				card.SetCheckSprite(false);
			}
		}
	}

	public void ResetData ()
	{
		// This name matches the "ResetData" message that LFPopupLevelUpCostume broadcasts.
		ReloadCard ();
	}

	private void ReloadCard ()
	{
	}
}
