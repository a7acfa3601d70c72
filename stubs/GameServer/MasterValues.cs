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
	public const string StartCostume = "lu_101";
	// Also owned, not equipped: the same race's training costume, the one the game picks by default (LFGameStringDefine.TUTORIAL_CHAR).
	public const string StartTrainCostume = "lu_train";

	// Tier keys ("ptier_NN", see LFMasterData.GetTierKeyByNumber) by the points that reach them, lowest first: tier N starts at TierPoints[N - 1].
	public const string TierKey = "ptier_{0:D2}";
	public static readonly int[] TierPoints = { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400 };
	public const int WinPoint = 20;
	public const int LosePoint = -10;
	public const int WinBadge = 10;

	// Buildings (RM_buildingdata): codes are the names of the game's BuildingType enum. The first, the soul tree, stands at level 1
	// for a new user; the others wait at level 0 until built for ConstructionBadges.
	public static readonly string[] BuildingCodes = { "building_ab", "building_my", "building_pl", "building_lu", "building_gi", "building_pp" };
	public const int ConstructionBadges = 50;
	public const int MaxBuildingLevel = 3;
	// Badges to level up from level N (LFDBbuilding_level.upgrade_cost_count of level N, at [N - 1]), the same for every building.
	public static readonly int[] LevelUpBadges = { 20, 40, 60 };
	public const int LevelUpSeconds = 60;
	// What each building produces at every level (LFDBbuilding_product): building code, item code. A level's slots are these, in order.
	public static readonly string[][] BuildingProducts = {
		new[] { "building_ab", "bst_cross" },
		new[] { "building_my", "pt_run" },
		new[] { "building_my", "pt_skill" },
		new[] { "building_pl", "pt_heal" },
		new[] { "building_lu", "bst_shield" },
		new[] { "building_gi", "pt_skill" },
		new[] { "building_pp", "pt_heal" },
	};
	// Badges to produce one item at level N (make_cost_count, at [N - 1]), and the time it takes (make_cost_time, read by the game in minutes).
	public static readonly int[] ProduceBadges = { 10, 20, 30 };
	public const int ProduceMinutes = 60;
	// Finishing now costs a materion for each whole timepermaterion_sec (LFDBgamesettdata) left.
	public const int TimePerMaterionSeconds = 60;

	// Missions by group (attend, battle, build): code (LFDBcbtmission) and the count that completes it; the reward goes to the wallet.
	public static readonly string[][] Missions = {
		new[] { "attend", "mission_attend_01", "1" },
		new[] { "battle", "mission_battle_01", "3" },
		new[] { "build", "mission_build_01", "1" },
	};
	public const string MissionRewardType = "materion";
	public const int MissionRewardValue = 100;

	// Gifts in the box of a new user: item code and amount.
	public static readonly string[][] StartGifts = { new[] { "materion", "500" } };

	// Shop products (LFDBproductlist): product id, currency spent ("time" for the free draw), price, reward type, reward code, amount, where the reward goes.
	// A "COSTUME" reward is drawn from GachaCostumes. The tutorial draw costs nothing.
	public static readonly string[][] Products = {
		new[] { "freegacha_01", "time", "0", "COSTUME", "", "1", "costume" },
		new[] { "badgegacha_01", "badge", "10", "COSTUME", "", "1", "costume" },
		new[] { "materiongacha_01", "materion", "100", "COSTUME", "", "1", "costume" },
		new[] { "ibt_materiongacha_01", "materion", "0", "COSTUME", "", "1", "costume" },
		new[] { "ticket_01", "badge", "10", "ticket", "ticket", "1", "wallet" },
		new[] { "ticket_02", "badge", "50", "ticket", "ticket", "6", "wallet" },
		new[] { "badge_p_01", "materion", "100", "badge", "badge", "10", "wallet" },
		new[] { "badge_p_02", "materion", "500", "badge", "badge", "60", "wallet" },
	};
	// The key that pays for a gacha draw instead of its price while the user holds one (LFItemShopGacha shows it then): product id, key.
	public static readonly string[][] GachaKeys = { new[] { "badgegacha_01", "key_normal" }, new[] { "materiongacha_01", "key_premium" } };
	// Costumes a gacha draws from (the goods of LFDBfreegacha, LFDBbadgegacha and LFDBmateriongacha).
	public static readonly string[] GachaCostumes = { "kg_101", "pl_101", "pp_101", "my_101", "gi_101", "lk_101" };

	// Tier rewards, by gift (LFDBPlayertier): tier N gives N times these, when a season ends in it (season_reward_*) and when it is first
	// reached (first_reward_*).
	public const string SeasonRewardCode = "materion";
	public const int SeasonRewardPerTier = 10;
	public const string FirstRewardCode = "badge";
	public const int FirstRewardPerTier = 5;
	public const int SeasonDays = 30;
}
