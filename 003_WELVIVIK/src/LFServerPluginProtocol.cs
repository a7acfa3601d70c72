/*
 * Plain request and response containers for the game server plugin, with public fields that a
 * serialiser fills or reads by name and no behaviour of their own. Responses nest their content
 * under a data field. For example, game-over results hold one entry per user_idx, each with its
 * tier change, mission flag and list of rewards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class LFServerPluginReqChapterEnd
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
}

[Serializable]
public class LFServerPluginResGameOver : LFServerPluginResDataBase
{
    public LFServerPluginResGameOverContainer data;
}

[Serializable]
public class LFServerPluginResGameOverContainer
{
    public List<LFServerPluginResResult> resResultOfGame;
}

[Serializable]
public class LFServerPluginResResult
{
    public int user_idx;
    public string tier;
    public int updown;
    public bool mission_complete;

    public List<LFServerPluginResReward> rewards;
}


public class LFServerPluginResReward
{
    public string type;
    public string card;
    public int rank;
    public int badge;
    public int card_value;
}

public class LFServerPluginReqStoryGameOver
{
    public string playerUuid;
    public int chapterID;
    public string chapterCode;
}


[Serializable]
public class LFServerPluginReqLobbyStart
{
    public LFServerPluginReqLobbyStartContainer data;
}

public class LFServerPluginReqLobbyStartContainer
{
    public List<string> uuid;
}


[Serializable]
public class LFServerPluginReqKillRequestReq
{
    public string killerteam;
    public string killer;
    public string dead;
    public int type;
    public string resObj;
}

[Serializable]
public class LFServerPluginReviveReq {
    public string uuid;
}

public class LFServerPluginResRevive {
    /// <summary>
    /// The revive response reuses the request type as its payload, so it carries just the revived
    /// player's uuid.
    /// </summary>
    public LFServerPluginReviveReq data;
}
