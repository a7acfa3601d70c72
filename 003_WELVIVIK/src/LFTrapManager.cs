/*
 * Keeps the trap registry, capped at TOTALTRAPCOUNT. Non-master clients send create and remove
 * requests through LFNetworkManager. The master, or an offline game, runs OnCreateTrap, which
 * spawns count mines around the owner, and OnRemoveTrap, which destroys them. AddTrapList removes
 * the oldest traps beyond the cap, and Awake sets the static instance and clears the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LFTrapManager : MonoBehaviour
{
    public static LFTrapManager instance;
    public static int curLocalViewID = 0;
    protected const int TOTALTRAPCOUNT = 18;

    private List<LFTrapBase> trapLists = new List<LFTrapBase>();

    private void Awake()
    {
        instance = this;
        instance.Init();
    }

    public void Init()
    {
        trapLists.Clear();
    }

    public void AddTrapList(LFTrapBase trap)
    {
        trapLists.Add(trap);

        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        Debug.Log(trapLists.Count);
        // Example: with 19 traps, removeCount is 1 and the trap at index 0, the oldest, is
        // removed. On the master or offline, the removal takes it out of the list at once, so the
        // next pass sees the new oldest trap.
        int removeCount = trapLists.Count - TOTALTRAPCOUNT;
        if (removeCount > 0)
        {
            for (int i = 0; i < removeCount; i++)
                RemoveTrap(trapLists[0].viewID);
        }
    }

    public void RemoveTrapList(LFTrapBase trap)
    {
        trapLists.Remove(trap);
    }

    public void CreateTrap(LFPlayer owner, int count)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
        {
            Singleton<LFNetworkManager>.Instance.SendCreateTrap(count, owner.photonView.viewID);
            return;
        }

        OnCreateTrap(owner.photonView.viewID, count);
    }

    public void OnCreateTrap(int ownerid, int count)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(ownerid);
        if (player == null)
            return;

        // Random base angle in degrees, so each cast places its traps at a different orientation.
        float offsetX = UnityEngine.Random.Range(0f, 360f);

        Vector3 groundPos = player.transform.position;

        
        

        for (int i = 0; i < count; i++)
        {
            // Angles step by 120 degrees from the base, so base 30 gives 30, 150 and 270. A fourth
            // trap would repeat 30 and can differ only by its random 1 to 2 radius.
            Vector2 xzCreateOffset = Util.DegreeToVector2(offsetX + (360f / 3f) * i, UnityEngine.Random.Range(1f, 2f));
            
            
            
            Vector3 createPos = groundPos + new Vector3(xzCreateOffset.x, 0f, xzCreateOffset.y);
            Vector3 validPos = Util.GetEnableMovePosition(groundPos, createPos, 0.3f);
            OnCreateTrap(player, validPos);
        }
    }

    void OnCreateTrap(LFPlayer owner, Vector3 pos)
    {
        GameObject go = LFGameManager.EffectPrefabs.CreateGameObjectWithPhotonMaster("MIYO/eft_character_my_active_mine", pos, Vector3.zero, owner.photonView.viewID);
        // Offline there is no Photon instantiate callback, so the trap is initialized, parented
        // and registered here.
        if (!PhotonNetwork.inRoom)
        {
            LFTrapBase trap = go.GetComponent<LFTrapBase>();
            if (trap != null)
            {
                trap.Init(owner, pos);
            }
            trap.transform.parent = this.transform;
            AddTrapList(trap);
        }
    }

    public void RemoveTrap(int viewid)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
        {
            Singleton<LFNetworkManager>.Instance.SendRemoveTrap(viewid);
            return;
        }

        OnRemoveTrap(viewid);
    }
    /// <summary>
    /// The trap leaves the list before it is destroyed. The later RemoveTrapList call from its
    /// OnDestroy then finds nothing and changes nothing.
    /// </summary>
    public void OnRemoveTrap(int viewid)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        for (int i = 0; i < trapLists.Count; i++)
        {
            if (trapLists[i].viewID == viewid)
            {
                LFTrapBase trap = trapLists[i];
                RemoveTrapList(trap);
                LFGameManager.EffectPrefabs.DestoryGameObject(trap.gameObject);
                return;
            }
        }
    }

    /// <summary>
    /// Adds a trap and trims the oldest entries beyond the cap directly, without the network or
    /// master check that AddTrapList uses.
    /// </summary>
    public void InsertTrap(LFTrapBase trap)
    {
        if (trap == null)
            return;

        this.trapLists.Add(trap);
        if (this.trapLists.Count > TOTALTRAPCOUNT)
        {
            int removeCount = this.trapLists.Count - TOTALTRAPCOUNT;
            for (int i = 0; i < removeCount; i++)
            {
                LFTrapBase rmTrap = this.trapLists[0];
                this.trapLists.Remove(rmTrap);
                LFGameManager.EffectPrefabs.DestoryGameObject(rmTrap.gameObject);
            }
        }
    }

    /// <summary>
    /// Matches by reference rather than by viewID, then removes and destroys the first match.
    /// </summary>
    public void RemoveTrap(LFTrapBase trap)
    {
        for (int i = 0; i < trapLists.Count; i++)
        {
            if (trapLists[i] == trap)
            {
                this.trapLists.Remove(trap);
                LFGameManager.EffectPrefabs.DestoryGameObject(trap.gameObject);
                return;
            }
        }
    }
}
