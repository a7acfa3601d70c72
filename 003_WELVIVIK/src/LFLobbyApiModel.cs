/*
 * Plain message types for lobby and in-game networking, each a set of public fields whose only
 * behaviour is an optional static Create factory that fills them in one object initializer. Lobby
 * messages stand alone. In-game messages each derive from the empty LFGame_ProtocolBase, so they
 * can be held or passed as one type. Classes without Create must be filled field by field. Most
 * fields carry Photon view or player ids as ints plus the changed value, while two team-battle
 * messages use Unity and PUN types directly.
 */
using System;
using UnityEngine;

#region Lobby
/// <summary>
/// Only this lobby class carries [Serializable]; the other three lobby messages below have no
/// attribute.
/// </summary>
[Serializable]
public class LFLobby_StartGame
{
	public int mode; // lobby mode

	/// <summary>
	/// Create only wraps the initializer; the mode value is stored as given, with no range check.
	/// </summary>
	public static LFLobby_StartGame Create(int value)
	{
		return new LFLobby_StartGame{ mode = value };
	}
}


public class LFLobby_EIcon
{
	public int targetViewId;
	public int iconType;

	public static LFLobby_EIcon Create(int viewid, int type)
	{
		return new LFLobby_EIcon { targetViewId = viewid, iconType = type };
	}
}


public class LFLobby_UserStatus
{
	/// <summary>
	/// photonPlayerId names a Photon player, while targetViewId in LFLobby_EIcon names a view; the
	/// two kinds of id are separate and not interchangeable.
	/// </summary>
	public int photonPlayerId;
	public int playerStatus;

	public static LFLobby_UserStatus Create(int playerid, int status)
	{
		return new LFLobby_UserStatus { photonPlayerId = playerid, playerStatus = status };
	}
}

public class LFLobby_UserCharacterChange
{
	public int photonPlayerId;
	public string costumeCode;

	public static LFLobby_UserCharacterChange Create(int playerid, string code)
	{
		return new LFLobby_UserCharacterChange { photonPlayerId = playerid, costumeCode = code };
	}
}

#endregion

#region InGame
/// <summary>
/// It has no members; its only use here is as the shared base that each LFGame_ class below derives
/// from.
/// </summary>
[Serializable]
public class LFGame_ProtocolBase
{
}

public class LFGame_Rule_GameTimeEvent : LFGame_ProtocolBase
{
	public int timeevent; // 0  == PVPWAIT End  ,  1 == PVP End , 2 == PVE Collapse End , 2 == Finish , TEST BattleTime End =  3 == BattleTimeFinish , 4 == only normal PVP Time
}

public class LFGame_ChangedMonsterHp : LFGame_ProtocolBase
{
	public int networkViewId;
	public int changedHp;

	public static LFGame_ChangedMonsterHp Create(int viewId,int hp)
	{
		return new LFGame_ChangedMonsterHp{changedHp = hp, networkViewId = viewId};
	}
}

public class LFGame_MonsterSpawnTriggerEnter : LFGame_ProtocolBase
{
	public int triggerId;
	public int targetPlayerId;

	public static LFGame_MonsterSpawnTriggerEnter Create(int _triggerId, int _playerId)
	{
		return new LFGame_MonsterSpawnTriggerEnter() { triggerId = _triggerId, targetPlayerId = _playerId };
	}

}

public class LFGame_MonsterStun : LFGame_ProtocolBase
{
	public int viewId;

	public static LFGame_MonsterStun Create(int _viewId)
	{
		return new LFGame_MonsterStun(){viewId = _viewId};
	}
}

public class LFGame_LongDistMonsterFire : LFGame_ProtocolBase
{
	public int viewId;
	/// <summary>
	/// The target position is two separate floats, X and Y, rather than a Vector3.
	/// </summary>
	public float targetX;
	public float targetY;
}

public class LFGame_LongDistMonsterAttack : LFGame_ProtocolBase
{
	public int viewId;
}

public class LFGame_OccuptionStatus : LFGame_ProtocolBase
{
	public float redTime;
	public float blueTime;
	public int opTeam;
	public float takingTime;
	public int takingTeam;
	public bool isBattle;

