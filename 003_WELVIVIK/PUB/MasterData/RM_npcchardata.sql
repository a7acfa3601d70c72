-- RM_npcchardata.db: bosses, their phases, patterns and config, and story NPCs (read by LFMasterData.loadDataFromSqlite). Columns are the public fields of the LFDB class named per table.

-- LFDBbossdata: bosses; LFBossPlayer picks its logic by "BOSS_DV2" / "BOSS_BlackHand" in the code
CREATE TABLE LFDBbossdata (Bosscode TEXT NOT NULL, thumbnailcode TEXT NOT NULL, modelcode TEXT NOT NULL, colider_width INTEGER NOT NULL, colider_height INTEGER NOT NULL, modelscale INTEGER NOT NULL, startphasename TEXT NOT NULL, name TEXT NOT NULL, PhaseChange INTEGER NOT NULL, stat_hp INTEGER NOT NULL, stat_aim_rate INTEGER NOT NULL, stat_mov INTEGER NOT NULL, stat_def_rate INTEGER NOT NULL, stat_cri_rate INTEGER NOT NULL, stat_avo_rate INTEGER NOT NULL, stat_atk INTEGER NOT NULL, time_limit INTEGER NOT NULL);
INSERT INTO LFDBbossdata VALUES ('BOSS_DV2', 'thumb_boss_dv2', 'kg_dv2_0', 3000, 3000, 100, 'BOSS_DV2_NORMAL', 'boss_dv2_nm', 3, 100000, 100000, 3000, 50, 50, 0, 1000, 300000);
INSERT INTO LFDBbossdata VALUES ('BOSS_BlackHand', 'thumb_boss_bh', 'bh_hand', 3000, 3000, 100, 'BOSS_BlackHand_NORMAL', 'boss_blackhand_nm', 3, 100000, 100000, 3000, 50, 50, 0, 1000, 300000);

-- LFDBbossphasedata: boss phases; value1 of an HP condition is the HP percent x 100
CREATE TABLE LFDBbossphasedata (BossCode TEXT NOT NULL, modelcode TEXT NOT NULL, phasetype TEXT NOT NULL, phasenumber INTEGER NOT NULL, phasechangecondition TEXT NOT NULL, value1 INTEGER NOT NULL, value2 INTEGER NOT NULL, nextphasetype TEXT NOT NULL, BossPattern TEXT NOT NULL);
INSERT INTO LFDBbossphasedata VALUES ('BOSS_DV2', 'kg_dv2_0', 'BOSS_DV2_NORMAL', 1, 'HP', 7000, 0, 'BOSS_DV2_MASKOFF', 'DV2_SMASH;DV2_STORM;DV2_WRATH;DV2_RUSH;DV2_ENERGYBALL');
INSERT INTO LFDBbossphasedata VALUES ('BOSS_DV2', 'kg_dv2_1', 'BOSS_DV2_MASKOFF', 2, 'HP', 3000, 0, 'BOSS_DV2_BERSERKER', 'DV2_SMASH;DV2_STORM;DV2_WRATH;DV2_RUSH;DV2_ENERGYBALL');
INSERT INTO LFDBbossphasedata VALUES ('BOSS_DV2', 'kg_dv2_1', 'BOSS_DV2_BERSERKER', 3, '', 0, 0, '', 'DV2_SMASH;DV2_STORM;DV2_WRATH;DV2_RUSH;DV2_ENERGYBALL');
INSERT INTO LFDBbossphasedata VALUES ('BOSS_BlackHand', 'bh_hand', 'BOSS_BlackHand_NORMAL', 1, 'HP', 7000, 0, 'BOSS_BlackHand_MASKOFF', 'BH_STOMP;BH_LURKER;BH_SNATCH;BH_SEIZE');
INSERT INTO LFDBbossphasedata VALUES ('BOSS_BlackHand', 'bh_hand', 'BOSS_BlackHand_MASKOFF', 2, 'HP', 3000, 0, 'BOSS_BlackHand_BERSERKER', 'BH_STOMP;BH_LURKER;BH_SNATCH;BH_SEIZE');
INSERT INTO LFDBbossphasedata VALUES ('BOSS_BlackHand', 'bh_hand', 'BOSS_BlackHand_BERSERKER', 3, '', 0, 0, '', 'BH_STOMP;BH_LURKER;BH_SNATCH;BH_SEIZE');

