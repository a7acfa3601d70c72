-- RM_episodedata.db: story episodes, difficulties and chapters (read by LFMasterData.loadDataFromSqlite). Columns are the public fields of the LFDB class named per table.

-- LFDBepisode: story episodes; map_name lists the chapter codes in play order
CREATE TABLE LFDBepisode (episode_code TEXT NOT NULL, episode_type TEXT NOT NULL, episode_name TEXT NOT NULL, episode_dc TEXT NOT NULL, episode_order INTEGER NOT NULL, option_difficulty TEXT NOT NULL, member_max INTEGER NOT NULL, chapter_cnt INTEGER NOT NULL, map_name TEXT NOT NULL, card_value INTEGER NOT NULL);
INSERT INTO LFDBepisode VALUES ('ep1', 'story', 'episode_ep1_nm', 'episode_ep1_dc', 1, 'normal;hard;master', 3, 2, 'ep1_ch1;ep1_ch2', 0);
INSERT INTO LFDBepisode VALUES ('ep2', 'story', 'episode_ep2_nm', 'episode_ep2_dc', 2, 'normal;hard;master', 3, 2, 'ep2_ch1;ep2_ch2', 0);

-- LFDBep_difficulty: per episode and difficulty (normal, hard, master)
CREATE TABLE LFDBep_difficulty (episode_code TEXT NOT NULL, difficulty TEXT NOT NULL, difficulty_use_ticket INTEGER NOT NULL, difficulty_reward_badge INTEGER NOT NULL, optimal_lv TEXT NOT NULL, difficulty_adjust_hp INTEGER NOT NULL, difficulty_adjust_atk INTEGER NOT NULL, time_limit INTEGER NOT NULL);
INSERT INTO LFDBep_difficulty VALUES ('ep1', 'normal', 1, 10, '1', 100000, 100000, 600);
INSERT INTO LFDBep_difficulty VALUES ('ep1', 'hard', 1, 20, '2', 200000, 200000, 600);
INSERT INTO LFDBep_difficulty VALUES ('ep1', 'master', 1, 30, '3', 300000, 300000, 600);
INSERT INTO LFDBep_difficulty VALUES ('ep2', 'normal', 1, 10, '1', 100000, 100000, 600);
INSERT INTO LFDBep_difficulty VALUES ('ep2', 'hard', 1, 20, '2', 200000, 200000, 600);
INSERT INTO LFDBep_difficulty VALUES ('ep2', 'master', 1, 30, '3', 300000, 300000, 600);

-- LFDBchapter: chapters; time_limit in seconds
CREATE TABLE LFDBchapter (chapter_code TEXT NOT NULL, map_component TEXT NOT NULL, chapter_mission TEXT NOT NULL, target_code TEXT NOT NULL, target_count TEXT NOT NULL, time_limit INTEGER NOT NULL, incount_NPC TEXT NOT NULL, direct_Startkey TEXT NOT NULL, direct_Endkey TEXT NOT NULL, bgm_sound TEXT NOT NULL);
INSERT INTO LFDBchapter VALUES ('ep1_ch1', 'ep1_ch1', 'kill_enemy_all', 'pu_soccer_gunner;pu_zombie', '2;2', 600, 'pu_soccer_gunner;pu_zombie', 'DirectEpisode1Start', '', '');
INSERT INTO LFDBchapter VALUES ('ep1_ch2', 'ep1_ch2', 'boss_battle', 'BOSS_DV2', '1', 600, '', 'DirectEpisode1Boss', '', '');
INSERT INTO LFDBchapter VALUES ('ep2_ch1', 'ep2_ch1', 'kill_enemy_all', 'pu_soccer_gunner;pu_zombie', '2;2', 600, 'pu_soccer_gunner;pu_zombie', 'DirectEpisodeGStarStart', '', '');
INSERT INTO LFDBchapter VALUES ('ep2_ch2', 'ep2_ch2', 'boss_battle', 'BOSS_BlackHand', '1', 600, '', 'DirectEpisode2Start', '', '');

-- LFDBrandom_ratio: random room ratios, one per chapter
CREATE TABLE LFDBrandom_ratio (chapter_code TEXT NOT NULL, room_min INTEGER NOT NULL, room_max INTEGER NOT NULL, roomratio_monster INTEGER NOT NULL, roomratio_object INTEGER NOT NULL, roomratio_time INTEGER NOT NULL, roomratio_treasure INTEGER NOT NULL);
INSERT INTO LFDBrandom_ratio VALUES ('ep1_ch1', 1, 3, 50, 20, 20, 10);
INSERT INTO LFDBrandom_ratio VALUES ('ep1_ch2', 1, 3, 50, 20, 20, 10);
INSERT INTO LFDBrandom_ratio VALUES ('ep2_ch1', 1, 3, 50, 20, 20, 10);
INSERT INTO LFDBrandom_ratio VALUES ('ep2_ch2', 1, 3, 50, 20, 20, 10);

-- LFDBrandom_type: random room types
CREATE TABLE LFDBrandom_type (scene_code TEXT NOT NULL, room_type TEXT NOT NULL, room_mission TEXT NOT NULL, target_code TEXT NOT NULL, target_count INTEGER NOT NULL, noti_mission TEXT NOT NULL);
INSERT INTO LFDBrandom_type VALUES ('room_monster_01', 'monster', 'kill_enemy_all', 'pu_zombie', 3, 'tutorial_combat_common_noti_killenemy');
