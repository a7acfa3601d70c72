/*
 * One-shot trigger that, when the locally owned player walks in, starts the Event-type monster
 * spawns listed in triggerList. In the tutorial and offline it spawns them itself through Invoke,
 * and offline it also shows an orange alert message. Online in story mode it spawns nothing
 * locally and only sends a server plugin event with the player's uuid, the chapter index and code,
 * and this trigger's uniqueID.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFInvokeTrigger : LFTrigger 
{
	public enum InvokeTriggerType
	{
		MonsterSpawn,
	}
	
	public InvokeTriggerType type;
	
	private bool used = false;
	private string triggerkey = string.Empty;

	public List<LFTrigger> triggerList = new List<LFTrigger>();
	
	public override void Init(LFMapTrigger maptrigger)
	{
		base.Init(maptrigger);

		// The first map parameter becomes the key, so the map data must supply at least one
		// parameter.
		triggerkey = maptrigger.triggerParams[0];
		mapTriggerType = MapTriggerType.INVOKE;
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if(used) return;
		
		LFPlayer player = other.gameObject.GetComponent<LFPlayer>();
		if (player == null)	return;
		
		if(!player.IsProcessIsMine()) return;
		
		// Set before dispatching, so any later entry, including by another locally owned player,
		// is ignored.
		used = true;
		
		switch(type)
		{
		case InvokeTriggerType.MonsterSpawn:
			if(LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Tutorial)
			{
				Invoke();
			}
			else if(PhotonNetwork.inRoom)
			{
				LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
				if(storyRule != null)
					Singleton<LFNetworkManager>.Instance.SendServerPluginTriggerEvent(player.uuid, storyRule.GetChapterIndex(), storyRule.curChapterData.chapter_code, uniqueID.ToString(), null, null);
			}
			else
			{
				Invoke();
				LFStoryGameScene ui = LFGameManager.Instance.uiScene as LFStoryGameScene;
				if(ui != null)
				{
					ui.ShowNotifyMessage("경보 발생! 적 등장!", LFColorDefine.ORANGE, true);
				}
			}
			break;
		}
	}


	public override string GetTriggerKey()
	{
		return triggerkey;
	}

	public void Invoke()
	{
		switch(type)
		{
		case InvokeTriggerType.MonsterSpawn:
			
			foreach(LFTrigger t in triggerList)
			{
				LFMonsterSpawnTrigger spawntrigger = t as LFMonsterSpawnTrigger;
				// Start-type spawn points are skipped here; a difficulty of none matches every
				// episode difficulty, otherwise it must equal the matchmaking difficulty.
				if(spawntrigger != null && spawntrigger.type == LFMonsterSpawnTrigger.MonsterSpawnType.Event)
				{			
					if(spawntrigger.difficulty == EPISODEDIFFICULTY.none || 
					   spawntrigger.difficulty == Singleton<LFMatchMakingManager>.Instance.episodeDifficulty)
					{
						LFGameManager.Instance.CreateNpc(spawntrigger);
					}
				}
			}
			break;
		}
	}
}
