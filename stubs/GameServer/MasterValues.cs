// Stand-in for the game's REST server (not served by a registry): the values that must agree with the game's master data (RM_*.db), kept in one place.
using System.Collections.Generic;

public static class MasterValues
{
	// Wallet of a new user: badge, materion, ticket, key_normal, key_premium.
	public const int StartBadge = 100;
	public const int StartMaterion = 1000;
	public const int StartTicket = 5;
	public const int StartKeyNormal = 1;
	public const int StartKeyPremium = 0;

	// The one costume a new user owns, equipped (costume code of the costume master table).
	public const string StartCostume = "lu_costume_01";

	// Tier names ("tier_N", see LFMasterData.GetTierNumberByKey) by the points that reach them, lowest first.
	public static readonly int[] TierPoints = { 0, 100, 300, 600, 1000 };
	public const int WinPoint = 20;
	public const int LosePoint = -10;
	public const int WinBadge = 10;

	// Building codes are the names of the game's BuildingType enum; the first is unlocked for a new user.
	public static readonly string[] BuildingCodes = { "building_ab", "building_my", "building_pl", "building_lu", "building_gi", "building_pp" };
	public const int LevelUpSeconds = 60;
	public const int ProduceSeconds = 60;

	// Missions by group (attend, battle, build): code and the count that completes it; the reward goes to the wallet.
	public static readonly string[][] Missions = {
		new[] { "attend", "mission_attend_01", "1" },
		new[] { "battle", "mission_battle_01", "3" },
		new[] { "build", "mission_build_01", "1" },
	};
	public const string MissionRewardType = "materion";
	public const int MissionRewardValue = 100;

	// Gifts in the box of a new user: item code and amount.
	public static readonly string[][] StartGifts = { new[] { "materion", "500" } };

	// Shop products: product id, currency spent ("time" for the free draw), price, reward type, reward code, amount, where the reward goes.
	public static readonly string[][] Products = {
		new[] { "shop_badge_01", "materion", "100", "badge", "badge", "10", "wallet" },
		new[] { "shop_ticket_01", "badge", "10", "ticket", "ticket", "1", "wallet" },
		new[] { "shop_gacha_free", "time", "0", "costume", "", "1", "costume" },
		new[] { "shop_gacha_normal", "key_normal", "1", "costume", "", "1", "costume" },
	};
	// Costumes a gacha draws from.
	public static readonly string[] GachaCostumes = { "lu_costume_01", "kg_costume_01", "pl_costume_01", "pp_costume_01" };

	// Reward of a finished season, by gift.
	public const string SeasonRewardCode = "badge";
	public const int SeasonRewardValue = 50;
	public const int SeasonDays = 30;
}