	/// <summary>
	/// Copies a snapshot of the rule's current state. Both team values go through a byte cast
	/// before widening back to int, so 0–255 arrive unchanged but a larger value keeps only its low
	/// eight bits (258 becomes 2). takingTime goes through Convert.ToSingle, so any numeric type
	/// ends up as float.
	/// </summary>
	public static LFGame_OccuptionStatus Create(LFOccupationRule rule)
	{
		return new LFGame_OccuptionStatus{ redTime = rule.redTeamOccupyingTime
			, blueTime = rule.blueTeamOccupyingTime
			, opTeam = (byte)rule.occupyingTeam
			, takingTime = Convert.ToSingle(rule.takingTime)
			, takingTeam = (byte)rule.takingTeam
			, isBattle = rule.isBattle
		};
	}
}

public class LFGame_GotItem : LFGame_ProtocolBase
{
	public int playerid;
	public int itemViewId;
	public int itemType;
}
#endregion

#region Character

public class LFGame_AttackPlayer : LFGame_ProtocolBase
{
	public int viewId;
	public float angle;
	public int combo;
	public int damage;
}

public class LFGame_ChangedPlayerHp : LFGame_ProtocolBase
{
	public int viewId;
	public int hp;
	public int shieldhp;
}
#endregion


public class LFGame_NonPlayerDamage : LFGame_ProtocolBase
{
	public int type;
	public int viewId;
	public int damage;
}



public class LFGame_PlayerDamage : LFGame_ProtocolBase
{
	public int viewId;
	public int attackerId;
	public int damage;
	public bool cri;
	public bool avo;
	public bool dash;
}

public class LFGame_PlayerHeal : LFGame_ProtocolBase
{
	public int viewId;
	public int attackerId;
	public int damage;
}

public class LFGame_PlayerChangeStatus : LFGame_ProtocolBase
{
	public int viewid;
	/// <summary>
	/// Stored as a byte, so only status values 0–255 fit.
	/// </summary>
	public byte changestatus;
}


public class LFGame_EffectFinish : LFGame_ProtocolBase
{
	public int viewId;
}

public class LFGame_LonkyBomb : LFGame_ProtocolBase
{
	public int lonkyViewId;
	public int bombViewId;
}

public class LFGame_PlayerOPT : LFGame_ProtocolBase
{
	public int viewId;
	public string opt;
}

public class LFGame_PlayerCC : LFGame_ProtocolBase
{
	public int viewId;
	public int targetViewId;
	public string cc;
	public float param1;
}

public class LFGame_ChangeBlockHP : LFGame_ProtocolBase
{
	public int blockid;
	public int hp;
	public int damage;

	/// <summary>
	/// The message carries both the remaining hp and the damage dealt, so a receiver gets both
	/// without deriving one from the other.
	/// </summary>
	public static LFGame_ChangeBlockHP Create(int _blockid, int _hp, int _damage)
	{
		return new LFGame_ChangeBlockHP{blockid = _blockid, hp = _hp, damage = _damage};
	}
}

public class LFGame_ReviveBlock : LFGame_ProtocolBase
{
	public int blockid;

	public static LFGame_ReviveBlock Create(int _blockid)
	{
		return new LFGame_ReviveBlock{blockid = _blockid};
	}
}

public class LFGame_DisableBlock : LFGame_ProtocolBase
{
	public int blockid;

	public static LFGame_DisableBlock Create(int _blockid)
	{
		return new LFGame_DisableBlock{blockid = _blockid};
	}
}

public class LFGame_PlayerRot : LFGame_ProtocolBase
{
	public int viewId;
	public int combo;
	public float angle;

	public static LFGame_PlayerRot Create(int _viewId, int _combo, float _angle)
	{
		return new LFGame_PlayerRot{viewId = _viewId, combo = _combo, angle = _angle};
	}
}

public class LFGame_PlayerEffect : LFGame_ProtocolBase
{
	public int viewId;
	public int effectType;
	public bool isAdd;
	/// <summary>
	/// The 1f default only matters when an instance is built without Create, because Create always
	/// overwrites duration with its argument.
	/// </summary>
	public float duration = 1f;

	public static LFGame_PlayerEffect Create(int _viewId, int _effectType, bool _isAdd, float duration)
	{
		return new LFGame_PlayerEffect {viewId = _viewId, effectType = _effectType, isAdd = _isAdd, duration = duration};
	}
}

public class LFGame_SetPlayerEffect : LFGame_ProtocolBase
{
	public int viewId;
	public int targetId;
	public int effectType;
	/// <summary>
	/// As in LFGame_PlayerEffect, Create always replaces this 1f default with the caller's
	/// duration.
	/// </summary>
	public float duration = 1f;

