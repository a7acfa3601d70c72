/*
 * Serializable data classes describe matchmaking requests and replies: an option map of integer
 * flags sent with a request, and a response holding an error code, a message and a Data payload.
 * Data carries room state, players, team lists and a loose property map; it derives room capacity
 * from the "type" property.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx;
using JsonFx.Json;

// LFMatchMakingOption
// LFMatchPlayerInfo
// LFMatchTeamInfo
// LFMatchMakingResponse
// LFMatchMakingResponse.Data
// LFMatchMakingResponse.Data.maxplayerCount
// LFMatchMakingResponse.Data.GetPropertyInt(string key)

//======================
// LFMatchMakingOption
//======================
[Serializable]
public class LFMatchMakingOption {
	public Dictionary<string, int> options = new Dictionary<string, int>();

	/// <summary>
	/// Stores isTeam as 1 or 0 and the enum's integer value under "type".
	/// </summary>
	public static LFMatchMakingOption Create(bool team = false, LFMATCHINGUSERTYPE user = LFMATCHINGUSERTYPE.U3VS3) {
		LFMatchMakingOption option = new LFMatchMakingOption() {
			options = {
				{ "isTeam", team ? 1 : 0 },
				{ "type", (int)user },
			}
		};
		return option;
	}

	/// <summary>
	/// Returns an option whose map is empty.
	/// </summary>
	public static LFMatchMakingOption CreateForceStart() {
		LFMatchMakingOption option = new LFMatchMakingOption() {
		};
		return option;
	}
}

//======================
// LFMatchPlayerInfo
//======================
[Serializable]
public class LFMatchPlayerInfo {
	public string id;
	public string nick;
	public int actor;
	public int score;
	public string group;
}

//======================
// LFMatchTeamInfo
//======================
[Serializable]
public class LFMatchTeamInfo {
	public List<LFMatchPlayerInfo> A = new List<LFMatchPlayerInfo>();
	public List<LFMatchPlayerInfo> B = new List<LFMatchPlayerInfo>();
}

//======================
// LFMatchMakingResponse
//======================
[Serializable]
public class LFMatchMakingResponse {
	public class Data {
		public int maxplayerCount
		{
			get
			{
				// Twice the "type" property, so type 3 gives 6; throws if "type" is missing or is
				// not a boxed int.
				return (int)properties["type"] * 2;
			}
		}
		public string roomName;
		public int isReady;
		public int score;
		public string type;
		public string subtype;
		public LFMatchTeamInfo matching;
		public Dictionary<string, object> properties = new Dictionary<string, object>();
		public List<LFMatchPlayerInfo> players = new List<LFMatchPlayerInfo>();
		public int GetPropertyInt(string key)
		{
			if (properties.ContainsKey(key))
			{
				// A missing key returns 0, so a stored 0 can't be told apart from absence.
				return (int)properties[key];
			}
			return 0;
		}
	}
	public int error;
	public string message;
	public int code;
	public Data data;
}
