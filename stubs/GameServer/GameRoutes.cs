// Stand-in for the game's REST server (not served by a registry): one handler per path the IO.Swagger V2 client calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
	void AddRoutes()
	{
		// account
		On("POST", "/account/login", r => {
			Account a = SignIn((string)r.Body["np_sn"]);
			return new { token = a.Token, account_idx = a.Idx };
		}, true);
		On("GET", "/account/{account_idx}/users", r => {
			Account a = accountsBySn.Values.FirstOrDefault(x => x.Idx == r.Int("account_idx"));
			if (a == null)
				throw new Failure(404, USER_NOT_EXIST, "no account");
			return new { users = a.Users.Select(u => new { user_idx = u }) };
		});

		// user
		On("POST", "/user", r => {
			Account a = accountsBySn.Values.FirstOrDefault(x => x.Idx == (int)r.Body["account_idx"]);
			if (a == null)
				throw new Failure(404, USER_NOT_EXIST, "no account");
			return new { user = UserInfo(NewUser(a, (string)r.Body["nickname"])) };
		});
		On("GET", "/user/{user_idx}", r => new { user = UserInfo(Find(r.Int("user_idx"))) });
		On("GET", "/user/{user_idx}/wallet", r => Wallet(Find(r.Int("user_idx"))));
		On("GET", "/user/{user_idx}/costumes", r => Costumes(Find(r.Int("user_idx"))));
		On("GET", "/user/{user_idx}/inventory", r => Find(r.Int("user_idx")).Inventory.Select(i => new { item_code = i.Key, item_amount = i.Value }));
		On("GET", "/user/{user_idx}/giftbox", r => Find(r.Int("user_idx")).Gifts.Select(g => new {
			id = g.Id, title = g.Title, contents = g.Title, item_code = g.ItemCode, reward_amount = g.Amount, start_at = Time(g.Start), expired_at = Time(g.Expire) }));
		On("GET", "/user/{user_idx}/friends", r => Friends(Find(r.Int("user_idx"))));
		On("GET", "/user/{user_idx}/missions", r => {
			User u = Find(r.Int("user_idx"));
			Func<string, object> group = g => u.Missions.Where(m => m.Group == g).Select(m => new { id = m.Id, mission_code = m.Code, mission_count = m.Count, status = m.Status });
			return new { attend = group("attend"), battle = group("battle"), build = group("build") };
		});
		On("GET", "/user/{user_idx}/times", r => {
			User u = Find(r.Int("user_idx"));
			return new { server_time = Time(Now), gacha_time = Time(u.NextFreeGacha), ticket_time = Time(u.TicketChargeStart) };
		});
		On("GET", "/user/{user_idx}/buildings", r => Find(r.Int("user_idx")).Buildings.Select(UpdateInfo));
		On("PUT", "/user/{user_idx}/icon/{icon_id}", r => {
			Find(r.Int("user_idx")).Icon = r.Int("icon_id");
			return null;
		});

		// costume
		On("PUT", "/costume/{code}/equip/to/{user_idx}", r => {
			User u = Find(r.Int("user_idx"));
			if (!u.Costumes.Contains(r.Path["code"]))
				throw new Failure(400, EQUIP_COSTUME_NOT_EQUIPABLE_COSTUME, "costume not owned");
			u.Equipped[Race(r.Path["code"])] = r.Path["code"];
			return null;
		});

		// friends
		On("POST", "/friend/request", r => {
			User me = Find((int)r.Body["requester"]), target = Find((int)r.Body["target"]);
			if (me == target)
				throw new Failure(400, FRIENDS_DO_NOT_MYSELF, "myself");
			if (me.Friends.Contains(target.Idx))
				throw new Failure(400, ALREADY_FRIEND, "already friends");
			if (me.Requested.ContainsKey(target.Idx) || target.Requested.ContainsKey(me.Idx))
				throw new Failure(400, REQUEST_FRIEND_ALREADY_SENDED, "already requested");
			me.Requested[target.Idx] = Now;
			return null;
		});
		On("PUT", "/friend/accept", r => {
			User me = Find((int)r.Body["requester"]), other = Find((int)r.Body["target"]);
			if (!other.Requested.Remove(me.Idx))
				throw new Failure(400, ACCEPT_FRIEND_HAVE_NOT_RECEIVE, "no such request");
			me.Friends.Add(other.Idx);
			other.Friends.Add(me.Idx);
			return null;
		});
		On("PUT", "/friend/reject", r => {
			User me = Find((int)r.Body["requester"]), other = Find((int)r.Body["target"]);
			if (!other.Requested.Remove(me.Idx))
				throw new Failure(400, DELETE_ACCEPT_FRIEND_HAVE_NOT_RECEIVE, "no such request");
			return null;
		});
		On("PUT", "/friend/requested", r => {
			User me = Find((int)r.Body["requester"]);
			if (!me.Requested.Remove((int)r.Body["target"]))
				throw new Failure(400, DELETE_REQUEST_FRIEND_HAVE_NOT_REQUEST, "no such request");
			return null;
		});
		On("PUT", "/friend/accepted", r => {
			User me = Find((int)r.Body["requester"]), other = Find((int)r.Body["target"]);
			if (!me.Friends.Remove(other.Idx))
				throw new Failure(400, NOT_A_FRIEND, "not a friend");
			other.Friends.Remove(me.Idx);
			return null;
		});
		On("GET", "/friend/{nickname}", r => {
			User u = users.Values.FirstOrDefault(x => x.Nickname == r.Path["nickname"]);
			if (u == null)
				throw new Failure(404, SYSTEM_ERROR_EMPTY_RESULT, "no such nickname");
			return new { user = UserInfo(u) };
		});
		On("GET", "/friend/recommended/user/{user_idx}", r => {
			User me = Find(r.Int("user_idx"));
			var found = users.Values.Where(u => u != me && !me.Friends.Contains(u.Idx) && !me.Requested.ContainsKey(u.Idx) && !u.Requested.ContainsKey(me.Idx)).Take(10).ToList();
			if (found.Count == 0)
				throw new Failure(400, FRIENDS_ERROR_DOES_NOT_HAVE_RECOMMENDABLE_USERS, "no one to recommend");
			return new { friends = found.Select(UserInfo) };
		});

		// gift box
		On("PUT", "/giftbox/{gift_id}/reward/to/{user_idx}", r => {
			User u = Find(r.Int("user_idx"));
			if (u.Gifts.Count == 0)
				throw new Failure(400, ERROR_THERE_IS_NOT_ANY_GIFT, "gift box empty");
			Gift g = u.Gifts.FirstOrDefault(x => x.Id == r.Int("gift_id"));
			if (g == null)
				throw new Failure(400, ERROR_ALREADY_OPEND_GIFT, "gift already opened");
			u.Gifts.Remove(g);
			return new { type = g.ItemCode, code = g.ItemCode, value = g.Amount, location = Give(u, g.ItemCode, g.Amount) };
		});
		On("PUT", "/giftbox/rewards/to/{user_idx}", r => {
			User u = Find(r.Int("user_idx"));
			if (u.Gifts.Count == 0)
				throw new Failure(400, ERROR_THERE_IS_NOT_ANY_GIFT, "gift box empty");
			foreach (Gift g in u.Gifts)
				Give(u, g.ItemCode, g.Amount);
			u.Gifts.Clear();
			return null;
		});

		// inventory
		On("PUT", "/inventory/consume", r => {
			User u = Find((int)r.Body["user_idx"]);
			var items = r.Body["items"].Select(i => new { code = (string)i["code"], value = (int)i["value"] }).ToList();
			foreach (var i in items)
				Spend(u, i.code, i.value, SYSTEM_ERROR_VALIDATOR);
			return null;
		});

		// missions
		On("PUT", "/mission/{idx}/reward/to/{user_idx}", r => {
			User u = Find(r.Int("user_idx"));
			Mission m = u.Missions.FirstOrDefault(x => x.Id == r.Int("idx"));
			if (m == null)
				throw new Failure(404, SYSTEM_ERROR_EMPTY_RESULT, "no such mission");
			if (m.Status != 2)
				throw new Failure(400, SYSTEM_ERROR_VALIDATOR, m.Status == 1 ? "mission not done" : "reward already taken");
			m.Status = 3;
			string place = Give(u, MasterValues.MissionRewardType, MasterValues.MissionRewardValue);
			return new[] { new { type = MasterValues.MissionRewardType, code = MasterValues.MissionRewardType, value = MasterValues.MissionRewardValue, location = place } };
		});

		// shop
		On("POST", "/shop/{product_id}/purchase/to/{user_idx}", r => Purchase(Find(r.Int("user_idx")), r.Path["product_id"]));

		// buildings
		On("POST", "/building/{code}/unlock/to/{user_idx}", r => {
			User u = Find(r.Int("user_idx"));
			string code = r.Path["code"];
			Building building = u.Buildings.FirstOrDefault(b => b.Code == code);
			if (building == null || building.Level > 0)
				throw new Failure(400, SYSTEM_ERROR_VALIDATOR, "building cannot be unlocked");
			Spend(u, "badge", MasterValues.ConstructionBadges, SYSTEM_ERROR_VALIDATOR);
			building.Level = 1;
			return new { id = building.Idx, building_code = code, building_level = building.Level, mission_complete = false };
		});
		On("GET", "/building/{idx}", r => UpdateInfo(FindBuilding(Me(r), r.Int("idx"))));
		On("PUT", "/building/{idx}/levelup", r => {
			User u = Me(r);
			Building b = FindBuilding(u, r.Int("idx"));
			if (b.LevelUpEnd.HasValue || b.Level == 0 || b.Level >= MasterValues.MaxBuildingLevel)
				throw new Failure(400, SYSTEM_ERROR_VALIDATOR, "cannot level up");
			Spend(u, "badge", MasterValues.LevelUpBadges[b.Level - 1], SYSTEM_ERROR_VALIDATOR);
			b.LevelUpStart = Now;
			b.LevelUpEnd = Now.AddSeconds(MasterValues.LevelUpSeconds);
			b.LevelCode = b.Code + "_" + (b.Level + 1);
			return UpdateInfo(b);
		});
		On("PUT", "/building/{idx}/levelup/{code}/completed", r => LevelUpDone(Me(r), r.Int("idx"), false));
		On("PUT", "/building/{idx}/levelup/{code}/finish", r => LevelUpDone(Me(r), r.Int("idx"), true));
		On("POST", "/building/{idx}/item/{code}", r => {
			User u = Me(r);
			Building b = FindBuilding(u, r.Int("idx"));
			string code = r.Path["code"];
			if (!b.Products.Contains(code) || b.Slots.Any(s => s.ItemCode == code))
				throw new Failure(400, SYSTEM_ERROR_VALIDATOR, "cannot produce " + code);
			Spend(u, "badge", MasterValues.ProduceBadges[b.Level - 1], SYSTEM_ERROR_VALIDATOR);
			var slot = new Slot { ItemCode = code, Start = Now, End = Now.AddMinutes(MasterValues.ProduceMinutes) };
			b.Slots.Add(slot);
			return Produced(slot);
		});
		On("GET", "/building/{idx}/items", r => {
			Building b = FindBuilding(Me(r), r.Int("idx"));
			return new { id = b.Idx, building_code = b.Code, building_level = b.Level, produced_items = b.Slots.Select(Produced) };
		});
		On("PUT", "/building/{idx}/item/{code}/finish", r => {
			User u = Me(r);
			Slot slot = FindSlot(FindBuilding(u, r.Int("idx")), r.Path["code"]);
			Spend(u, "materion", FinishPrice(slot.End), SYSTEM_ERROR_VALIDATOR);
			slot.End = Now;
			return Produced(slot);
		});
		On("PUT", "/building/{idx}/item/{code}/receive", r => {
			User u = Me(r);
			Building b = FindBuilding(u, r.Int("idx"));
			Slot slot = FindSlot(b, r.Path["code"]);
			if (slot.End > Now)
				throw new Failure(400, SYSTEM_ERROR_VALIDATOR, "still producing");
			b.Slots.Remove(slot);
			Give(u, slot.ItemCode, slot.Count);
			return Produced(slot);
		});

		// game
		On("POST", "/game/result/{user_idx}", r => {
			Find(r.Int("user_idx"));
			bool occupy = (string)r.Body["gameMode"] == "Teambattle";
			return r.Body["data"].Select(d => Score(Find((int)d["user_idx"]), (string)d["result"], (int?)d["rank"] ?? 0, occupy)).ToList();
		});
		On("POST", "/game/story/start", r => null);
		On("POST", "/game/survival/start", r => null);
		On("POST", "/game/teambattle/start", r => null);
		On("POST", "/game/story/over", r => {
			bool won = (string)r.Body["game_result"]["winner"] == "U";
			return r.Body["game_result"]["players"].Select(p => {
				User u = Find((int)p["user_idx"]);
				int before = u.Point;
				var rewards = Score(u, won ? "Win" : "Lose", 0);
				return new { user_idx = u.Idx, updown = u.Point - before, rewards };
			}).ToList();
		});
		On("POST", "/game/survival/over", r => {
			JToken result = r.Body["game_result"];
			int rank = (int)result["rank"];
			return new[] { Score(Find((int)result["user_idx"]), rank == 1 ? "Win" : "Lose", rank) };
		});
		On("POST", "/game/teambattle/over", r => {
			string winner = (string)r.Body["game_result"]["winner"];
			return r.Body["game_result"]["players"].Select(p => {
				User u = Find((int)p["user_idx"]);
				int before = u.Point;
				var rewards = Score(u, winner == "D" ? "Draw" : (string)p["group"] == winner ? "Win" : "Lose", 0, true);
				return new { user_idx = u.Idx, updown = u.Point - before, rewards };
			}).ToList();
		});

		// rankings
		On("GET", "/ranking/seasons", r => seasons.Select(SeasonInfo));
		On("GET", "/ranking/{idx}/user/{user_idx}", r => Ranking(FindSeason(r.Int("idx")), Find(r.Int("user_idx"))));
		On("PUT", "/ranking/{idx}/reward/to/{user_idx}", r => {
			Season s = FindSeason(r.Int("idx"));
			User u = Find(r.Int("user_idx"));
			if (s == Current || !s.Points.ContainsKey(u.Idx) || !s.Rewarded.Add(u.Idx))
				throw new Failure(400, SYSTEM_ERROR_VALIDATOR, "no reward for this season");
			AddGift(u, "season_reward", MasterValues.SeasonRewardCode, MasterValues.SeasonRewardPerTier * u.TierNumber);
			return null;
		});
		On("GET", "/v3/ranking/current/{user_idx}", r => Ranking(Current, Find(r.Int("user_idx"))));
		On("GET", "/v3/ranking/prev/{user_idx}", r => Ranking(seasons[seasons.Count - 2], Find(r.Int("user_idx"))));

		// V3
		On("GET", "/v3/building/{user_idx}", r => BuildingsV3(Find(r.Int("user_idx"))));
		On("GET", "/v3/tutorial/{user_idx}", r => new { value = Find(r.Int("user_idx")).Tutorial, mission_complete = false });
		On("PUT", "/v3/tutorial/{value}/to/{user_idx}", r => {
			User u = Find(r.Int("user_idx"));
			u.Tutorial = r.Int("value");
			return new { value = u.Tutorial, mission_complete = false };
		});
		On("GET", "/v3/episode/clear/{user_idx}", r => new { episode = Find(r.Int("user_idx")).Episodes });
		On("GET", "/v3/notice/newcount/{user_idx}", r => new { new_count = NewCount(Find(r.Int("user_idx"))) });
		On("GET", "/v3/notice/popup/{user_idx}", r => new { tier_reward = TakeTierRewards(Find(r.Int("user_idx"))) });
		On("GET", "/v3/scene/main/{user_idx}", r => {
			User u = Find(r.Int("user_idx"));
			return new { buildings = BuildingsV3(u), tier_reward = TakeTierRewards(u), new_count = NewCount(u) };
		});
		On("PUT", "/v3/cheat/badge/{amount}/to/{user_idx}", r => Cheat(r, "badge"));
		On("PUT", "/v3/cheat/materion/{amount}/to/{user_idx}", r => Cheat(r, "materion"));
		On("PUT", "/v3/cheat/ticket/{amount}/to/{user_idx}", r => Cheat(r, "ticket"));
	}

	object UserInfo(User u)
	{
		return new { user_idx = u.Idx, uuid = u.Uuid, nickname = u.Nickname, user_icon = u.Icon, user_point = u.Point, user_tier = u.Tier,
			victories_of_occupy = u.OccupyWins, victories_of_survival = u.SurvivalWins, loggedin_at = Time(u.LoggedIn) };
	}

	object Wallet(User u)
	{
		return new { badge = u.Wallet["badge"], materion = u.Wallet["materion"], ticket = u.Wallet["ticket"], key_normal = u.Wallet["key_normal"],
			key_premium = u.Wallet["key_premium"], ticket_charge_started_at = Time(u.TicketChargeStart) };
	}

	object Costumes(User u)
	{
		return u.Costumes.Select(c => new { costume_code = c, equiped = u.Equipped[Race(c)] == c });
	}

	object Friends(User me)
	{
		Func<int, DateTime, object> entry = (idx, at) => new { userInfo = UserInfo(users[idx]), created_at = Time(at), update_at = Time(at) };
		return new {
			friends = me.Friends.Select(f => entry(f, Now)).ToList(),
			requested = me.Requested.Select(q => entry(q.Key, q.Value)).ToList(),
			received = users.Values.Where(u => u.Requested.ContainsKey(me.Idx)).Select(u => entry(u.Idx, u.Requested[me.Idx])).ToList() };
	}

	object Purchase(User u, string productId)
	{
		string[] p = MasterValues.Products.FirstOrDefault(x => x[0] == productId);
		if (p == null)
			throw new Failure(400, PURCHASE_ERROR_ITEM_NOT_EXISTS, "no such product");
		string[] key = MasterValues.GachaKeys.FirstOrDefault(k => k[0] == productId && u.Wallet[k[1]] > 0);
		string spent = key == null ? p[1] : key[1];
		int price = key == null ? int.Parse(p[2]) : 1, amount = int.Parse(p[5]);
		if (p[1] == "time")
		{
			if (u.NextFreeGacha > Now)
				throw new Failure(400, PURCHASE_ERROR_DOES_NOT_HAVE_ENOUGH_RUBY, "free draw not ready");
			u.NextFreeGacha = Now.Date.AddDays(1);
		}
		else
			Spend(u, spent, price, PURCHASE_ERROR_DOES_NOT_HAVE_ENOUGH_RUBY);
		string code = p[4], place = p[6];
		if (p[3] == "COSTUME")
		{
			code = MasterValues.GachaCostumes[random.Next(MasterValues.GachaCostumes.Length)];
			AddCostume(u, code);
		}
		else if (place == "giftbox")
			AddGift(u, productId, code, amount);
		else
			place = Give(u, code, amount);
		return new { product_id = productId, reward = new[] { new { type = p[3], code, value = amount, location = place } },
			consume = new[] { new { code = spent, value = price } } };
	}

	readonly Random random = new Random();

	object LevelUpDone(User u, int idx, bool now)
	{
		Building b = FindBuilding(u, idx);
		if (!b.LevelUpEnd.HasValue)
			throw new Failure(400, SYSTEM_ERROR_VALIDATOR, "not levelling up");
		if (!now && b.LevelUpEnd.Value > Now)
			throw new Failure(400, SYSTEM_ERROR_VALIDATOR, "level up not over");
		if (now)
			Spend(u, "materion", FinishPrice(b.LevelUpEnd.Value), SYSTEM_ERROR_VALIDATOR);
		var done = new { item_code = b.LevelCode, status = 1, start_at = Time(b.LevelUpStart), end_at = Time(Now), count = 1, mission_complete = false };
		b.Level++;
		b.LevelUpStart = b.LevelUpEnd = null;
		Progress(u, "build", 1);
		return done;
	}

	/// <summary>The materion to finish now what ends at end, as the game prices it (LFMasterData.GetMaterionPriceByTime).</summary>
	int FinishPrice(DateTime end)
	{
		return Math.Max(0, (int)(end - Now).TotalSeconds / MasterValues.TimePerMaterionSeconds);
	}

	Slot FindSlot(Building b, string code)
	{
		Slot slot = b.Slots.FirstOrDefault(s => s.ItemCode == code);
		if (slot == null)
			throw new Failure(404, SYSTEM_ERROR_EMPTY_RESULT, "nothing producing " + code);
		return slot;
	}

	object Produced(Slot s)
	{
		return new { item_code = s.ItemCode, status = s.End <= Now ? 1 : 0, start_at = Time(s.Start), end_at = Time(s.End), count = s.Count, mission_complete = false };
	}

	object UpdateInfo(Building b)
	{
		var work = b.Slots.Select(s => new { item_code = s.ItemCode, status = s.End <= Now ? 1 : 0, start_at = Time(s.Start), end_at = Time(s.End) }).ToList();
		if (b.LevelUpEnd.HasValue)
			work.Insert(0, new { item_code = b.LevelCode, status = b.LevelUpEnd <= Now ? 1 : 0, start_at = Time(b.LevelUpStart), end_at = Time(b.LevelUpEnd) });
		return new { id = b.Idx, building_code = b.Code, building_level = b.Level, updateinfo = work };
	}

	/// <summary>Every building of the user, with a slot per product of its level: the count the user holds, and the dates while it is made.</summary>
	List<object> BuildingsV3(User u)
	{
		return u.Buildings.Select(b => (object)new { building_idx = b.Idx, building_code = b.Code, building_level = b.Level,
			levelup_start_date = Time(b.LevelUpStart), levelup_end_date = Time(b.LevelUpEnd), slot = b.Products.Select(code => {
				Slot s = b.Slots.FirstOrDefault(x => x.ItemCode == code);
				int have;
				u.Inventory.TryGetValue(code, out have);
				return new { product_itemcode = code, item_count = have, product_start_date = Time(s?.Start), product_end_date = Time(s?.End) };
			}).ToList() }).ToList();
	}

	/// <summary>Adds a game's points and badge to the user, and a tier reward when the tier changes; returns the user's GameResult, with what
	/// the battle server hands on to the game: the points won or lost, the tier, whether a mission got done.</summary>
	object Score(User u, string result, int rank, bool occupy = false)
	{
		int pointBefore = u.Point;
		int point = result == "Win" ? MasterValues.WinPoint : result == "Lose" ? MasterValues.LosePoint : 0;
		int badge = result == "Win" ? MasterValues.WinBadge : 0;
		u.Point = Math.Max(0, u.Point + point);
		Current.Points[u.Idx] = u.Point;
		u.Wallet["badge"] += badge;
		if (result == "Win" && occupy)
			u.OccupyWins++;
		else if (result == "Win")
			u.SurvivalWins++;
		if (u.TierNumber > u.Reached)
		{
			u.Reached = u.TierNumber;
			TierReward(u, "first_reward", MasterValues.FirstRewardCode, MasterValues.FirstRewardPerTier);
		}
		bool missionDone = Progress(u, "battle", 1);
		var rewards = new List<object>();
		if (result != "Draw")
			rewards.Add(new { type = result.ToLower(), card = (string)null, rank, badge });
		if (rank > 0)
			rewards.Add(new { type = "rank", card = (string)null, rank, badge = 0 });
		return new { user_idx = u.Idx, updown = u.Point - pointBefore, tier = u.Tier, mission_complete = missionDone, rewards };
	}

	Season FindSeason(int idx)
	{
		Season s = seasons.FirstOrDefault(x => x.Idx == idx);
		if (s == null)
			throw new Failure(404, SYSTEM_ERROR_EMPTY_RESULT, "no such season");
		return s;
	}

	object SeasonInfo(Season s)
	{
		return new { season_idx = s.Idx, start = Time(s.Start), end = Time(s.End), total_player = s.Points.Count };
	}

	object Ranking(Season s, User me)
	{
		var ordered = s.Points.OrderByDescending(p => p.Value).ThenBy(p => p.Key).ToList();
		int myRank = ordered.FindIndex(p => p.Key == me.Idx) + 1;
		return new {
			ranks = ordered.Select((p, i) => new { user_idx = p.Key, nickname = users[p.Key].Nickname, user_icon = users[p.Key].Icon, user_point = p.Value,
				user_tier = users[p.Key].Tier, rank = i + 1 }).ToList(),
			mine = new { user_point = SeasonPoint(s, me.Idx), user_tier = me.Tier, rank = myRank },
			seasonInfo = SeasonInfo(s) };
	}

	List<object> NewCount(User u)
	{
		return new List<object> {
			new { type = "giftbox", count = u.Gifts.Count },
			new { type = "friend", count = users.Values.Count(x => x.Requested.ContainsKey(u.Idx)) },
			new { type = "building", count = u.Buildings.Sum(b => b.Slots.Count(s => s.End <= Now) + (b.LevelUpEnd <= Now ? 1 : 0)) },
			new { type = "mission", count = u.Missions.Count(m => m.Status == 2) } };
	}

	List<object> TakeTierRewards(User u)
	{
		var rewards = u.TierRewards.ToList();
		u.TierRewards.Clear();
		return rewards;
	}

	object Cheat(Request r, string code)
	{
		Find(r.Int("user_idx")).Wallet[code] += r.Int("amount");
		return null;
	}
}
