-- RM_eventdata.db: missions (read by LFMasterData.loadDataFromSqlite). Columns are the public fields of the LFDB class named per table.

-- LFDBcbtmission: missions by the codes the server hands out (name takes missionstep, desc missioncount)
CREATE TABLE LFDBcbtmission (ev_missioncode TEXT NOT NULL, missioncategory TEXT NOT NULL, name TEXT NOT NULL, missiontype TEXT NOT NULL, cleartype TEXT NOT NULL, desc TEXT NOT NULL, missionstep INTEGER NOT NULL, missioncount INTEGER NOT NULL, nextmission TEXT NOT NULL, rewardcode TEXT NOT NULL, rewardcount INTEGER NOT NULL);
INSERT INTO LFDBcbtmission VALUES ('mission_attend_01', 'attend', 'mission_attend_01_nm', 'attend', 'count', 'mission_attend_01_dc', 1, 1, '', 'materion', 100);
INSERT INTO LFDBcbtmission VALUES ('mission_battle_01', 'battle', 'mission_battle_01_nm', 'battle', 'count', 'mission_battle_01_dc', 1, 3, '', 'materion', 100);
INSERT INTO LFDBcbtmission VALUES ('mission_build_01', 'build', 'mission_build_01_nm', 'build', 'count', 'mission_build_01_dc', 1, 1, '', 'materion', 100);
