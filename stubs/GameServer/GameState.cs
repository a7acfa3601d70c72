// Stand-in for the game's REST server (not served by a registry): the in-memory accounts, users and everything they own.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
	class Account
	{
		public int Idx;
		public string Sn, Token;
		public List<int> Users = new List<int>();
	}

	class Building
	{
		public int Idx, Level;
		public string Code, LevelCode;
		public DateTime? LevelUpStart, LevelUpEnd;
		public List<Slot> Slots = new List<Slot>();	// the products being made or waiting to be collected
		public IEnumerable<string> Products { get { return MasterValues.BuildingProducts.Where(p => Level > 0 && p[0] == Code).Select(p => p[1]); } }
	}

	class Slot
	{
		public string ItemCode;
		public int Count = 1;
		public DateTime Start, End;
	}

	class Mission
	{
		public int Id, Count, Goal, Status = 1;	// Status (the game's LFMissionData.Status): 1 going, 2 done (reward waiting), 3 rewarded
		public string Group, Code;
	}

	class Gift
	{
		public int Id;
		public string Title, ItemCode;
		public int Amount;
		public DateTime Start, Expire;
	}

	class User
	{
		public int Idx, Account, Icon, Point, OccupyWins, SurvivalWins, Tutorial;
		public string Nickname, Uuid;
		public DateTime LoggedIn, TicketChargeStart, NextFreeGacha;
		public Dictionary<string, int> Wallet = new Dictionary<string, int>();
		public Dictionary<string, int> Inventory = new Dictionary<string, int>();
		public List<string> Costumes = new List<string>();
		public Dictionary<string, string> Equipped = new Dictionary<string, string>();	// by race
		public HashSet<int> Friends = new HashSet<int>();
		public Dictionary<int, DateTime> Requested = new Dictionary<int, DateTime>();	// sent, by target
		public List<Mission> Missions = new List<Mission>();
		public List<Gift> Gifts = new List<Gift>();
		public List<Building> Buildings = new List<Building>();
		public List<string> Episodes = new List<string>();
		public List<object> TierRewards = new List<object>();
		public int Reached = 1;	// the highest tier number the user has reached
		public int TierNumber { get { return MasterValues.TierPoints.Count(p => Point >= p); } }
		public string Tier { get { return string.Format(MasterValues.TierKey, TierNumber); } }
	}

	class Season
	{
		public int Idx;
		public DateTime Start, End;
		public Dictionary<int, int> Points = new Dictionary<int, int>();
		public HashSet<int> Rewarded = new HashSet<int>();
	}

	readonly Dictionary<string, Account> accountsBySn = new Dictionary<string, Account>();
	readonly Dictionary<string, Account> accountsByToken = new Dictionary<string, Account>();
	readonly Dictionary<int, User> users = new Dictionary<int, User>();
	readonly List<Season> seasons = new List<Season>();
	int nextIdx = 1;

	/// <summary>The server clock; tests may move it.</summary>
	public DateTime Now { get { return DateTime.Now + Offset; } }
	public TimeSpan Offset { get; set; }

	static string Time(DateTime? t) { return t.HasValue ? t.Value.ToString("yyyy-MM-dd HH:mm:ss") : null; }

	Season Current { get { return seasons[seasons.Count - 1]; } }

	void StartSeason(DateTime start)
	{
		seasons.Add(new Season { Idx = seasons.Count + 1, Start = start, End = start.AddDays(MasterValues.SeasonDays) });
	}

	Account SignIn(string sn)
	{
		Account account;
		if (!accountsBySn.TryGetValue(sn, out account))
		{
			account = new Account { Idx = nextIdx++, Sn = sn };
			accountsBySn[sn] = account;
		}
		if (account.Token != null)
			accountsByToken.Remove(account.Token);
		account.Token = Guid.NewGuid().ToString("N");
		accountsByToken[account.Token] = account;
		foreach (int u in account.Users)
			Attend(users[u]);
		return account;
	}

	User NewUser(Account account, string nickname)
	{
		if (string.IsNullOrEmpty(nickname))
			throw new Failure(400, REGISTER_GUEST_NO_NICKNAME_ERROR, "no nickname");
		if (nickname.Length < 2 || nickname.Length > 10)
			throw new Failure(400, REGISTER_GUEST_NICKNAME_LENGTH_NOT_SUIT, "nickname length");
		if (users.Values.Any(u => u.Nickname == nickname))
			throw new Failure(400, REGISTER_GUEST_DUPLICATED_NICK, "duplicated nickname");
		var user = new User { Idx = nextIdx++, Account = account.Idx, Nickname = nickname, Uuid = Guid.NewGuid().ToString(), Icon = 1 };
		user.LoggedIn = user.TicketChargeStart = user.NextFreeGacha = Now;
		user.Wallet["badge"] = MasterValues.StartBadge;
		user.Wallet["materion"] = MasterValues.StartMaterion;
		user.Wallet["ticket"] = MasterValues.StartTicket;
		user.Wallet["key_normal"] = MasterValues.StartKeyNormal;
		user.Wallet["key_premium"] = MasterValues.StartKeyPremium;
		AddCostume(user, MasterValues.StartCostume);
		AddCostume(user, MasterValues.StartTrainCostume);
		foreach (string code in MasterValues.BuildingCodes)
			user.Buildings.Add(new Building { Idx = nextIdx++, Code = code, Level = code == MasterValues.BuildingCodes[0] ? 1 : 0 });
		foreach (string[] m in MasterValues.Missions)
			user.Missions.Add(new Mission { Id = nextIdx++, Group = m[0], Code = m[1], Goal = int.Parse(m[2]) });
		foreach (string[] g in MasterValues.StartGifts)
			AddGift(user, "welcome", g[0], int.Parse(g[1]));
		users[user.Idx] = user;
		account.Users.Add(user.Idx);
		Attend(user);
		return user;
	}

	void Attend(User user)
	{
		user.LoggedIn = Now;
		Progress(user, "attend", 1);
	}

	/// <summary>Counts towards the group's missions; returns whether one of them is done by it.</summary>
	bool Progress(User user, string group, int count)
	{
		bool done = false;
		foreach (Mission m in user.Missions.Where(m => m.Group == group && m.Status == 1))
		{
			m.Count = Math.Min(m.Goal, m.Count + count);
			if (m.Count >= m.Goal)
			{
				m.Status = 2;
				done = true;
			}
		}
		return done;
	}

	/// <summary>The race of a costume: its code's prefix (LFDBcostume.racecode).</summary>
	static string Race(string costume)
	{
		return costume.Split('_')[0];
	}

	/// <summary>Adds a costume the user does not own yet; a race's first costume is equipped.</summary>
	void AddCostume(User user, string costume)
	{
		if (user.Costumes.Contains(costume))
			return;
		user.Costumes.Add(costume);
		if (!user.Equipped.ContainsKey(Race(costume)))
			user.Equipped[Race(costume)] = costume;
	}

	/// <summary>Notices a tier reward ("season_reward" or "first_reward", as LFPopupRankingReward shows it) and puts it in the gift box:
	/// the reward per tier times the user's tier number (LFDBPlayertier).</summary>
	void TierReward(User user, string type, string itemCode, int perTier)
	{
		user.TierRewards.Add(new { type, user_tier = user.Tier });
		AddGift(user, type, itemCode, perTier * user.TierNumber);
	}

	void AddGift(User user, string title, string itemCode, int amount)
	{
		user.Gifts.Add(new Gift { Id = nextIdx++, Title = title, ItemCode = itemCode, Amount = amount, Start = Now, Expire = Now.AddDays(30) });
	}

	/// <summary>Puts an amount where its code belongs: the wallet for currencies, else the inventory. Returns the place.</summary>
	string Give(User user, string code, int amount)
	{
		if (user.Wallet.ContainsKey(code))
		{
			user.Wallet[code] += amount;
			if (code == "ticket")
				user.TicketChargeStart = Now;
			return "wallet";
		}
		int have;
		user.Inventory.TryGetValue(code, out have);
		user.Inventory[code] = have + amount;
		return "inventory";
	}

	void Spend(User user, string code, int amount, int failCode)
	{
		int have;
		if (!user.Wallet.TryGetValue(code, out have) && !user.Inventory.TryGetValue(code, out have))
			throw new Failure(400, failCode, "nothing of " + code);
		if (have < amount)
			throw new Failure(400, failCode, "not enough " + code);
		if (user.Wallet.ContainsKey(code))
			user.Wallet[code] = have - amount;
		else
			user.Inventory[code] = have - amount;
	}

	User Find(int idx)
	{
		User user;
		if (!users.TryGetValue(idx, out user))
			throw new Failure(404, USER_NOT_EXIST, "no user " + idx);
		return user;
	}

	/// <summary>The user of the caller's account (its first).</summary>
	User Me(Request request)
	{
		Account account = accountsByToken[request.Token];
		if (account.Users.Count == 0)
			throw new Failure(404, USER_NOT_EXIST, "no user in the account");
		return users[account.Users[0]];
	}

	Building FindBuilding(User user, int idx)
	{
		Building building = user.Buildings.FirstOrDefault(b => b.Idx == idx);
		if (building == null)
			throw new Failure(404, SYSTEM_ERROR_EMPTY_RESULT, "no building " + idx);
		return building;
	}

	int SeasonPoint(Season season, int userIdx)
	{
		int point;
		return season.Points.TryGetValue(userIdx, out point) ? point : 0;
	}

	/// <summary>Adds a user for the host and the tests, as the login and register calls would; returns the token for the Authorization header.</summary>
	public string SeedUser(string sn, string nickname, out int userIdx)
	{
		lock (gate)
		{
			Account account = SignIn(sn);
			userIdx = NewUser(account, nickname).Idx;
			return account.Token;
		}
	}

	/// <summary>Ends the current season and starts the next one (what the calendar does on the real server); its players get the season
	/// reward of their tier, and its notice.</summary>
	public void EndSeason()
	{
		lock (gate)
		{
			foreach (int idx in Current.Points.Keys)
			{
				TierReward(users[idx], "season_reward", MasterValues.SeasonRewardCode, MasterValues.SeasonRewardPerTier);
				Current.Rewarded.Add(idx);
			}
			StartSeason(Now);
		}
	}
}
