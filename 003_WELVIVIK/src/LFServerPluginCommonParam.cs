/*
 * Defines the command names and JSON data shapes exchanged with the Photon server plugin.
 * Responses share an envelope of error, code, message and command. LFServerPluginResDataBase
 * carries these fields, and each typed response derives from it and adds a data field with a
 * mode-specific container. LFServerPluginResHeader<T> repeats the envelope around a generic data
 * field. This lets a caller first read command with the base type, then parse the same string
 * again into the concrete response class. Req classes are shapes sent to the plugin. The plain
 * containers hold payloads for kill, item, rule-time, episode flag and story chapter events.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using System;

#region GameRoomServerPlugin
/// <summary>
/// These values are compared against the envelope's command field. For example, the lobby
/// callback's "lobby_start" and "start" checks correspond to LOBBYSTART and GAMESTART.
/// </summary>
public class LFGAMEPLUGINCOMMAND
{
    public const string GAMEREADY = "ready";          // 게임준비완료
    public const string GAMESTART = "start";               // 게임시작신호
    public const string GAMEEND = "end";               // 게임종료신호
    public const string NOTICE = "notice";              // 공지
    public const string KILL = "kill";        // 킬 승리 판정
    public const string WARNING = "warning";             // 지역이탈 경고
    public const string CUTDOWN = "cutdown";             // 지역이탈에 따른 사망
    public const string SPAWN = "spawn";               // 아이템 스폰신호
    public const string PICK = "pick";                // 아이템 픽업
    /// <summary>
    /// The value is "ruleTime" in camel case, unlike most other commands, so comparisons must match
    /// this exact casing.
    /// </summary>
    public const string RULETIME = "ruleTime";           // 페트릭 모드 전용
    public const string GAMEOVER = "gameover";            // 게임최종결과통보
    //에피모드 패킷
    public const string TRYGETFLAG = "try";        // 깃발 획득 시도
    public const string CANCELGETFLAG = "cancel";  // 깃발 획득 취소
    public const string GETFLAG = "keep";          // 깃발 획득 완료
    public const string DROPFLAG = "drop";         // 깃발 드랍
    public const string RAISETEAMPOINT = "raise_point";  // 깃발 획득에 따른 팀포인트
    public const string CHAPTERSTART = "chapter_start";  // 챕터시작
    public const string DIRECTEND = "direct_end";  // 1러닝제거
    public const string CHAPTERMISSIONCOMPLETE = "chapter_mission_complete";  // 미션성공
    public const string CHAPTEREND = "chapter_end"; 
    public const string TRIGGEREVENT = "trigger_event";  // 트리거 이벤트

    public const string PLAYERGAMEOVER = "player_game_over";
    public const string LOBBYSTART = "lobby_start";

    public const string REVIVE = "resurrection";
}
#endregion

#region ServerPlugin Define
/// <summary>
/// The field initializers give 0 and empty strings, so a newly constructed instance has no null
/// strings.
/// </summary>
[System.Serializable]
public class LFServerPluginResDataBase
{
    public int error = default(int);
    public int code = default(int);
    public string message = string.Empty;
    public string command = string.Empty;   
};

[Serializable]
//Request
public class LFServerPluginReqData
{
	/// <summary>
	/// Starts as an empty dictionary, so options can be added without a null check.
	/// </summary>
	public Dictionary<string, string> options = new Dictionary<string, string>();
}
/// <summary>
/// Carries an event id with an integer parameter array and a long server time. It appears inside
/// the rule-time response container.
/// </summary>
public class LFServerPluginReqTimeEvent
{
    public int eventId;
    public int[] param;
    public long servertime;
}
#region KILL
/// <summary>
/// Killer and dead are strings, and killerteam names the killer's team as a string rather than an
/// enum.
/// </summary>
[Serializable]
public class LFServerPluginKillData
{
    public string killerteam;
    public string killer;
    public string dead;
    public int type = default(int);
    public string resObj;
}
#endregion

#region ITEM
/// <summary>
/// Spawn data uses a string type with an integer item index, while pick data identifies the item by
/// a string id.
/// </summary>
public class LFServerPluginSpawnData
{
    public string type;
    public int itemIdx = default(int);
}

public class LFServerPluginPickData
{
    public string itemId;
    public string pickplayer;
    public int picktype = default(int);
}
#endregion
#endregion
#region Episode ServerPlugin Define
//Cloud::Epi 서버에 요청
public class LFServerPluginActionOnFlagData
{
    public string playerId;
    public int action;
    public float positionX;
    public float positionY;
}

//Cloud::Epi 서버에 요청
public class LFServerPluginTeamPoint
{
    public string playerId;
    public int mode;
    public int point;
}

//Cloud::Epi 서버에 요청
public class LFServerPluginSuddenTeamPoint
{
    public int mode;
    public int point;
}


/// <summary>
/// The new() constraint lets data start as a fresh T, so the data field is not null on a newly
/// built header.
/// </summary>
[System.Serializable]
public class LFServerPluginResHeader<T> where T : LFServerPluginResDataBase, new()
{
    public int error = default(int);
    public int code = default(int);
    public string message = string.Empty;
    public string command = string.Empty;
    public T data = new T();
};

#region SeverPlugin Res
/// <summary>
/// Shared by the ready and start responses; players maps string keys to per-player data.
/// </summary>
[System.Serializable]
public class LFServerPluginResDataReadyStart
{
    public Dictionary<string, LFServerPluginPlayerData> players;
};

/// <summary>
/// Same container as LFServerPluginResDataStart; the two types differ only by name.
/// </summary>
[System.Serializable]
public class LFServerPlayerDataReady : LFServerPluginResDataBase
{
    public LFServerPluginResDataReadyStart data;
};

[System.Serializable]
public class LFServerPluginResDataStart : LFServerPluginResDataBase
{
    public LFServerPluginResDataReadyStart data;
};

[System.Serializable]
public class LFServerPluginResDataNotice : LFServerPluginResDataBase
{
};

#region Kill
[System.Serializable]
public class LFServerPluginResKillData : LFServerPluginResDataBase
{
    public LFServerPluginResKillContainer data;
};

/// <summary>
/// One kill response carries the killer and victim pair, the A and B figures in killinfo, the A and
/// B kill counts, and updated per-player data.
/// </summary>
[System.Serializable]
public class LFServerPluginResKillContainer
{
    public LFKillData fight;
    public LFKillInfo killinfo;
    public LFKillCountData killcount;
    public Dictionary<string, LFServerPluginPlayerData> players;
};



#endregion

#region ITEM
[System.Serializable]
public class LFServerPluginResItemSpawnData : LFServerPluginResDataBase
{
    public LFServerPluginItemsContainer data;
};

/// <summary>
/// Each entry in items describes one item slot, with its id, type, last player and last time.
/// </summary>
[System.Serializable]
public class LFServerPluginItemsContainer
{
    public List<LFServerPluginItemData> items;

    [System.Serializable]
    public class LFServerPluginItemData
    {

        public int isEmpty;
        public string id;
        public int type;
        public string lastPlayer;
        public long lastTime;

    }
};

/// <summary>
/// Does not derive from LFServerPluginResDataBase, so it has no envelope fields of its own.
/// </summary>
public class LFServerPluginResPickItem
{
    public LFServerPluginPickItemContainer data;
};


public class LFServerPluginPickItemContainer
{
    public LFServerPluginPickItemData item;
    public Dictionary<string, LFServerPluginPlayerData> players;

    /// <summary>
    /// Next item id and next creation time are sent together with the picked item.
    /// </summary>
    public class LFServerPluginPickItemData
    {
        public int idx;
        public string playerUuid;
        public int type;
        public string currentItemId;
        public string nextItemId;
        public int nextCreateTime;
        public string resObj;
        public int pickType;
    }
};
#endregion

#region PETRIC
/// <summary>
/// Wraps a single LFServerPluginReqTimeEvent under the ruletime key.
/// </summary>
[System.Serializable]
public class LFServerPluginResRuleTime : LFServerPluginResDataBase
{
    public LFServerPluginResRuleTimeContainer data;
};

public class LFServerPluginResRuleTimeContainer
{
    public LFServerPluginReqTimeEvent ruletime;
};
#endregion
#region GameOver
/// <summary>
/// Per-player state reused by the ready, start, kill and pick responses. characterStatus lists each
/// character's id, status and killedBy.
/// </summary>
[System.Serializable]
public class LFServerPluginPlayerData
{
    public int killCount;
    public int deadCount;
    public int gameOver;
    public int actorNr;
    public int isReady;
    public int rank;
    public string nickname;
    public List<LFServerPluginCharacterStatus> characterStatus;
}

public class LFServerPluginCharacterStatus
{
    public int id;
    public int status;
    public string killedBy;
}

[System.Serializable]
public class LFServerPluginResDataGameEnd : LFServerPluginResDataBase
{
    public LFServerPluginGameEnd data;
};

/// <summary>
/// End data carries the end type, the winner as a string, and an episode code and difficulty as
/// strings.
/// </summary>
public class LFServerPluginGameEnd
{
    public int endType;
    public string winner;
    public string EpisodeCode;
    public string Difficulty;
}

/// <summary>
/// Holds only the end type.
/// </summary>
public class LFServerPluginSurvivalGameEnd
{
    public int endType;
}

#endregion


#region Episode
/// <summary>
/// Team points arrive as separate A and B totals along with the mode.
/// </summary>
public class LFServerPluginResRaisePoint : LFServerPluginResDataBase
{
    public LFServerPluginResRaisePointContainer data;
};

public class LFServerPluginResRaisePointContainer
{
    public int mode;

    public int ateampoint;
    public int bteampoint;
};

/// <summary>
/// Gives the acting player's uuid and a 2D position as positionX and positionY.
/// </summary>
public class LFServerPluginResFlagOnAction : LFServerPluginResDataBase
{
    public LFServerPluginResFlagOnActionContainer data;
};

public class LFServerPluginResFlagOnActionContainer
{
    public string playerUuid;

    public float positionX;
    public float positionY;
};


[System.Serializable]
public class LFKillData
{
    public string dead;
    public string killer;
}

/// <summary>
/// A and B here are integer counts, alongside a resource object name and a type.
/// </summary>
public class LFKillInfo
{
    public int A;
    public int B;

    public string resObj;
    public int type;
}

[System.Serializable]
public class LFKillCountData
{
    public int A;
    public int B;
}

#endregion

#region STORY MODE
/// <summary>
/// The data gives the chapter as both a numeric id and a string code.
/// </summary>
[System.Serializable]
//Response
public class LFServerPluginResChapterStart : LFServerPluginResDataBase     //게임시작
{
    public LFServerPluginResChapterStartContainer data;
};

public class LFServerPluginResChapterStartContainer
{
    public int chapterID;
    public string chapterCode;
};

public class LFServerPluginReqChapterReady //체크용(오프라인). 사용하지 않아도 됨.
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
};

//연출 종료
[System.Serializable]
//Response
public class LFServerPluginResDirectEnd : LFServerPluginResDataBase
{
    public LFServerPluginResDirectEndContainer data;
};

public class LFServerPluginResDirectEndContainer
{
    public int chapterID;
    public string chapterCode;
    public int directID;
};

/// <summary>
/// Mirrors LFServerPluginResDirectEndContainer field for field and adds playerUuid.
/// </summary>
public class LFServerPluginReqDirectEnd
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
    public int directID;
};

[System.Serializable]
//Response
public class LFServerPluginResChapterMissionComplete : LFServerPluginResDataBase
{
    public LFServerPluginResChapterMissionCompleteContainer data;
};

public class LFServerPluginResChapterMissionCompleteContainer
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
};

/// <summary>
/// Has the same three fields as LFServerPluginResChapterMissionCompleteContainer.
/// </summary>
public class LFServerPluginReqChapterMissionComplete
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
};

[System.Serializable]
//Response
public class LFServerPluginResTriggerEvent : LFServerPluginResDataBase
{
    public LFServerPluginResTriggerEventContainer data;
};

public class LFServerPluginResTriggerEventContainer
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
    public string triggerKey;
  
    public string eventParam1;
    public string eventParam2;
};

/// <summary>
/// Has the same fields as LFServerPluginResTriggerEventContainer: a trigger key plus two string
/// parameters.
/// </summary>
public class LFServerPluginReqTriggerEvent
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
    public string triggerKey;
    public string eventParam1;
    public string eventParam2;
};


[System.Serializable]
//Response
public class LFServerPluginResChapterEnd : LFServerPluginResDataBase     //게임종료 (오프라인)
{
    public LFServerPluginResChapterEndContainer data;
};

/// <summary>
/// Identifies the chapter that ended and the player uuid with the same three fields used by mission
/// completion.
/// </summary>
public class LFServerPluginResChapterEndContainer
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
};
#endregion STORY MODE

#endregion

#endregion
