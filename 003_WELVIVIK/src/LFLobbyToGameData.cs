/*
 * Holds per-player data handed from matchmaking into the game, keyed by player id, and answers
 * character and costume lookups from it. SetPlayerData must run before either lookup, and again
 * after Clear, because both lookups read the dictionary it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using IO.Swagger.Model;
using CharacterInfo = IO.Swagger.Model.CharacterInfo;

public class LFLobbyToGameData
{
	public Dictionary<string, LFGamePlayerData> playerData;

	public LFLobbyToGameData()
	{

	}

	public void SetPlayerData(LFMatchMakingResponse response)
	{
		playerData = new Dictionary<string, LFGamePlayerData>();

		List<LFMatchPlayerInfo> players = response.data.players;
		foreach (LFMatchPlayerInfo playerInfo in players)
		{

			LFGamePlayerData storePlayerData = new LFGamePlayerData();
			storePlayerData.uuid = playerInfo.id;
			storePlayerData.actorId = playerInfo.actor;
			// Indexer assignment, so a repeated id keeps the last entry; the characters list is
			// not filled here.
			playerData[playerInfo.id] = storePlayerData;
		}
	}

	public int GetCharacterId(string uuid, string characterCode)
	{
		LFGamePlayerData lfGamePlayerData;
		if (playerData.TryGetValue(uuid, out lfGamePlayerData))
		{
			foreach (CharacterInfo characterInfo in lfGamePlayerData.characters)
			{
				if (characterCode == characterInfo.Racecode)
				{
					return characterInfo.Id;
				}
			}
		}
		// -1 means either no player with that id or no character with that code.
		return -1;
	}

	public CostumeInfo GetCostumeData(string uuid, int characterId)
	{
		LFGamePlayerData lfGamePlayerData;
		if (playerData.TryGetValue(uuid, out lfGamePlayerData))
		{
            if(lfGamePlayerData == null || lfGamePlayerData.characters == null)
                return null;

			foreach (CharacterInfo characterInfo in lfGamePlayerData.characters)
			{
				if (characterId == characterInfo.Id)
				{
					return characterInfo.EquipedCostume;
				}
			}
		}
		// null covers both an unknown player and no character with a matching id.
		return null;
	}

	public void Clear()
	{
		playerData = null;
	}
}

public class LFGamePlayerData
{
	// photon userId
	public string uuid;
	
	// photon ActorId
	public int actorId;
	
	// 角色정보
	public List<CharacterInfo> characters;
	public LFGamePlayerData()
	{
	}

	
}