-- LFDBbosspattern: boss attack patterns: value1 = boss config key of the range, per phase; value2 = chance x 1000, per phase; ATK_DELAY ms per phase
CREATE TABLE LFDBbosspattern (patterncode TEXT NOT NULL, patternnumber INTEGER NOT NULL, targetselectcondition TEXT NOT NULL, patternchangecondition TEXT NOT NULL, Anticipation_time INTEGER NOT NULL, ATKRATIO_DMG INTEGER NOT NULL, ATK_DELAY TEXT NOT NULL, value1 TEXT NOT NULL, value2 TEXT NOT NULL, value3 TEXT NOT NULL);
INSERT INTO LFDBbosspattern VALUES ('DV2_SMASH', 1, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'DV2_PATTERN_RANGE;DV2_PATTERN_RANGE;DV2_PATTERN_RANGE', '20000;20000;20000', '');
INSERT INTO LFDBbosspattern VALUES ('DV2_STORM', 2, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'DV2_PATTERN_RANGE;DV2_PATTERN_RANGE;DV2_PATTERN_RANGE', '20000;20000;20000', '');
INSERT INTO LFDBbosspattern VALUES ('DV2_WRATH', 3, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'DV2_PATTERN_RANGE;DV2_PATTERN_RANGE;DV2_PATTERN_RANGE', '20000;20000;20000', '');
INSERT INTO LFDBbosspattern VALUES ('DV2_RUSH', 4, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'DV2_PATTERN_RANGE;DV2_PATTERN_RANGE;DV2_PATTERN_RANGE', '20000;20000;20000', '');
INSERT INTO LFDBbosspattern VALUES ('DV2_ENERGYBALL', 5, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'DV2_PATTERN_RANGE;DV2_PATTERN_RANGE;DV2_PATTERN_RANGE', '20000;20000;20000', '');
INSERT INTO LFDBbosspattern VALUES ('BH_STOMP', 1, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'BlackHand_PATTERN_RANGE;BlackHand_PATTERN_RANGE;BlackHand_PATTERN_RANGE', '25000;25000;25000', '');
INSERT INTO LFDBbosspattern VALUES ('BH_LURKER', 2, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'BlackHand_PATTERN_RANGE;BlackHand_PATTERN_RANGE;BlackHand_PATTERN_RANGE', '25000;25000;25000', '');
INSERT INTO LFDBbosspattern VALUES ('BH_SNATCH', 3, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'BlackHand_PATTERN_RANGE;BlackHand_PATTERN_RANGE;BlackHand_PATTERN_RANGE', '25000;25000;25000', '');
INSERT INTO LFDBbosspattern VALUES ('BH_SEIZE', 4, 'RANDOM', 'RATE', 1000, 150000, '2000;1500;1000', 'BlackHand_PATTERN_RANGE;BlackHand_PATTERN_RANGE;BlackHand_PATTERN_RANGE', '25000;25000;25000', '');

-- LFDBbossconfigdata: boss config, values scaled by 1000 where read as float
CREATE TABLE LFDBbossconfigdata (config_key TEXT NOT NULL, value INTEGER NOT NULL);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_PATTERN_RANGE', 100000);
INSERT INTO LFDBbossconfigdata VALUES ('BlackHand_PATTERN_RANGE', 100000);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_ENERGYBALL_COUNT_MAX', 3);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_SAMETARGETATTACK_COUNT', 3);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_RUSH_RIGID_BEHITTED', 500);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_RUSH_RIGID_HIT', 500);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_RUSH_RIGID_WALLHIT', 500);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_RUSH_Range', 10000);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_RUSH_SPD_INITIAL', 5000);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_RUSH_SPD_INCREMENT', 1000);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_ENERGYBALL_BULLET_SPD', 10000);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_STORM_BULLET_SPD', 10000);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_STORM_Range', 10000);
INSERT INTO LFDBbossconfigdata VALUES ('DV2_WRATH_RANGE', 5000);
INSERT INTO LFDBbossconfigdata VALUES ('BlackHand_lurker_BULLET_SPD', 10000);
INSERT INTO LFDBbossconfigdata VALUES ('BlackHand_lurker_Range', 10000);
INSERT INTO LFDBbossconfigdata VALUES ('BlackHand_seize_SPD_INITIAL', 5000);
INSERT INTO LFDBbossconfigdata VALUES ('BlackHand_seize_SPD_INCREMENT', 1000);

-- LFDBenemydata: story NPCs
CREATE TABLE LFDBenemydata (enemycode TEXT NOT NULL, modelcode TEXT NOT NULL, name TEXT NOT NULL, stat_hp INTEGER NOT NULL, colider_width INTEGER NOT NULL, colider_height INTEGER NOT NULL, stat_aim_rate INTEGER NOT NULL, stat_mov INTEGER NOT NULL, stat_def_rate INTEGER NOT NULL, stat_cri_rate INTEGER NOT NULL, stat_avo_rate INTEGER NOT NULL, stat_atk INTEGER NOT NULL, atk_1_dmg INTEGER NOT NULL, atk_1_delay INTEGER NOT NULL, atk_1_bullet_spd INTEGER NOT NULL, atk_1_time_anticipate INTEGER NOT NULL, atk_1_time_delay INTEGER NOT NULL, atk_1_range_min INTEGER NOT NULL, atk_1_range_max INTEGER NOT NULL, sight_range INTEGER NOT NULL, stiffable INTEGER NOT NULL, trait_array TEXT NOT NULL);
INSERT INTO LFDBenemydata VALUES ('pu_soccer_gunner', 'pu_soccer_gunner', 'enemy_pu_soccer_gunner_nm', 3000, 1000, 1000, 100000, 3000, 0, 50, 50, 300, 100000, 1500, 10000, 500, 1000, 0, 5000, 10000, 1, '');
INSERT INTO LFDBenemydata VALUES ('pu_soccer', 'pu_soccer', 'enemy_pu_soccer_nm', 3000, 1000, 1000, 100000, 3000, 0, 50, 50, 300, 100000, 1500, 10000, 500, 1000, 0, 5000, 10000, 1, '');
INSERT INTO LFDBenemydata VALUES ('pu_doctor', 'pu_doctor', 'enemy_pu_doctor_nm', 3000, 1000, 1000, 100000, 3000, 0, 50, 50, 300, 100000, 1500, 10000, 500, 1000, 0, 5000, 10000, 1, '');
INSERT INTO LFDBenemydata VALUES ('pu_zombie', 'pu_zombie', 'enemy_pu_zombie_nm', 3000, 1000, 1000, 100000, 3000, 0, 50, 50, 300, 100000, 1500, 10000, 500, 1000, 0, 5000, 10000, 1, '');
INSERT INTO LFDBenemydata VALUES ('ab_medium_guard', 'ab_medium_guard', 'enemy_ab_medium_guard_nm', 3000, 1000, 1000, 100000, 3000, 0, 50, 50, 300, 100000, 1500, 10000, 500, 1000, 0, 5000, 10000, 1, '');
