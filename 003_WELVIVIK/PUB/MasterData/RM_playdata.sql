-- RM_playdata.db: game modes, items, player tiers and game settings (read by LFMasterData.loadDataFromSqlite). Columns are the public fields of the LFDB class named per table.

-- LFDBsurvival: survival mode settings
CREATE TABLE LFDBsurvival (modecode TEXT NOT NULL, mapname TEXT NOT NULL, revivedelay INTEGER NOT NULL, rewardcoin_rank TEXT NOT NULL, rewardcoin_mom INTEGER NOT NULL, rewardcoin_kill INTEGER NOT NULL, shutofftime TEXT NOT NULL, killrecovery INTEGER NOT NULL, startskillcooltime INTEGER NOT NULL, time_end INTEGER NOT NULL);
INSERT INTO LFDBsurvival VALUES ('survival_01', 'mode_survival_01_map', 3000, '30;20;10;5;5;5;5;5', 5, 1, '120;240;360;480;600', 10000, 50, 900000);

-- LFDBteambattle: team battle settings
CREATE TABLE LFDBteambattle (modecode TEXT NOT NULL, revivedelay INTEGER NOT NULL, reward_win INTEGER NOT NULL, reward_lose INTEGER NOT NULL, rewar_mom INTEGER NOT NULL, reward_bp_rate INTEGER NOT NULL, phase_01_end INTEGER NOT NULL, phase_02_end INTEGER NOT NULL, baseoccupationspeed INTEGER NOT NULL, killrecovery INTEGER NOT NULL, startskillcooltime INTEGER NOT NULL);
INSERT INTO LFDBteambattle VALUES ('teambattle_01', 3000, 20, 5, 5, 100, 300000, 60000, 1000, 10000, 50);

-- LFDBstory: story mode settings (the game reads the code "storyl_01")
CREATE TABLE LFDBstory (modecode TEXT NOT NULL, lifecount INTEGER NOT NULL, revivedelay INTEGER NOT NULL, reward_lose INTEGER NOT NULL, reward_mom INTEGER NOT NULL, startskillcooltime INTEGER NOT NULL);
INSERT INTO LFDBstory VALUES ('storyl_01', 3, 3000, 5, 5, 50);

-- LFDBsquad: squad mode settings
CREATE TABLE LFDBsquad (modecode TEXT NOT NULL, mapname TEXT NOT NULL, revivedelay INTEGER NOT NULL, reward_win INTEGER NOT NULL, reward_lose INTEGER NOT NULL, rewar_mom INTEGER NOT NULL, time_end INTEGER NOT NULL, kill_end INTEGER NOT NULL, potion_spawn INTEGER NOT NULL, killrecovery INTEGER NOT NULL, startskillcooltime INTEGER NOT NULL);
INSERT INTO LFDBsquad VALUES ('squad_01', 'mode_squad_01_map', 3000, 20, 5, 5, 300000, 30, 30000, 10000, 50);

