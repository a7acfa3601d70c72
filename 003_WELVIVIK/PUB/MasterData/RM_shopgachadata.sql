-- RM_shopgachadata.db: shop products and gacha goods (read by LFMasterData.loadDataFromSqlite). Columns are the public fields of the LFDB class named per table.

-- LFDBproductlist (LFDBshopdata): shop products (LFDBshopdata); producttype gacha / ticket / badge_p are the shop tabs; the server sells the same ids
CREATE TABLE LFDBproductlist (producttype TEXT NOT NULL, productid TEXT NOT NULL, productcode_ios TEXT NOT NULL, productcode_and TEXT NOT NULL, productorder INTEGER NOT NULL, productname TEXT NOT NULL, count INTEGER NOT NULL, bonuscount INTEGER NOT NULL, selltype TEXT NOT NULL, price INTEGER NOT NULL, price_dollar TEXT NOT NULL, resource_img TEXT NOT NULL, activate INTEGER NOT NULL);
INSERT INTO LFDBproductlist VALUES ('gacha', 'freegacha_01', 'freegacha_01', 'freegacha_01', 1, 'shop_freegacha_01_nm', 1, 0, 'time', 0, '0', 'shop_freegacha_01', 1);
INSERT INTO LFDBproductlist VALUES ('gacha', 'badgegacha_01', 'badgegacha_01', 'badgegacha_01', 2, 'shop_badgegacha_01_nm', 1, 0, 'badge', 10, '0', 'shop_badgegacha_01', 1);
INSERT INTO LFDBproductlist VALUES ('gacha', 'materiongacha_01', 'materiongacha_01', 'materiongacha_01', 3, 'shop_materiongacha_01_nm', 1, 0, 'materion', 100, '0', 'shop_materiongacha_01', 1);
INSERT INTO LFDBproductlist VALUES ('gacha', 'ibt_materiongacha_01', 'ibt_materiongacha_01', 'ibt_materiongacha_01', 4, 'shop_ibt_materiongacha_01_nm', 1, 0, 'key_tutorial', 0, '0', 'shop_ibt_materiongacha_01', 1);
INSERT INTO LFDBproductlist VALUES ('ticket', 'ticket_01', 'ticket_01', 'ticket_01', 1, 'shop_ticket_01_nm', 1, 0, 'badge', 10, '0', 'shop_ticket_01', 1);
INSERT INTO LFDBproductlist VALUES ('ticket', 'ticket_02', 'ticket_02', 'ticket_02', 2, 'shop_ticket_02_nm', 5, 1, 'badge', 50, '0', 'shop_ticket_02', 1);
INSERT INTO LFDBproductlist VALUES ('badge_p', 'badge_p_01', 'badge_p_01', 'badge_p_01', 1, 'shop_badge_p_01_nm', 10, 0, 'materion', 100, '0', 'shop_badge_p_01', 1);
INSERT INTO LFDBproductlist VALUES ('badge_p', 'badge_p_02', 'badge_p_02', 'badge_p_02', 2, 'shop_badge_p_02_nm', 50, 10, 'materion', 500, '0', 'shop_badge_p_02', 1);

-- LFDBshopgachalist: gacha list
CREATE TABLE LFDBshopgachalist (ordernumber INTEGER NOT NULL, gachacode TEXT NOT NULL, paytype TEXT NOT NULL, price INTEGER NOT NULL, resource_img TEXT NOT NULL, desc TEXT NOT NULL);
INSERT INTO LFDBshopgachalist VALUES (1, 'freegacha_01', 'time', 0, 'shop_freegacha_01', 'gacha_freegacha_01_dc');
INSERT INTO LFDBshopgachalist VALUES (2, 'badgegacha_01', 'badge', 10, 'shop_badgegacha_01', 'gacha_badgegacha_01_dc');
INSERT INTO LFDBshopgachalist VALUES (3, 'materiongacha_01', 'materion', 100, 'shop_materiongacha_01', 'gacha_materiongacha_01_dc');

-- LFDBfreegacha (LFDBgacha): goods of freegacha_01 (LFDBgacha)
CREATE TABLE LFDBfreegacha (gachacode TEXT NOT NULL, index_goods INTEGER NOT NULL, type TEXT NOT NULL, code TEXT NOT NULL, value INTEGER NOT NULL, ratio INTEGER NOT NULL);
INSERT INTO LFDBfreegacha VALUES ('freegacha_01', 1, 'COSTUME', 'kg_101', 1, 16);
INSERT INTO LFDBfreegacha VALUES ('freegacha_01', 2, 'COSTUME', 'pl_101', 1, 16);
INSERT INTO LFDBfreegacha VALUES ('freegacha_01', 3, 'COSTUME', 'pp_101', 1, 16);
INSERT INTO LFDBfreegacha VALUES ('freegacha_01', 4, 'COSTUME', 'my_101', 1, 16);
INSERT INTO LFDBfreegacha VALUES ('freegacha_01', 5, 'COSTUME', 'gi_101', 1, 16);
INSERT INTO LFDBfreegacha VALUES ('freegacha_01', 6, 'COSTUME', 'lk_101', 1, 16);

-- LFDBbadgegacha (LFDBgacha): goods of badgegacha_01 (LFDBgacha)
CREATE TABLE LFDBbadgegacha (gachacode TEXT NOT NULL, index_goods INTEGER NOT NULL, type TEXT NOT NULL, code TEXT NOT NULL, value INTEGER NOT NULL, ratio INTEGER NOT NULL);
INSERT INTO LFDBbadgegacha VALUES ('badgegacha_01', 1, 'COSTUME', 'kg_101', 1, 16);
INSERT INTO LFDBbadgegacha VALUES ('badgegacha_01', 2, 'COSTUME', 'pl_101', 1, 16);
INSERT INTO LFDBbadgegacha VALUES ('badgegacha_01', 3, 'COSTUME', 'pp_101', 1, 16);
INSERT INTO LFDBbadgegacha VALUES ('badgegacha_01', 4, 'COSTUME', 'my_101', 1, 16);
INSERT INTO LFDBbadgegacha VALUES ('badgegacha_01', 5, 'COSTUME', 'gi_101', 1, 16);
INSERT INTO LFDBbadgegacha VALUES ('badgegacha_01', 6, 'COSTUME', 'lk_101', 1, 16);

-- LFDBmateriongacha (LFDBgacha): goods of materiongacha_01 (LFDBgacha)
CREATE TABLE LFDBmateriongacha (gachacode TEXT NOT NULL, index_goods INTEGER NOT NULL, type TEXT NOT NULL, code TEXT NOT NULL, value INTEGER NOT NULL, ratio INTEGER NOT NULL);
INSERT INTO LFDBmateriongacha VALUES ('materiongacha_01', 1, 'COSTUME', 'kg_101', 1, 16);
INSERT INTO LFDBmateriongacha VALUES ('materiongacha_01', 2, 'COSTUME', 'pl_101', 1, 16);
INSERT INTO LFDBmateriongacha VALUES ('materiongacha_01', 3, 'COSTUME', 'pp_101', 1, 16);
INSERT INTO LFDBmateriongacha VALUES ('materiongacha_01', 4, 'COSTUME', 'my_101', 1, 16);
INSERT INTO LFDBmateriongacha VALUES ('materiongacha_01', 5, 'COSTUME', 'gi_101', 1, 16);
INSERT INTO LFDBmateriongacha VALUES ('materiongacha_01', 6, 'COSTUME', 'lk_101', 1, 16);
