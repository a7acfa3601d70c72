-- RM_missiondata.db: result cards (read by LFMasterData.loadDataFromSqlite). Columns are the public fields of the LFDB class named per table.

-- LFDBcard: result cards
CREATE TABLE LFDBcard (cardcode TEXT NOT NULL, modetype TEXT NOT NULL, name TEXT NOT NULL, desc TEXT NOT NULL, value1 INTEGER NOT NULL, card_type TEXT NOT NULL, card_priority INTEGER NOT NULL, rewardtype TEXT NOT NULL, rewardcount INTEGER NOT NULL);
INSERT INTO LFDBcard VALUES ('card_mvp', 'all', 'card_mvp_nm', 'card_mvp_dc', 1, 'score', 1, 'badge', 5);
INSERT INTO LFDBcard VALUES ('card_killer', 'all', 'card_killer_nm', 'card_killer_dc', 3, 'score', 2, 'badge', 3);
INSERT INTO LFDBcard VALUES ('card_survivor', 'survival', 'card_survivor_nm', 'card_survivor_dc', 0, 'score', 3, 'badge', 3);
