/*
 * Shows a character-pick popup whose buttons each carry a fixed slot index into parallel per-slot
 * arrays of costume codes and levels. Init wires the buttons and hides the popup. StartPopup
 * refills the slots and shows the popup. Clicking a slot applies that slot's code to the local
 * player, records it on the game manager and as a Photon player property, and closes the popup.
 */
using UnityEngine;

using LFExtensionMethods;

public class LFLobbyCharSelectPopup : MonoBehaviour
{
    public static LFLobbyCharSelectPopup Instance = null;

    public UIButton[] charSelectBtns;
    /// <summary>
    /// Fixed at seven slots, indexed by button position; codes are only filled in when there is no
    /// user data, otherwise every slot stays empty.
    /// </summary>
    private string[] selectCharNames = new string[7];

    private int[] selectCostumeLevel = new int[7];
    private int[] selectCharLevel = new int[7]; 
    private int[] selectGrade = new int[7];

    public void Init()
    {
        Instance = this;

        for (int index = 0; index < charSelectBtns.Length; index++)
        {
            // The delegate is bound by method name with the slot index as its argument, so a click
            // on button 2 calls OnClickCharSelect(2).
            EventDelegate eventDelegate = new EventDelegate(this, "OnClickCharSelect");
            eventDelegate.parameters[0].value = index;
            // Clearing first keeps a repeated Init from stacking duplicate handlers on the same
            // button.
            charSelectBtns[index].onClick.Clear();
            charSelectBtns[index].onClick.Add(eventDelegate);
        }

        this.gameObject.SetActiveSafe(false);
    }
    
    void Awake()
    {
    }

    public void StartPopup()
    {
        this.UpdateCharBtn();
        this.gameObject.SetActive(true);
    }

    public void OnClickClose()
    {
        this.gameObject.SetActive(false);
    }

    private void UpdateCharBtn()
    {
        // Resets every slot to an empty code and default levels before any codes are assigned, so
        // stale picks from an earlier opening do not remain.
        for (int index = 0; index < charSelectBtns.Length; index++)
        {
            selectCharNames[index] = string.Empty;
            selectCostumeLevel[index] = 1;
            selectCharLevel[index] = 1;
            selectGrade[index] = 2;
        }

        if (Singleton<LFUserData>.Instance == null)
        {
            // 로그인 안함
            selectCharNames[0] = "lu_train";
            selectCharNames[1] = "gi_train";
            selectCharNames[2] = "kg_train";
            selectCharNames[3] = "pl_train";
            selectCharNames[4] = "pp_train";
            selectCharNames[5] = "my_train";
            selectCharNames[6] = "lk_train";
        }

        for (int index = 0; index < charSelectBtns.Length; index++)
        {
            // Buttons start hidden and are shown again only if their slot has a code and a child
            // label to write into.
            charSelectBtns[index].gameObject.SetActive(false);

            if (selectCharNames[index].Length <= 0)
            {
                continue;
            }

            UILabel label = charSelectBtns[index].GetComponentInChildren<UILabel>();

            if (label == null)
            {
                continue;
            }

            charSelectBtns[index].gameObject.SetActive(true);
            // The label shows the race name looked up from the costume data for that code, not the
            // code itself.
            label.text = LFMasterData.Instance.GetRaceName(LFMasterData.Instance.GetCostumeDataWithCostumeCode(selectCharNames[index]).racecode);
        }
    }

    public void OnClickCharSelect(int index)
    {
        Debug.Log("OnClickCharSelect" + index);
        LFPlayer my = LFGameManager.Instance.ActorManager.GetMyPlayer();

        if (my == null)
        {
            return;
        }

        string codeName = selectCharNames[index];
        my.ChangeType(codeName);
        LFGameManager.selectCostumeCode = codeName;
        // Publishing the code as a player property lets other clients in the Photon room read it
        // as well.
        PhotonNetwork.player.SetProperty("costumecode", codeName);
        this.OnClickClose();
    }


    
}
