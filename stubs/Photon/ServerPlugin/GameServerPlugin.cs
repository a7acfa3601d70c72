// Stand-in for the game's Photon server plugins (a game server, not rebuilt): one plain plugin per room that reads the requests the client
// raises (codes 151-180, JSON under "data") and answers with event 150, {"command": ..., "data": ...}, from the room's own state.
// At the game's end it records each player's result on the REST game server, whose address the setting WELVIVIK_API holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class GameServerPlugin
{
	public const byte ServerResponse = 150;
	public const string ApiVariable = "WELVIVIK_API";
	// A survival player is out at the third death (LFSurvivalPlayerData.Die).
	const int ItemSlots = 8, ItemRespawnSeconds = 10, Lives = 3, SurvivalSlots = 6;
	static readonly HttpClient http = new HttpClient();

	class PlayerState
	{
		public int killCount, deadCount, gameOver, isReady, rank;
	}

	class ItemSlot
	{
		public string id;
		public int type;
		public string lastPlayer;
	}

	readonly Room room;
	readonly Dictionary<string, PlayerState> states = new Dictionary<string, PlayerState>();
	readonly HashSet<int> ready = new HashSet<int>(), lobbyReady = new HashSet<int>();
	readonly Dictionary<string, HashSet<int>> waits = new Dictionary<string, HashSet<int>>();
	readonly List<string> deathOrder = new List<string>();
	readonly ItemSlot[] items = new ItemSlot[ItemSlots];
	int itemCounter, teamPointA, teamPointB, killsA, killsB;
	bool started, ended;
	string flagHolder;

	public GameServerPlugin(Room room)
	{
		this.room = room;
	}

	public string Mode
	{
		get { return room.Plugins.Length > 0 ? room.Plugins[0] : string.Empty; }
	}

	internal void OnRaiseEvent(int senderId, byte eventCode, object content)
	{
		JObject data = RequestData(content);
		switch (eventCode)
		{
			case 151: Ready(senderId); break;
			case 180: LobbyReady(senderId); break;
			case 152: Pick(data); break;
			case 155: Spawn(data); break;
			case 157: GameEnd(data); break;
			case 161:
				data["servertime"] = (long)(PhotonNetwork.time * 1000);
				Broadcast("ruleTime", new JObject { ["ruletime"] = data });
				break;
			case 164:
				State((string)data["playerUuid"]).gameOver = 1;
				Broadcast("player_game_over", data);
				break;
			case 165: WaitForAll(senderId, "chapter_start", "chapter" + data["chapterID"], new JObject { ["chapterID"] = data["chapterID"], ["chapterCode"] = data["chapterCode"] }); break;
			case 167: WaitForAll(senderId, "direct_end", "direct" + data["chapterID"] + "_" + data["directID"], new JObject { ["chapterID"] = data["chapterID"], ["chapterCode"] = data["chapterCode"], ["directID"] = data["directID"] }); break;
			case 169: Broadcast("trigger_event", data); break;
			case 170: Broadcast("chapter_end", data); break;
			case 171: FlagAction(data); break;
			case 172: RaisePoint((int)data["mode"], (int)data["point"], TeamOf((string)data["playerId"])); break;
			case 173: RaisePoint((int)data["mode"], (int)data["point"], null); break;
			case 174: Kill(data); break;
			case 175: Broadcast("resurrection", new JObject { ["uuid"] = data["uuid"] }); break;
		}
	}

	// Requests carry a dictionary whose "data" entry is JSON; the ready request is a bare string.
	static JObject RequestData(object content)
	{
		var options = content as IDictionary<string, string>;
		string json;
		if (options != null && options.TryGetValue("data", out json) && !string.IsNullOrEmpty(json))
			return JObject.Parse(json);
		return new JObject();
	}

	IEnumerable<PhotonPlayer> Players
	{
		get { return PhotonNetwork.networkingPeer.mActors.Values.OrderBy(p => p.ID); }
	}

	static string Uuid(PhotonPlayer player)
	{
		return player.CustomProperties["uuid"] as string ?? player.UserId ?? player.ID.ToString();
	}

	PlayerState State(string uuid)
	{
		PlayerState state;
		if (!states.TryGetValue(uuid ?? string.Empty, out state))
			states[uuid ?? string.Empty] = state = new PlayerState();
		return state;
	}

	string TeamOf(string uuid)
	{
		PhotonPlayer player = Players.FirstOrDefault(p => Uuid(p) == uuid);
		PunTeams.Team team = player == null ? PunTeams.Team.none : player.GetTeam();
		return team == PunTeams.Team.none ? null : team.ToString();
	}

	// ---- flow ----

	void Ready(int senderId)
	{
		ready.Add(senderId);
		foreach (PhotonPlayer p in Players)
			State(Uuid(p)).isReady = ready.Contains(p.ID) ? 1 : 0;
		Broadcast("ready", new JObject { ["players"] = PlayersTable() });
		if (!started && Players.All(p => ready.Contains(p.ID)))
		{
			started = true;
			Broadcast("start", new JObject { ["players"] = PlayersTable() });
		}
	}

	void LobbyReady(int senderId)
	{
		lobbyReady.Add(senderId);
		if (Players.All(p => lobbyReady.Contains(p.ID)))
		{
			lobbyReady.Clear();
			Broadcast("lobby_start", new JObject { ["uuid"] = new JArray(Players.Select(Uuid)) });
		}
	}

	// Answers once every actor of the room has asked for the same step.
	void WaitForAll(int senderId, string command, string step, JObject answer)
	{
		HashSet<int> waiting;
		if (!waits.TryGetValue(step, out waiting))
			waits[step] = waiting = new HashSet<int>();
		waiting.Add(senderId);
		if (Players.All(p => waiting.Contains(p.ID)))
		{
			waits.Remove(step);
			Broadcast(command, answer);
		}
	}

	// ---- items ----

	void Spawn(JObject data)
	{
		int kinds = (string)data["type"] == "B" ? 6 : 5;
		int index = (int?)data["itemIdx"] ?? -1;
		for (int i = 0; i < ItemSlots; i++)
			if ((index < 0 || index == i) && items[i] == null)
				items[i] = new ItemSlot { id = "item_" + (++itemCounter), type = UnityEngine.Random.Range(0, kinds) };
		var list = new JArray();
		foreach (ItemSlot slot in items)
			list.Add(new JObject { ["isEmpty"] = slot == null ? 1 : 0, ["id"] = slot == null ? string.Empty : slot.id, ["type"] = slot == null ? 0 : slot.type,
				["lastPlayer"] = slot == null ? string.Empty : slot.lastPlayer ?? string.Empty, ["lastTime"] = 0 });
		Broadcast("spawn", new JObject { ["items"] = list });
	}

	// The first pick of an item wins; the slot is free until the client asks for a new spawn after nextCreateTime.
	void Pick(JObject data)
	{
		string itemId = (string)data["itemId"];
		int index = Array.FindIndex(items, s => s != null && s.id == itemId);
		if (index < 0)
			return;
		ItemSlot slot = items[index];
		items[index] = null;
		int pickType = (int?)data["picktype"] ?? 0;
		string picker = (string)data["pickplayer"];
		if (pickType == 0)
		{
			int viewId;
			PhotonView view = int.TryParse(picker, out viewId) ? PhotonView.Find(viewId) : null;
			if (view != null && view.owner != null)
				picker = Uuid(view.owner);
		}
		var item = new JObject { ["idx"] = index, ["playerUuid"] = picker, ["type"] = slot.type, ["currentItemId"] = slot.id, ["nextItemId"] = string.Empty,
			["nextCreateTime"] = ItemRespawnSeconds, ["resObj"] = string.Empty, ["pickType"] = pickType };
		Broadcast("pick", new JObject { ["item"] = item, ["players"] = PlayersTable() });
	}

	// ---- fights and points ----

	void Kill(JObject data)
	{
		string killer = (string)data["killer"], dead = (string)data["dead"], killerTeam = (string)data["killerteam"];
		if (killerTeam == "A") killsA++;
		if (killerTeam == "B") killsB++;
		// A killer is a player (an actor or a bot) unless the game names a boss, the wall or a bomb.
		if (!new[] { "boss", "wall", "bomb" }.Contains(killer.Split(';')[0]))
			State(killer).killCount++;
		State(dead).deadCount++;
		deathOrder.Remove(dead);
		deathOrder.Add(dead);
		Broadcast("kill", new JObject {
			["fight"] = new JObject { ["dead"] = dead, ["killer"] = killer },
			["killinfo"] = new JObject { ["A"] = killsA, ["B"] = killsB, ["resObj"] = data["resObj"], ["type"] = data["type"] },
			["killcount"] = new JObject { ["A"] = killsA, ["B"] = killsB },
			["players"] = PlayersTable() });
	}

	// A team's point, or with no team (sudden death) a point for both, as the client counts offline.
	void RaisePoint(int mode, int point, string team)
	{
		if (team == null || team == "A") teamPointA += point;
		if (team == null || team == "B") teamPointB += point;
		Broadcast("raise_point", new JObject { ["mode"] = mode, ["ateampoint"] = teamPointA, ["bteampoint"] = teamPointB });
	}

	// TRY 1, CANCEL 2, GET 3, DROP 4: only one player holds the flag at a time.
	void FlagAction(JObject data)
	{
		string uuid = (string)data["playerId"];
		var answer = new JObject { ["playerUuid"] = uuid, ["positionX"] = data["positionX"], ["positionY"] = data["positionY"] };
		switch ((int)data["action"])
		{
			case 1: if (flagHolder == null) Broadcast("try", answer); break;
			case 2: Broadcast("cancel", answer); break;
			case 3:
				if (flagHolder != null) return;
				flagHolder = uuid;
				Broadcast("keep", answer);
				break;
			case 4:
				if (flagHolder != uuid) return;
				flagHolder = null;
				Broadcast("drop", answer);
				break;
		}
	}

	// ---- the end ----

	// The first end request ends the game: "end" to all, then each actor's results with its own first, as the REST server recorded them.
	void GameEnd(JObject data)
	{
		if (ended)
			return;
		ended = true;
		Broadcast("end", new JObject { ["endType"] = (int?)data["endType"] ?? 0, ["winner"] = data["winner"], ["EpisodeCode"] = data["EpisodeCode"], ["Difficulty"] = data["Difficulty"] });
		string winner = (string)data["winner"];
		List<PhotonPlayer> players = Players.ToList();
		// Survival's six slots, players and bots, that no request named are bots still in, with no deaths and no kills.
		if (Mode == "SurvivalRulePlugin")
			for (int i = states.Count; i < SurvivalSlots; i++)
				State("unseen;" + i);
		// Every player seen, actors and bots: those still in first (fewer deaths, then more kills), then the later a player was out the higher.
		List<string> ranked = states.Keys.OrderBy(u => Out(u) ? 1 : 0).ThenByDescending(u => Out(u) ? deathOrder.IndexOf(u) : 0)
			.ThenBy(u => State(u).deadCount).ThenByDescending(u => State(u).killCount).ToList();
		foreach (string uuid in ranked)
			State(uuid).rank = ranked.IndexOf(uuid) + 1;
		var results = new Dictionary<int, JObject>();
		foreach (PhotonPlayer p in players)
			results[p.ID] = Record(p, State(Uuid(p)).rank, winner);
		foreach (PhotonPlayer p in players)
		{
			var list = new JArray(results[p.ID]);
			foreach (PhotonPlayer other in players)
				if (other != p)
					list.Add(results[other.ID]);
			Send("gameover", new JObject { ["resResultOfGame"] = list }, new[] { p.ID });
		}
	}

	bool Out(string uuid)
	{
		return State(uuid).deadCount >= Lives;
	}

	// Posts a player's game to the REST server's game-over call of the mode, with the player's token; the answer is the player's result
	// (points won or lost, tier, mission state, rewards). Survival answers it in "data", story and team battle under the player's "rewards".
	JObject Record(PhotonPlayer p, int rank, string winner)
	{
		int userIdx;
		int.TryParse(Uuid(p), out userIdx);
		string path = "/game/teambattle/over";
		var result = new JObject { ["winner"] = winner ?? "D", ["players"] = new JArray(new JObject { ["user_idx"] = userIdx, ["group"] = p.GetTeam().ToString() }) };
		if (Mode == "SurvivalRulePlugin")
		{
			path = "/game/survival/over";
			result = new JObject { ["user_idx"] = userIdx, ["rank"] = rank };
		}
		else if (Mode == "StoryRulePlugin")
		{
			path = "/game/story/over";
			result = new JObject { ["winner"] = winner == "U" ? "U" : "B", ["players"] = new JArray(new JObject { ["user_idx"] = userIdx }) };
		}
		var body = new JObject { ["room_id"] = room.Name, ["game_result"] = result };
		var request = new HttpRequestMessage(HttpMethod.Post, Environment.GetEnvironmentVariable(ApiVariable) + path);
		request.Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
		request.Headers.TryAddWithoutValidation("Authorization", p.CustomProperties["token"] as string);
		JToken data = JObject.Parse(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result)["data"];
		JToken scored = data == null ? null : Mode == "SurvivalRulePlugin" ? data[0] : data[0]["rewards"];
		return scored as JObject ?? new JObject { ["user_idx"] = userIdx, ["rewards"] = new JArray() };
	}

	JObject PlayersTable()
	{
		var table = new JObject();
		foreach (PhotonPlayer p in Players)
		{
			PlayerState s = State(Uuid(p));
			table[Uuid(p)] = new JObject { ["killCount"] = s.killCount, ["deadCount"] = s.deadCount, ["gameOver"] = s.gameOver, ["actorNr"] = p.ID,
				["isReady"] = s.isReady, ["rank"] = s.rank, ["nickname"] = p.NickName, ["characterStatus"] = new JArray() };
		}
		return table;
	}

	void Broadcast(string command, JObject data)
	{
		Send(command, data, null);
	}

	void Send(string command, JObject data, int[] targetActors)
	{
		var answer = new JObject { ["error"] = 0, ["code"] = 0, ["message"] = string.Empty, ["command"] = command, ["data"] = data };
		PhotonNetwork.SendServerEvent(room, ServerResponse, answer.ToString(Formatting.None), targetActors);
	}
}
