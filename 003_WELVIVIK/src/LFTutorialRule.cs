/*
 * Game rule for the combat tutorial, which puts every player on team A against NPCs on team B
 * across the chapters MOVE, ATTACK, CHARGE and SKILL. Each chapter cycles through Ready, Start and
 * Complete. TutorialChapterReady puts the player back at spawn 0 and creates the Start-type
 * monsters, and TutorialChapterStart turns play on. A chapter completes when an item is picked up
 * in MOVE, or in later chapters when Update finds every NPC dead. Completion activates the first
 * goal trigger, whose contact calls NextTutorial; that stops play, shows the next chapter's
 * screens and advances, or ends the tutorial after SKILL. DiePlayer always returns false.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFTutorialRule : LFGameRule {
	public enum eTutorialChapter{
		Init,
		MOVE,
		ATTACK,
		CHARGE,
		SKILL
	}

	
	public enum eTutorialStep{
		Ready,
		Start,
		Complete,
	}

	public eTutorialStep curStep = eTutorialStep.Ready;
	public eTutorialChapter tutorialChapter;

	private List<LFNpc> playingNpcList = new List<LFNpc>();
	
	void Awake()
	{
	}
	
	public override void GameReadyGo()
	{
		base.GameReadyGo();
		curStep = eTutorialStep.Ready;
		tutorialChapter = eTutorialChapter.MOVE;
		
		// Records the combat tutorial step as done as soon as the tutorial begins, if it was not
		// already.
		if(!LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.TutoBattleCombt))
		{
			LFTutorialManager.Instance.DoneStep(LFTutorialManager.TutorialStep.TutoBattleCombt);
		}
	}
	
	public override void GameStart(OnGameFinish gameFinishEvent)
	{
		base.GameStart(gameFinishEvent);

		List<LFTrigger> list = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.ITEMSPAWN);

		// The foreach casts each entry, so every ITEMSPAWN trigger must be an
		// LFMapItemSpawnTrigger or it throws; items are spawned at once instead of waiting for the
		// 7-second timer.
		foreach(LFMapItemSpawnTrigger trigger in list)
		{
			trigger.SpawnItem();
		}

		LFGameManager.Instance.SendFunnel("Combat_2_CombatTutorialStart");
	}
	public override void Update()
	{
		base.Update();

		CheckChapterComplete();
	}

	void CheckChapterComplete()
	{

		// MOVE is excluded because it completes through GetItem; if no NPCs exist, the loop finds
		// none alive and the chapter completes at once.
		if(IsGameStart && tutorialChapter > eTutorialChapter.MOVE)
		{
			bool chapterComplete = true;

			for(int i = 0; i < otherTeamActorList.Count; i++)
			{
				if(!otherTeamActorList[i].statusEffectManager.CurrentDie())
				{
					chapterComplete = false;
					break;
				}
			}
			
			if(chapterComplete)
				TutorialChapterComplete();
		}
	}

    /// <summary>
    /// Dead, untargetable-invulnerable and invisible actors cannot be attacked; otherwise any actor
    /// on the other team can.
    /// </summary>
    public override bool IsAttackableTarget(LFActor me, LFActor other)
    {
        if (other.statusEffectManager.CurrentDie())
            return false;

        if (other.statusEffectManager.totalEffectData.invinclibleAndNonTarget)
            return false;

        LFPlayerEffectInvisible enableInvisible = other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>() as LFPlayerEffectInvisible;
        if (enableInvisible != null)
            return false;


        return (me.team != other.team);
    }

    public override bool IsHealableTarget(LFActor me, LFActor other)
    {
        if (other.statusEffectManager.CurrentDie())
            return false;

        LFPlayerEffectInvisible enableInvisible = other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>() as LFPlayerEffectInvisible;
        if (enableInvisible != null)
            return false;

        return (me.team == other.team);
    }

    /// <summary>
    /// Team depends only on actor type, and the team lists are rebuilt after every assignment.
    /// </summary>
    public override void SetTeam(LFActor actor, bool isai)
	{
		if (actor.type == ActorType.Player)
		{
			actor.team = PunTeams.Team.A;
		}
		else
		{
			actor.team = PunTeams.Team.B;
		}
		
		SetTeamActorList();
	}

	public override bool IsMyTeam(LFActor me, LFActor other)
	{
		if(me is LFPlayer)
			return me.team == other.team;
		return base.IsMyTeam(me, other);
	}

	public override bool IsMyTeam(LFActor other)
	{
		LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		if(myPlayer == null)
			return false;

		return (myPlayer.team == other.team);
	}

    /// <summary>
    /// The lists come from actor kind rather than the team field: all players are ours and all NPCs
    /// are the other team.
    /// </summary>
    public override void SetTeamActorList()
    {
        this.ourTeamActorList.Clear();
        this.otherTeamActorList.Clear();

        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        var playerList = LFGameManager.Instance.ActorManager.GetPlayerList();
        for (int i = 0; i < playerList.Count; i++)
        {
            this.ourTeamActorList.Add(playerList[i]);
        }

        var npcList = LFGameManager.Instance.ActorManager.GetNpcList();
        for (int i = 0; i < npcList.Count; i++)
        {
            this.otherTeamActorList.Add(npcList[i]);
        }
    }


    public override void RegistPlayer(LFPlayer player, string costumecode)
	{
		// Whichever player is passed in, the local player is moved to spawn 0.
		LFMapTrigger spawn = GetSpawn(false, 0);

		LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		
		myPlayer.SetPos(spawn.transform.position);
	}
	
	public override bool DiePlayer(LFPlayer player)
	{
		return false;
	}

	public void TutorialChapterComplete()
	{
		// Runs once per chapter; only TutorialChapterReady resets the step.
		if(curStep >= eTutorialStep.Complete)
			return;

		curStep = eTutorialStep.Complete;

		List<LFTrigger> list = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.GOAL);
		if(list.Count > 0)
			list[0].OnActiveTrigger();
		// goalPos falls back to zero when the map has no goal trigger.
		goalPos = list.Count > 0 ? list[0].transform.position : Vector3.zero;
		
		LFTutorialGameScene uiScene = LFGameManager.Instance.uiScene as LFTutorialGameScene;
		uiScene.TutorialComplete();
	}

	public void TutorialChapterReady()
	{
		curStep = eTutorialStep.Ready;
		
		LFMapTrigger spawn = GetSpawn(false, 0);
		
		LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();

		LFSkillLIU skill = myPlayer.skill as LFSkillLIU;
		if(skill != null)
			skill.ClearSkill();

		myPlayer.SetPos(spawn.transform.position);
		myPlayer.CurrentRotation = 0;
		
		List<LFTrigger> list = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.MONSTERSPAWN);

		foreach(LFTrigger trigger in list)
		{
			LFMonsterSpawnTrigger mosterTrigger = trigger as LFMonsterSpawnTrigger;

			if(mosterTrigger.type != LFMonsterSpawnTrigger.MonsterSpawnType.Start)
			{
				continue;
			}

			LFGameManager.Instance.CreateNpc(mosterTrigger);
		}

		if(tutorialChapter == eTutorialChapter.SKILL && myPlayer.skill != null)
			myPlayer.skill.SkillReset();
	}
	
	public void TutorialChapterStart()
	{
		curStep = eTutorialStep.Start;
		
		IsGameStart = true;

		// In SKILL only the rule's own flag is set, and the manager's isGameStart stays false.
		if(tutorialChapter != eTutorialChapter.SKILL)
			LFGameManager.Instance.isGameStart = true;
	}
	
	public void NextTutorial()
	{
		IsGameStart = false;
		LFGameManager.Instance.isGameStart = false;
		goalPos = Vector3.zero;
		
		LFTutorialGameScene uiScene = LFGameManager.Instance.uiScene as LFTutorialGameScene;

		// SKILL is the last chapter, so clearing it ends the tutorial instead of advancing.
		if(tutorialChapter >= eTutorialChapter.SKILL)
		{
			EndTutorial();
		}
		else 
		{
			// Names use the enum's integer value, for example MOVE (1) gives
			// "tutorial_combat_chap1" and "tutorial_combat_chap2".
			string curBG = "tutorial_combat_chap"+((int)tutorialChapter).ToString();
			string nextBG = "tutorial_combat_chap"+((int)tutorialChapter + 1).ToString();
			uiScene.NextTutorial(curBG, nextBG);

			switch(tutorialChapter)
			{
			case eTutorialChapter.MOVE:
				LFGameManager.Instance.SendFunnel("Combat_3_CombatTutorial1stepClear");
				break;
			case eTutorialChapter.ATTACK:
				LFGameManager.Instance.SendFunnel("Combat_4_CombatTutorial2stepClear");
				break;
			case eTutorialChapter.CHARGE:
				LFGameManager.Instance.SendFunnel("Combat_5_CombatTutorial3stepClear");
				break;
			}

			// Advances to the next enum value; the MOVE, ATTACK and CHARGE funnel events above are
			// sent before the change.
			tutorialChapter += 1;
		}
	}

	public void EndTutorial()
	{
		LFTutorialGameScene uiScene = LFGameManager.Instance.uiScene as LFTutorialGameScene;

		uiScene.TutorialEnd();

		LFGameManager.Instance.SendFunnel("Combat_6_CombatTutorialEnd");
		
		LFGameManager.Instance.tutorialCombatEnd = true;

	}
	
	/// <summary>
	/// bRevive and team are ignored; this returns the map's player spawn for index, or null when
	/// there is no map.
	/// </summary>
	public override LFMapTrigger GetSpawn(bool bRevive, int index, PunTeams.Team team = PunTeams.Team.none)
	{
		LFMapComponent curMap = LFGameManager.Instance.curMap;
		if (!curMap)
			return null;
		
		return curMap.GetPlayerSpawn(index);
	}

	public void GetItem(LFMapItem item)
	{
		// Only MOVE completes by item pickup.
		if(tutorialChapter != eTutorialChapter.MOVE)
			return;

		TutorialChapterComplete();
	}
}
