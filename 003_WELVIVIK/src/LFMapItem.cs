/*
 * A pickup placed at an item spawn trigger. On the network, OnPhotonInstantiate reads the trigger
 * id and an optional server id from the instantiation data and calls Init. Offline,
 * LFMapItemManager calls Init itself. Init links the item to its trigger, registers it with the
 * manager and adds a collider. Other item types go to the first eligible player who enters the
 * collider, but bombs detonate after a configured delay. Destroying the item or returning it to
 * the pool unregisters it and releases the trigger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LFMapItem : LFEffectResourceRoot
{
    public enum TYPE
    {
        HPRECOVER = 0,
        HPRECOVERPLUS,
        SKILLRECOVER,
        ATTACKUP,
        SPEEDUP,
        BOMB,
        MAX,
    }

    public TYPE itemType = LFMapItem.TYPE.HPRECOVER;
    public int viewID;
    public bool bUsed = false;
    public string uniqueServerID;
    public LFMapItemSpawnTrigger itemTrigger;


    /// <summary>
    /// If the trigger id is unknown, Init returns before any setup, so the item is not registered,
    /// has no collider and cannot be collected.
    /// </summary>
    public virtual void Init(int id, int triggerid)
    {
        LFMapItemSpawnTrigger trigger = LFMapItemManager.instance.GetSpawnTrigger(triggerid);
        if (trigger == null)
            return;

        viewID = id;

        trigger.SetItem(viewID);
        itemTrigger = trigger;
        LFMapItemManager.instance.AddItem(this);
        bUsed = false;
        ChangePosition(transform.position);
        AddCapsuleCollider(0.4f);

        if (itemType == LFMapItem.TYPE.BOMB)
        {
            // The config value "BOMB_BOMB_COUNT" is passed to BombCo as the delay in seconds.
            StartCoroutine(BombCo(LFMasterData.Instance.GetConfigDataToFloat("BOMB_BOMB_COUNT")));
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (bUsed)
            return;
        // Bombs cannot be picked up; they only detonate through BombCo.
        if (itemType == LFMapItem.TYPE.BOMB)
            return;
        LFPlayer mple = other.GetComponent<LFPlayer>();
        if (mple == null ||
            mple.statusEffectManager.CurrentDie() ||
            !mple.statusEffectManager.AbleTakePotion())
            return;

        // bUsed is set before GetItem and deactivation, so a second collider entering in the same
        // frame cannot collect the item again.
        bUsed = true;
        mple.GetItem(this);
        gameObject.SetActive(false);
    }

    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        PhotonView view = GetComponent<PhotonView>();

        if (view == null)
            return;

        // Index 0 must hold the int trigger id and index 1 an optional string server id. This is
        // the order LFMapItemManager.CreateItem passes them in.
        int triggerIndex = (int)view.instantiationData[0];
        if (view.instantiationData.Length > 1)
            uniqueServerID = (string)view.instantiationData[1];

        Init(view.viewID, triggerIndex);
    }

    protected virtual void OnDestroy()
    {
        LFMapItemManager.instance.RemoveItemList(viewID);

        if (itemTrigger != null)
            itemTrigger.RemoveItem();
    }

    public override void OnDeactivePoolItem()
    {
        base.OnDeactivePoolItem();
        if (LFMapItemManager.instance != null)
        {
            LFMapItemManager.instance.RemoveItemList(viewID);
        }
        if (itemTrigger != null)
        {
            itemTrigger.RemoveItem();
        }
    }

    /// <summary>
    /// After the delay the item is marked used on every client. Only the master, or an offline
    /// game, spawns the fire effect with the local player as owner and destroys the item.
    /// </summary>
    IEnumerator BombCo(float duration)
    {
        yield return new WaitForSeconds(duration);
        bUsed = true;
        if (!PhotonNetwork.inRoom || PhotonNetwork.isMasterClient)
        {
            LFPlayer pl = LFGameManager.Instance.ActorManager.GetMyPlayer();
            var go = LFGameManager.EffectPrefabs.CreateGameObjectWithPhotonMaster("COMMON/eft_ingame_item_bomb_fire", transform.position, Vector3.zero, new object[0]);
            if (go != null)
            {
                LFWideAttackZoneCMBomb bomb = Util.GetOrAddComponent<LFWideAttackZoneCMBomb>(go);
                if (bomb != null)
                {
                    bomb.StartEffect(pl, transform.position, true, PlayerStatus.None, 0f, 0);
                }
            }
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject);
        }
    }
}