-- LFDBitemdata: items: wallet currencies, shop packs, in-game boosts and potions (itemtype = the game's ItemType names)
CREATE TABLE LFDBitemdata (itemcode TEXT NOT NULL, itemtype TEXT NOT NULL, item_nm TEXT NOT NULL, item_desc TEXT NOT NULL, ui_item_s TEXT NOT NULL, ui_item_m TEXT NOT NULL, ui_item_l TEXT NOT NULL);
INSERT INTO LFDBitemdata VALUES ('badge', 'badge', 'item_badge_nm', 'item_badge_dc', 'icon_badge_s', 'icon_badge_m', 'icon_badge_l');
INSERT INTO LFDBitemdata VALUES ('materion', 'materion', 'item_materion_nm', 'item_materion_dc', 'icon_materion_s', 'icon_materion_m', 'icon_materion_l');
INSERT INTO LFDBitemdata VALUES ('badge_f', 'badge', 'item_badge_nm', 'item_badge_dc', 'icon_badge_f_s', 'icon_badge_f_m', 'icon_badge_f_l');
INSERT INTO LFDBitemdata VALUES ('materion_f', 'materion', 'item_materion_nm', 'item_materion_dc', 'icon_materion_f_s', 'icon_materion_f_m', 'icon_materion_f_l');
INSERT INTO LFDBitemdata VALUES ('ticket', 'ticket', 'item_ticket_nm', 'item_ticket_dc', 'icon_ticket_s', 'icon_ticket_m', 'icon_ticket_l');
INSERT INTO LFDBitemdata VALUES ('key_normal', 'gachakey', 'item_key_normal_nm', 'item_key_normal_dc', 'icon_key_normal_s', 'icon_key_normal_m', 'icon_key_normal_l');
INSERT INTO LFDBitemdata VALUES ('key_premium', 'gachakey', 'item_key_premium_nm', 'item_key_premium_dc', 'icon_key_premium_s', 'icon_key_premium_m', 'icon_key_premium_l');
INSERT INTO LFDBitemdata VALUES ('badge_p', 'badge', 'item_badge_p_nm', 'item_badge_p_dc', 'icon_badge_p_s', 'icon_badge_p_m', 'icon_badge_p_l');
INSERT INTO LFDBitemdata VALUES ('materion_p', 'materion', 'item_materion_p_nm', 'item_materion_p_dc', 'icon_materion_p_s', 'icon_materion_p_m', 'icon_materion_p_l');
INSERT INTO LFDBitemdata VALUES ('bst_cross', 'boost', 'item_bst_cross_nm', 'item_bst_cross_dc', 'icon_bst_cross_s', 'icon_bst_cross_m', 'icon_bst_cross_l');
INSERT INTO LFDBitemdata VALUES ('bst_shield', 'boost', 'item_bst_shield_nm', 'item_bst_shield_dc', 'icon_bst_shield_s', 'icon_bst_shield_m', 'icon_bst_shield_l');
INSERT INTO LFDBitemdata VALUES ('pt_skill', 'potion', 'item_pt_skill_nm', 'item_pt_skill_dc', 'icon_pt_skill_s', 'icon_pt_skill_m', 'icon_pt_skill_l');
INSERT INTO LFDBitemdata VALUES ('pt_run', 'potion', 'item_pt_run_nm', 'item_pt_run_dc', 'icon_pt_run_s', 'icon_pt_run_m', 'icon_pt_run_l');
INSERT INTO LFDBitemdata VALUES ('pt_heal', 'potion', 'item_pt_heal_nm', 'item_pt_heal_dc', 'icon_pt_heal_s', 'icon_pt_heal_m', 'icon_pt_heal_l');

-- LFDBPlayertier: player tiers "ptier_NN", three per tier name; playerpoint is the tier's upper point
CREATE TABLE LFDBPlayertier (playertier TEXT NOT NULL, playertier_type TEXT NOT NULL, tier_nm TEXT NOT NULL, img_sprite TEXT NOT NULL, playerpoint INTEGER NOT NULL, useable INTEGER NOT NULL, k_factor INTEGER NOT NULL, defeat_adjust INTEGER NOT NULL, season_reward_type TEXT NOT NULL, season_reward_cnt INTEGER NOT NULL, first_reward_type TEXT NOT NULL, first_reward_cnt INTEGER NOT NULL);
INSERT INTO LFDBPlayertier VALUES ('ptier_01', 'BRONZE', 'tier_01_nm', 'tier_icon_01', 99, 1, 32, 0, 'materion', 10, 'badge', 5);
INSERT INTO LFDBPlayertier VALUES ('ptier_02', 'BRONZE', 'tier_02_nm', 'tier_icon_02', 199, 1, 32, 0, 'materion', 20, 'badge', 10);
INSERT INTO LFDBPlayertier VALUES ('ptier_03', 'BRONZE', 'tier_03_nm', 'tier_icon_03', 299, 1, 32, 0, 'materion', 30, 'badge', 15);
INSERT INTO LFDBPlayertier VALUES ('ptier_04', 'SILVER', 'tier_04_nm', 'tier_icon_04', 399, 1, 32, 0, 'materion', 40, 'badge', 20);
INSERT INTO LFDBPlayertier VALUES ('ptier_05', 'SILVER', 'tier_05_nm', 'tier_icon_05', 499, 1, 32, 0, 'materion', 50, 'badge', 25);
INSERT INTO LFDBPlayertier VALUES ('ptier_06', 'SILVER', 'tier_06_nm', 'tier_icon_06', 599, 1, 32, 0, 'materion', 60, 'badge', 30);
INSERT INTO LFDBPlayertier VALUES ('ptier_07', 'GOLD', 'tier_07_nm', 'tier_icon_07', 699, 1, 32, 0, 'materion', 70, 'badge', 35);
INSERT INTO LFDBPlayertier VALUES ('ptier_08', 'GOLD', 'tier_08_nm', 'tier_icon_08', 799, 1, 32, 0, 'materion', 80, 'badge', 40);
INSERT INTO LFDBPlayertier VALUES ('ptier_09', 'GOLD', 'tier_09_nm', 'tier_icon_09', 899, 1, 32, 0, 'materion', 90, 'badge', 45);
INSERT INTO LFDBPlayertier VALUES ('ptier_10', 'PLATINUM', 'tier_10_nm', 'tier_icon_10', 999, 1, 32, 0, 'materion', 100, 'badge', 50);
INSERT INTO LFDBPlayertier VALUES ('ptier_11', 'PLATINUM', 'tier_11_nm', 'tier_icon_11', 1099, 1, 32, 0, 'materion', 110, 'badge', 55);
INSERT INTO LFDBPlayertier VALUES ('ptier_12', 'PLATINUM', 'tier_12_nm', 'tier_icon_12', 1199, 1, 32, 0, 'materion', 120, 'badge', 60);
INSERT INTO LFDBPlayertier VALUES ('ptier_13', 'DIAMOND', 'tier_13_nm', 'tier_icon_13', 1299, 1, 32, 0, 'materion', 130, 'badge', 65);
INSERT INTO LFDBPlayertier VALUES ('ptier_14', 'DIAMOND', 'tier_14_nm', 'tier_icon_14', 1399, 1, 32, 0, 'materion', 140, 'badge', 70);
INSERT INTO LFDBPlayertier VALUES ('ptier_15', 'DIAMOND', 'tier_15_nm', 'tier_icon_15', 99999, 1, 32, 0, 'materion', 150, 'badge', 75);

-- LFDBgamesettdata: game settings
CREATE TABLE LFDBgamesettdata (setting_key TEXT NOT NULL, value INTEGER NOT NULL);
INSERT INTO LFDBgamesettdata VALUES ('maxticket', 5);
INSERT INTO LFDBgamesettdata VALUES ('ticketchargespd_sec', 600);
INSERT INTO LFDBgamesettdata VALUES ('timepermaterion_sec', 60);
