/// <summary>
/// Declares flat record types, each a set of public string and int fields with no methods or
/// constructors, so values are only assigned and read by other code. No field is a float or a bool,
/// so flags and quantities are held as ints or strings. Many records carry a string code field that
/// reappears by the same name in another record, such as costumecode, chapter_code, episode_code,
/// building_code, gachacode and modecode.
/// </summary>
public class LFDBrace
{
	/// <summary>
	/// racecode also appears in LFDBcostume, LFDBcostumegrow, LFDBstorymodedialog and
	/// LFDBuitutorialdialog.
	/// </summary>
	public string racecode;
	public string name;
	public int colider_width;
	public int colider_height;
	public string pskill;
	public string askill;
	public int stat_hp;
	public int stat_cri_rate;
	public int stat_mov;
	public int stat_def_rate;
	public int stat_aim_rate;
	public int stat_avo_rate;
	public int stat_atk;
	public int atk_1_dmg;
	public int atk_1_delay;
	public int stand_atk_dmg;
	public int sti_1_time;
	public int get_force_hit;
	public int get_force_behit;
	public int get_force_1sec;
	public int atk_1_bullet_spd;
}

/// <summary>
/// Same layout as LFDBASkill apart from the name of the code field: a string code, a string name
/// and two int values.
/// </summary>
public class LFDBPSkill
{
	public string pskillcode;
	public string name;
	public int value_01;
	public int value_02;
}

public class LFDBASkill
{
	public string askillcode;
	public string name;
	public int value_01;
	public int value_02;
}

/// <summary>
/// Every field is an int, and unlike most records here no string code field is present.
/// </summary>
public class LFDBracelevel
{
	public int level;
	public int hpup;
	public int aimup;
	public int avoup;
	public int req_point;
	public int req_exp;
}

/// <summary>
/// chargecode has the same name and type as LFDBcharge.chargecode, and costumecode reappears in
/// LFDBcostumegrow and LFDBcostumestat.
/// </summary>
public class LFDBcostume
{
	public string costumecode;
	public string name;
	public string racecode;
	public string reacename;
	public int borngrade;
	public int maxgrade;
	public string chargecode;
	public string resource;
}

/// <summary>
/// Holds both a costume string and a costumecode string alongside an int grade, and every bonus
/// field is an int.
/// </summary>
public class LFDBcostumegrow
{
	public string costume;
	public string costumecode;
	public int grade;
	public string name;
	public string racecode;
	public string skillcode;
	public int sillvaluebonus_01;
	public int sillvaluebonus_02;
	public int defbonus;
	public int movebonus;
	public int cri_ratebonus;
	public int avo_ratebonus;
	public int atkbonus;
	public int hp_bonus;
	public int cri_dmgbonus;
}

/// <summary>
/// costume_lv appears in only one other record, LFDBcostumelevel.
/// </summary>
public class LFDBcostumestat
{
	public string costumecode;
	public int costume_lv;
	public int cri_rateup;
	public int avo_rateup;
	public int atkup;
	public int hpup;
	public int cri_dmgup;
}

public class LFDBcostumelevel
{
	public int costume_lv;
	public int req_coin;
}

/// <summary>
/// type and effecttype are plain strings, so the compiler does not restrict their values, and
/// skillcode also appears in LFDBcostumegrow.
/// </summary>
public class LFDBskill
{
	public string skillcode;
	public string type;
	public string name;
	public string desc;
	public string effecttype;
	public string skillcode_icon;
	public int value_01;
	public int value_02;
	public int cooltime;
}

/// <summary>
/// The three requp_medal_tier fields are separate ints numbered 01 to 03 rather than an array, so
/// another tier would need another field.
/// </summary>
public class LFDBcostumegrade
{
	public int costumegrade;
	public int costume_maxlv;
	public string overgetreward;
	public int overgetreward_cnt;
	public int requp_coin;
	public int requp_medal_tier01;
	public int requp_medal_tier02;
	public int requp_medal_tier03;
}

/// <summary>
/// modecode also appears in LFDBstory, LFDBsurvival, LFDBteambattle and LFDBsquad. reward,
/// boxmissioncode and randomboxcode are strings, while missioncount is an int.
/// </summary>
public class LFDBmodeset
{
	public int order;
	public string modecode;
	public string property;
	public string type;
	public string reward;
	public string boxmissioncode;
	public int missioncount;
	public string randomboxcode;
}

public class LFDBstory
{
	public string modecode;
	public int lifecount;
	public int revivedelay;
	public int reward_lose;
	public int reward_mom;
	public int startskillcooltime;
}

public class LFDBsurvival
{
	public string modecode;
	public string mapname;
	public int revivedelay;
	/// <summary>
	/// rewardcoin_rank and shutofftime are strings, unlike the int reward and time fields beside
	/// them.
	/// </summary>
	public string rewardcoin_rank;
	public int rewardcoin_mom;
	public int rewardcoin_kill;
	public string shutofftime;
	public int killrecovery;
	public int startskillcooltime;
	public int time_end;
}

