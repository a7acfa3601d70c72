/*
 * Holds the race codes picked on character cards and caps them by game mode: Survival allows 3
 * picks and the other listed modes allow 1. Cards call AbleQueue, AddQueue and RemoveQueue. Each
 * change re-evaluates the ready button and its count label, and CheckCards re-marks every card.
 * Disabling the popup unticks every card.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

using IO.Swagger.Model;
using IO.Swagger.Api;
using UnityEngine.UI;
using G;

public class LFSelectCharacterPopup2 : MonoBehaviour
{
    #region SELECT_INFO_PANEL_VARIABLES
    private UILabel                 mSelectCountMax;
    private UIButton                mOKReady;
    private UILabel                 mSelectingCount;

    private UIButton                mCloseBtn;

    private UISprite                mDimOKBtn;
    #endregion

    public LFMainUIScene mainUIScene;

	private UITable table;
    private int playerMaxCount;
	public UILabel strTitle;
	public UILabel strButton;
	string stringButtonReady;

    /// <summary>
    /// Race codes in pick order; index 0 is the oldest pick and the one that RemoveQueue() evicts.
    /// </summary>
    private List<string> playerQueue = new List<string>();
	private List<LFSelectCharacterCardRenewal2> cards = new List<LFSelectCharacterCardRenewal2>();

    void Awake()
    {
    }

    void Start()
    {
    }

    void OnEnable()
    {
        Debug.Log("LFSelectCharacterPanelRenewal - OnEnable()");
		ReloadCard();

        // An unlisted mode keeps the previous limit, which is 0 until a listed mode has been seen,
        // and with 0 AbleQueue refuses every pick.
        switch (Singleton<LFMatchMakingManager>.Instance.curGameMode)
        {
            case LFGameManager.GameMode.Survival:
                playerMaxCount = 3;
                break;
			case LFGameManager.GameMode.TeamBattle:
			case LFGameManager.GameMode.Story:
            case LFGameManager.GameMode.Soccer:
            case LFGameManager.GameMode.Squad:
                playerMaxCount = 1;
                break;
        }

        mSelectCountMax.text = string.Format("{0}명의", playerMaxCount);

		SetCards();
        table.repositionNow = true;

		strTitle.text = LFMasterData.GetString ("SelectCharacterPopUp_Text_Title");
		stringButtonReady = LFMasterData.GetString ("SelectCharacterPopUP_Button_Ready");
		// The label reads the ready text and then count/limit, for example "(1/3)" after one
		// Survival pick.
		strButton.text = string.Format("{2} ({0}/{1})", playerQueue.Count, playerMaxCount, stringButtonReady);
    }

	void OnDisable()
	{
		foreach (var card in cards)
		{
			// Clears the tick on every card as the popup closes; the queue itself is not cleared
			// here.
			card.toggle.value = false;

		}
	}

    public bool AbleQueue()
    {   
        return playerQueue.Count < playerMaxCount;
    }
	

    public void AddQueue(string costume)
    {
		Debug.Log("AddQueue: " + costume);
        playerQueue.Add(costume);

        OnChangeReadyCount();
        CheckCards();
    }

    /// <summary>
    /// List.Remove drops only the first matching entry and does nothing if the code is absent.
    /// </summary>
    public void RemoveQueue(string costume)
    {
        playerQueue.Remove(costume);

        OnChangeReadyCount();
        CheckCards();
    }

    public void RemoveQueue()
    {
        // Throws if the queue is empty; the cards call this only after AbleQueue has returned
        // false.
        string costume = playerQueue[0];
        for (int i = 0; i < cards.Count; i++)
        {
            // Cards are found by their costumeCode containing the queued race code, and only the
            // first match is unticked.
            if (cards[i] != null && cards[i].costumeCode.Contains(costume))
            {
                cards[i].toggle.value = false;
                break;
            }
        }
        // The card unticked above may have already removed this code by name, so it is removed
        // by name here and nothing else is dropped.
        playerQueue.Remove(costume);        
    }

	private void SetCards()
	{
		
	}

    public void OnClickCloseButton()
    {
        this.gameObject.SetActive(false);
    }
    void OnClickReadyButton()
    {

    }

    private void OnChangeReadyCount()
    {
        // Ready is enabled only once the queue reaches the limit; with a limit of 3 and 2 picks it
        // stays disabled and dimmed.
        if (playerQueue.Count < playerMaxCount)
        {
            mOKReady.isEnabled = false;
            mDimOKBtn.gameObject.SetActive(true);
        }
        else
        {
            mOKReady.isEnabled = true;
            mDimOKBtn.gameObject.SetActive(false);
        }

		strButton.text = string.Format("{2} ({0}/{1})", playerQueue.Count, playerMaxCount, stringButtonReady);

    }

    void OnClickBackButton()
    {
        
    }

    private void CheckCards()
    {
        foreach (var card in cards)
        {
            if (playerQueue.Contains(card.mInfo.Racecode))
            {
                int index = playerQueue.IndexOf(card.mInfo.Racecode);
                // When several picks are allowed, each card shows its 1-based order; with one pick
                // only index 0 can occur, so just the check is shown.
                if (playerMaxCount > 1)
                {
                    card.SetCheckSprite(index);
                }
                else
                {
                    card.SetCheckSprite(index == 0 ? true : false);
                }
            }
            else
            {
                card.SetCheckSprite(false);
            }
        }
    }
	public void ResetData()
	{		
		ReloadCard ();
	}
	private void ReloadCard()
	{
	}
}
