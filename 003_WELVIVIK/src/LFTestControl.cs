/*
 * Test UI that shows the sprites for the chosen character type and attack type. Its button cycles
 * systemInfo.mychartypeindex through the character data list and switches the local player to the
 * new type.
 */
using UnityEngine;

/// <summary>
/// クラス：テストコントロール.
/// </summary>
public class LFTestControl : MonoBehaviour
{
    public UISprite[] btnImages;
    public GameObject attackBtn;


    void Start()
    {
        Debug.Log("@#@#@#@#@#" + gameObject);
        SetBtnImage(0, LFDataManager.systemInfo.mychartypeindex);
   
        SetBtnImage(1, LFDataManager.systemInfo.attacktypeA ? 1 : 0);

        if (attackBtn != null)
        {
            attackBtn.SetActive(true);
        }
    }

    /// <summary>
    /// キャラクタータイプ選択ボタン.
    /// </summary>
    public void OnClickChangeChar()
    {
        // Wraps back to 0 once the index reaches the number of character entries.
        int changeIndex = LFDataManager.systemInfo.mychartypeindex;
        changeIndex++;
        if (changeIndex >= Singleton<LFDataManager>.Instance.GetDataListCount<LFCharacterData>())
        {
            changeIndex = 0;
        }
        SetBtnImage(0, changeIndex);
        LFDataManager.systemInfo.mychartypeindex = changeIndex;
        ChangeChar(changeIndex);
    }

    private void SetBtnImage(int index, int imgindex)
    {
        // Sprite names are 1-based: index 0 uses "character_1".
        btnImages[index].spriteName = "character_" + (imgindex + 1);
    }

    private void ChangeChar(int index)
    {
        //自キャラじゃ無い場合は何もしない

        LFActorController curActor = LFGameManager.Instance.ActorManager.GetMyPlayer().Controller;

        if (curActor == null)
        {
            return;
        }

        LFPlayer curPlayer = curActor.gameObject.GetComponent<LFPlayer>();

        if (curPlayer == null)
        {
            return;
        }

        LFCharacterData chardata = Singleton<LFDataManager>.Instance.GetDataByIndex<LFCharacterData>(index);
        Debug.Log(chardata.type);
        // Any type other than these three is skipped by calling OnClickChangeChar again, which
        // advances and stores the index once more.
        if (chardata.type != "lu" && chardata.type != "kg" && chardata.type != "pp")
        {
            OnClickChangeChar();
            return;
        }

        if (chardata == null)
        {
            return;
        }

        // The actor is stopped before its type is changed.
        curActor.Stop();

        if (PhotonNetwork.inRoom)
        {
        }

        curPlayer.ChangeType(chardata.type);

    }

}