public class LFDBteambattle
{
	public string modecode;
	public int revivedelay;
	public int reward_win;
	public int reward_lose;
	public int rewar_mom;
	public int reward_bp_rate;
	/// <summary>
	/// The two phase end values are separate int fields, one for each numbered phase.
	/// </summary>
	public int phase_01_end;
	public int phase_02_end;
	public int baseoccupationspeed;
	public int killrecovery;
	public int startskillcooltime;
}

public class LFDBsquad
{
	public string modecode;
	public string mapname;
	public int revivedelay;
	public int reward_win;
	public int reward_lose;
	public int rewar_mom;
	public int time_end;
	public int kill_end;
	public int potion_spawn;
	public int killrecovery;
	public int startskillcooltime;
}

/// <summary>
/// Same shape as LFDBbossconfigdata and LFDBgamesettdata: one string key and one int value.
/// </summary>
public class LFDBcharconfig
{
	public string config_key;
	public int value;
}

/// <summary>
/// After Stringkey come seven string fields, one per column name. This type has no method that
/// falls back between them.
/// </summary>
public class LFDBstringdata
{
	public string Stringkey;
	public string KR;
	public string EN;
	public string TW;
	public string TH;
	public string VN;
	public string ID;
	public string MY;
}

public class LFDBcharge
{
	public string chargecode;
	public string chargecode_icon;
	public string chargecode_nm;
	public string chargecode_dc;
	public int charge_time;
	public int charge_mov;
	public int charge_delay;
}

/// <summary>
/// modelscale and PhaseChange are ints, while startphasename is a string.
/// </summary>
public class LFDBbossdata
{
	public string Bosscode;
	public string thumbnailcode;
	public string modelcode;
	public int colider_width;
	public int colider_height;
	public int modelscale;
	public string startphasename;
	public string name;
	public int PhaseChange;
	public int stat_hp;
	public int stat_aim_rate;
	public int stat_mov;
	public int stat_def_rate;
	public int stat_cri_rate;
	public int stat_avo_rate;
	public int stat_atk;
	public int time_limit;
}

/// <summary>
/// phasetype and nextphasetype are both strings, while value1 and value2 are ints.
/// </summary>
public class LFDBbossphasedata
{
	public string BossCode;
	public string modelcode;
	public string phasetype;
	public int phasenumber;
	public string phasechangecondition;
	public int value1;
	public int value2;
	public string nextphasetype;
	public string BossPattern;
}

/// <summary>
/// ATK_DELAY and value1 to value3 are strings, while Anticipation_time and ATKRATIO_DMG are ints.
/// Nothing in this type converts between the two kinds.
/// </summary>
public class LFDBbosspattern
{
	public string patterncode;
	public int patternnumber;
	public string targetselectcondition;
	public string patternchangecondition;
	public int Anticipation_time;
	public int ATKRATIO_DMG;
	public string ATK_DELAY;
	public string value1;
	public string value2;
	public string value3;
}

public class LFDBbossconfigdata
{
	public string config_key;
	public int value;
}

/// <summary>
/// stiffable is an int, and trait_array is a single string rather than a collection.
/// </summary>
public class LFDBenemydata
{
	public string enemycode;
	public string modelcode;
	public string name;
	public int stat_hp;
	public int colider_width;
	public int colider_height;
	public int stat_aim_rate;
	public int stat_mov;
	public int stat_def_rate;
	public int stat_cri_rate;
	public int stat_avo_rate;
	public int stat_atk;
	public int atk_1_dmg;
	public int atk_1_delay;
	public int atk_1_bullet_spd;
	public int atk_1_time_anticipate;
	public int atk_1_time_delay;
	public int atk_1_range_min;
	public int atk_1_range_max;
	public int sight_range;
	public int stiffable;
	public string trait_array;
}

/// <summary>
/// nextdialog is a string of the same type as dialog_code, and skip_possible is a string rather
/// than a bool.
/// </summary>
public class LFDBstorymodedialog
{
	public string dialog_code;
	public string nextdialog;
	public string dialogPoint;
	public string episode_code;
	public string chapter_code;
	public string racecode;
	public string charname;
	public string charimg;
	public string script_initial;
	public string script_camp;
	public string position;
	public string StringKey;
	public string SoundKey;
	public string skip_possible;
	public int remaintime;
	public string ex_costume;
}

/// <summary>
/// option_difficulty is a string. LFDBep_difficulty has the same episode_code field and a string
/// difficulty field.
/// </summary>
public class LFDBepisode
{
	public string episode_code;
	public string episode_type;
	public string episode_name;
	public string episode_dc;
	public int episode_order;
	public string option_difficulty;
	public int member_max;
	public int chapter_cnt;
	public string map_name;
	public int card_value;
}

public class LFDBep_difficulty
{
	public string episode_code;
	public string difficulty;
	public int difficulty_use_ticket;
	public int difficulty_reward_badge;
	/// <summary>
	/// optimal_lv is a string, while the other numeric-looking fields in this record are ints.
	/// </summary>
	public string optimal_lv;
	public int difficulty_adjust_hp;
	public int difficulty_adjust_atk;
	public int time_limit;
}