	public static LFGame_SetPlayerEffect Create(int _viewId, int _targetid, int _effectType, float duration)
	{
		return new LFGame_SetPlayerEffect { viewId = _viewId, targetId = _targetid, effectType = _effectType, duration = duration };
	}
}

public class LFGame_OnUseSkill : LFGame_ProtocolBase
{
	public int viewId;
	public int targetviewId;

	/// <summary>
	/// Omitting target stores -1 in targetviewId; Create checks neither id.
	/// </summary>
	public static LFGame_OnUseSkill Create(int _viewId, int target = -1)
	{
		return new LFGame_OnUseSkill{viewId = _viewId, targetviewId = target};
	}
}

public class LFGame_PlayerPush : LFGame_ProtocolBase
{
	public int viewId;
	public int targetviewId;
	public float pushangle;

	public static LFGame_PlayerPush Create(int _viewId, int _target, float angle)
	{
		return new LFGame_PlayerPush { viewId = _viewId, targetviewId = _target, pushangle = angle};
	}
}

public class LFGame_PlayerForceIdle : LFGame_ProtocolBase
{
	public int viewId;
}


// 폭탄, 함정
public class LFGame_CreateTrap : LFGame_ProtocolBase
{
	public int ownerviewid;
	public int createCount;
}

public class LFGame_RemoveTrap : LFGame_ProtocolBase
{
	public int trapViewId;
}

public class LFGame_Finish : LFGame_ProtocolBase
{
	public int winTeam;

	public static LFGame_Finish Create(int _winTeam)
	{
		return new LFGame_Finish{ winTeam = _winTeam};
	}

}

public class LFGame_PlayerKillBonus : LFGame_ProtocolBase
{
	public int KillerViewId;
	public int killedViewId;
}

public class LFGame_TeamBattleGainFlagPlayer : LFGame_ProtocolBase
{
	public int GainPlayerID;
	public bool isGain;
}

public class LFGame_TeamBattleGetFlag : LFGame_ProtocolBase
{
	public int GetPlayerID;
}

public class LFGame_TeamBattleDropFlag : LFGame_ProtocolBase
{
	public int DropPlayerID;
	/// <summary>
	/// Vector3 comes from UnityEngine, which is why this file imports it.
	/// </summary>
	public Vector3 DropPosition;
}

public class LFGame_TeamBattleGainPoint : LFGame_ProtocolBase
{
	public int gainPlayerID;
	/// <summary>
	/// The team is PUN's PunTeams.Team enum, unlike opTeam, takingTeam and winTeam elsewhere in
	/// this file, which are plain ints.
	/// </summary>
	public PunTeams.Team gainTeam;
	public float gainPoint;
	public float totalPoint;
}

public class LFGame_BossChangePhase : LFGame_ProtocolBase
{
	public string curPhase; // Phase1 , Phase2

	/// <summary>
	/// The phase is sent as a free-form string; Create does not check it against any list.
	/// </summary>
	public static LFGame_BossChangePhase Create(string phase)
	{
		return new LFGame_BossChangePhase() { curPhase = phase };
	}
}


public class LFGame_MovieSkip : LFGame_ProtocolBase
{
	public int playerID;
}

public class LFGame_TriggerEvent : LFGame_ProtocolBase
{
	public int eventId;
	public string triggerKey;
	public int targetViewID;
	public string eventParam1;
	public string eventParam2;

	/// <summary>
	/// The two string params are optional, so callers can send only the id, key and view id; every
	/// value is stored exactly as passed.
	/// </summary>
	public static LFGame_TriggerEvent Create(int eventid,string triggerkey,int viewid ,string param1 = "", string param2 = "")
	{
		return new LFGame_TriggerEvent()
		{
			eventId = eventid
			, triggerKey = triggerkey
			, targetViewID = viewid
			, eventParam1 = param1
			, eventParam2 = param2
		};
	}
}

public class LFGame_Story_ChapterStart : LFGame_ProtocolBase
{
	public int playerID;
}

public class LFGame_Story_DirectEndReady : LFGame_ProtocolBase
{
	public int playerID;
}

public class LFGame_Story_DirectEndStart : LFGame_ProtocolBase
{
	public int playerID;
}


public class LFGame_SleepModeActive : LFGame_ProtocolBase
{
	public int playerID;
	public int playerViewID;
	public bool isActive;
}

public class LFGame_Story_Portal : LFGame_ProtocolBase
{
	public int playerID;
	public int portalID;
	public int chapterID;
}
