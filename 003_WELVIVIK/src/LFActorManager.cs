/*
 * Keeps the match's players and NPCs in two lists plus one boss slot, and fans out per-frame
 * updates and app lifecycle events to them. Queries find the local player, the master client's
 * player, the nearest living player, or an attackable opponent for a given player. Lookups are
 * linear scans, mostly by PhotonView view ID. AddPlayer and AddNpc reject an entry whose view ID
 * is already present, so each ID appears at most once per list.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFActorManager
{
	List<LFPlayer> playerList = new List<LFPlayer>();
	List<LFNpc> npcList = new List<LFNpc>();

	private LFPlayer myPlayer;
	private LFPlayer masterPlayer;

	private LFBossPlayer bossPlayer;

	public LFPlayer MasterPlayer
	{
		get
		{
			// A set cached value wins. Otherwise the player whose ID equals the room's master
			// client ID is looked up anew on each call, without caching.
			if(masterPlayer != null)
			{
				return masterPlayer;
			}
			
			if(playerList == null || playerList.Count == 0)
			{
				return null;
			}
			
			foreach(var player in playerList)
			{
				int masterClientId = PhotonNetwork.room.MasterClientId;
				if(masterClientId == player.ID)
				{
					return player;
				}
			}
			return null;
		}
	}

	public LFBossPlayer BossPlayer
	{
		get { return bossPlayer; }
		set { bossPlayer = value; }
	}

	public void Init ()
	{
		ClearActor();
	}

	public void AddPlayer (LFPlayer player)
	{
		// An entry with a view ID that is already listed is dropped silently, so re-adding the
		// same actor has no effect.
		if (GetPlayer (player.photonView.viewID) != null) {
			return;	
		}
		playerList.Add (player);
	}

	public void AddNpc (LFNpc npc)
	{
		if (GetNpc (npc.photonView.viewID) != null) {
			return;	
		}
		npcList.Add (npc);
	}

	public void RemoveActor (LFActor actor)
	{
		// Types other than Player, Npc and Boss fall through and are not tracked here. Boss
		// removal clears the slot without comparing the actor to the stored boss.
		switch (actor.type) {
			case ActorType.Player:
				playerList.Remove(actor as LFPlayer);
				break;
			case ActorType.Npc:
				npcList.Remove(actor as LFNpc);
				break;
			case ActorType.Boss:
				bossPlayer = null;
				break;
		}
	}

	public LFPlayer GetNearPlayer (Vector3 pos, float maxDistance, bool checkAlive = true) {
		// Starting at maxDistance makes it an exclusive limit: a player exactly maxDistance away
		// is not returned, and null comes back when none is closer.
		float nearest = maxDistance;
		int index = -1;
		for (int i = 0; i < playerList.Count; ++i) {
			if (checkAlive && playerList[i].statusEffectManager.CurrentDie ())
			{
				continue;
			}
			float distance = Vector3.Distance (pos, playerList [i].transform.position);
			if (distance < nearest) {
				nearest = distance;
				index = i;
			}			
		}
		if (index >= 0) {
			return playerList [index];
		} else {
			return null;
		}
	}

	public LFPlayer GetOtherPlayerRandom(LFPlayer myplayer)
	{
		// With four players the first index visited is 0, 1 or 2, after the step back and the
		// pre-increment. The loop then visits every index once, wrapping to 0. Only a strictly
		// smaller squared distance replaces the pick, so the random start decides which of several
		// equally near candidates wins.
		int index = Random.Range (0, playerList.Count - 1);
		index -= 1;
		LFPlayer ret = null;
		float nearest = 10000;
		for (int i = 0; i < playerList.Count; ++i) {
			index ++;
			if (index >= playerList.Count) {
				index = 0;
			}
			if (playerList [index] == myplayer) {
				continue;
			}
			// Candidates must differ from myplayer, be attackable under the current rule, be
			// alive, and be neither down nor airborne. If none qualify, the result is null.
			if (!LFGameManager.Instance.Rule.IsAttackableTarget (myplayer, playerList [index])) {
				continue;
			}
			if (playerList [index].statusEffectManager.CurrentDie ())
			{
				continue;
			}
			if (playerList [index].statusEffectManager.IsDown () || playerList [index].statusEffectManager.IsAir ()) {
				continue;
			}
			if (ret == null) {
				ret = playerList [index];
				nearest = (myplayer.transform.position - playerList [index].transform.position).sqrMagnitude;

			} else {
				if ((myplayer.transform.position - playerList [index].transform.position).sqrMagnitude < nearest) {
					ret = playerList [index];
					nearest = (myplayer.transform.position - playerList [index].transform.position).sqrMagnitude;
				}
			}
		}
		return ret;
	}

	public void ClearActor () {
		playerList.Clear ();
		npcList.Clear ();
		bossPlayer = null;
	}

	public LFPlayer GetMyPlayer () {
		// Once found, the local player is cached and returned without rescanning, and ClearActor
		// does not reset this cache. If several entries are mine, the last one in the list is
		// kept.
		if (myPlayer != null) {
			return myPlayer;
		}
		for (int i = 0; i < playerList.Count; ++i) {
			if (playerList [i].IsMine) {				
				myPlayer = playerList [i];
			}
		}
		return myPlayer;
	}

	public int GetMyPlayerIndex()
	{
		for (int i = 0; i < playerList.Count; ++i) {
			if (playerList [i].IsMine) {
				return i;
			}
		}
		return -1;
	}
	
	public LFActor GetActor(int id)
	{
		LFActor ret = GetPlayer (id);
		// The implicit Unity object test also treats a destroyed component as missing. Players are
		// searched first, then NPCs, then the boss.
		if (ret) {
			return ret;
		}
		ret = GetNpc (id);
		if (ret) {
			return ret;
		}
		
		if (bossPlayer != null && bossPlayer.photonView.viewID == id) {
			return bossPlayer;
		}

		return null;
	}
	
	public LFPlayer GetPlayerById(int id)
	{
		for (int i = 0; i < playerList.Count; ++i) {
			if (playerList[i].ID == id) {
				return playerList [i];
			}
		}
		return null;
	}
	
	public LFPlayer GetPlayerByPhotonID(int photonID)
	{
		for (int i = 0; i < playerList.Count; ++i)
		{
			if (playerList[i].photonPlayerID == photonID)
			{
				return playerList [i];
			}
		}
		return null;
	}

	public LFPlayer GetPlayer (int viewId) {
		for (int i = 0; i < playerList.Count; ++i) {
			if (playerList[i].photonView.viewID== viewId) {
				return playerList [i];
			}
		}
		return null;
	}

	public LFNpc GetNpc (int viewId) {
		for (int i = 0; i < npcList.Count; ++i) {
			if (npcList[i].photonView.viewID== viewId) {
				return npcList [i];
			}
		}
		return null;
	}

	public LFPlayer GetPlayerFromIndex (int index) {
		if (index < 0 || index >= GetPlayerCount ()) {
			return null;	
		}
		return playerList [index];
	}
	
	public int GetPlayerCount ()
	{
		return playerList.Count;
	}
	
	public List<LFPlayer> GetPlayerList()
	{
		List<LFPlayer> ret = new List<LFPlayer>();
		// Returns a copy, so callers may modify it freely; GetNpcList, by contrast, hands out the
		// live list.
		ret.AddRange(playerList.ToArray());
		return ret;
	}
	
	public List<LFNpc> GetNpcList()
	{
		return npcList;
	}
	
	public void UpdateAllActor (float delta) {
		// Players update before NPCs, and the boss updates last.
		for (int i = 0; i < playerList.Count; ++i) {
			playerList [i].UpdateLogic (delta);
		}
		for (int i = 0; i < npcList.Count; ++i) {
			npcList [i].UpdateLogic (delta);
		}
		if (bossPlayer != null) {
			bossPlayer.UpdateLogic(delta);
		}
	}
	
	public LFPlayer GetPlayerByUuid(string uuid)
	{
		foreach (var player in playerList)
		{
			if (player.uuid == uuid)
			{
				return player;
			}
		}
		return null;
	}

	public void OnGameFinish () {
		foreach (var player in playerList)
		{
			player.OnGameFinish();
		}
	}
	
	public void OnEnterBackground () {
		foreach (var player in playerList)
		{
			player.OnEnterBackground();
		}
		foreach (var npc in npcList)
		{
			npc.OnEnterBackground();
		}
		
		if (bossPlayer != null)
		{
			bossPlayer.OnEnterBackground();
		}
	}
	
	public void OnEnterForeground () {
		foreach (var player in playerList)
		{
			player.OnEnterForeground();
		}
		foreach (var npc in npcList)
		{
			npc.OnEnterForeground();
		}
		
		if (bossPlayer != null)
		{
			bossPlayer.OnEnterForeground();
		}
	}
}