public class LFDBchapter
{
	public string chapter_code;
	public string map_component;
	public string chapter_mission;
	public string target_code;
	/// <summary>
	/// target_count is a string here but an int in LFDBrandom_type.
	/// </summary>
	public string target_count;
	public int time_limit;
	public string incount_NPC;
	public string direct_Startkey;
	public string direct_Endkey;
	public string bgm_sound;
}

/// <summary>
/// room_min and room_max sit beside four roomratio ints. This type has no check that min stays at
/// or below max, or that the ratios reach any total.
/// </summary>
public class LFDBrandom_ratio
{
	public string chapter_code;
	public int room_min;
	public int room_max;
	public int roomratio_monster;
	public int roomratio_object;
	public int roomratio_time;
	public int roomratio_treasure;
}

public class LFDBrandom_type
{
	public string scene_code;
	public string room_type;
	public string room_mission;
	public string target_code;
	public int target_count;
	public string noti_mission;
}

/// <summary>
/// The product code comes as two strings, productcode_ios and productcode_and. price is an int
/// while price_dollar is a string, and activate is an int rather than a bool.
/// </summary>
public class LFDBshopdata
{
	public string producttype;
	public string productid;
	public string productcode_ios;
	public string productcode_and;
	public int productorder;
	public string productname;
	public int count;
	public int bonuscount;
	public string selltype;
	public int price;
	public string price_dollar;
	public string resource_img;
	public int activate;
}

public class LFDBshopgachalist
{
	public int ordernumber;
	public string gachacode;
	public string paytype;
	public int price;
	public string resource_img;
	public string desc;
}

/// <summary>
/// gachacode has the same name and type as the field in LFDBshopgachalist, and index_goods and
/// ratio are ints.
/// </summary>
public class LFDBgacha
{
	public string gachacode;
	public int index_goods;
	public string type;
	public string code;
	public int value;
	public int ratio;
}

/// <summary>
/// building_code also appears in LFDBbuilding_level and LFDBbuilding_product.
/// </summary>
public class LFDBbuilding
{
	public string building_code;
	public string building_name;
	public string building_desc;
	public int lv_max;
	public string construction_cost_type;
	public int construction_cost_count;
	public int rq_construction_soultreelv;
}

public class LFDBbuilding_level
{
	public string building_level_code;
	public string building_code;
	public int building_level;
	public string upgrade_cost_type;
	public int upgrade_cost_count;
	public int upgrade_cost_time;
	public int rq_upgrade_soultreelv;
}

/// <summary>
/// Carries both building_level_code and building_code, the two code fields also found in
/// LFDBbuilding_level.
/// </summary>
public class LFDBbuilding_product
{
	public string building_level_code;
	public string building_code;
	public string product_itemcode;
	public string make_cost_type;
	public int make_cost_count;
	public int make_cost_time;
	public int savecount;
}

/// <summary>
/// Same fields as LFDBstorymodedialog, minus episode_code, chapter_code, script_camp and
/// ex_costume.
/// </summary>
public class LFDBuitutorialdialog
{
	public string dialog_code;
	public string nextdialog;
	public string dialogPoint;
	public string racecode;
	public string charname;
	public string charimg;
	public string script_initial;
	public string position;
	public string StringKey;
	public string SoundKey;
	public string skip_possible;
	public int remaintime;
}

public class LFDBitemdata
{
	public string itemcode;
	public string itemtype;
	public string item_nm;
	public string item_desc;
	public string ui_item_s;
	public string ui_item_m;
	public string ui_item_l;
}

/// <summary>
/// useable is an int, and each reward pairs a string type with an int count.
/// </summary>
public class LFDBPlayertier
{
    public string playertier;
    public string playertier_type;
    public string tier_nm;
    public string img_sprite;
    public int playerpoint;
    public int useable;
    public int k_factor;
    public int defeat_adjust;
    public string season_reward_type;
    public int season_reward_cnt;
    public string first_reward_type;
    public int first_reward_cnt;
}

/// <summary>
/// nextmission is a string of the same type as ev_missioncode, and missionstep and missioncount are
/// ints.
/// </summary>
public class LFDBcbtmission
{
	public string ev_missioncode;
	public string missioncategory;
	public string name;
	public string missiontype;
	public string cleartype;
	public string desc;
	public int missionstep;
	public int missioncount;
	public string nextmission;
	public string rewardcode;
	public int rewardcount;
}

public class LFDBgamesettdata
{
    public string setting_key;
    public int value;
}

/// <summary>
/// card_priority and value1 are ints, while modetype and card_type are strings.
/// </summary>
public class LFDBcard
{
    public string cardcode;
    public string modetype;
    public string name;
    public string desc;
    public int value1;
    public string card_type;
    public int card_priority;
    public string rewardtype;
    public int rewardcount;
}
