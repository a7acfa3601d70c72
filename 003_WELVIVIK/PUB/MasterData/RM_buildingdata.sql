-- RM_buildingdata.db: buildings, their levels and products (read by LFMasterData.loadDataFromSqlite). Columns are the public fields of the LFDB class named per table.

-- LFDBbuilding: buildings, keyed by the BuildingType names; building_ab is the soul tree
CREATE TABLE LFDBbuilding (building_code TEXT NOT NULL, building_name TEXT NOT NULL, building_desc TEXT NOT NULL, lv_max INTEGER NOT NULL, construction_cost_type TEXT NOT NULL, construction_cost_count INTEGER NOT NULL, rq_construction_soultreelv INTEGER NOT NULL);
INSERT INTO LFDBbuilding VALUES ('building_ab', 'building_ab_nm', 'building_ab_dc', 3, 'badge', 0, 0);
INSERT INTO LFDBbuilding VALUES ('building_my', 'building_my_nm', 'building_my_dc', 3, 'badge', 50, 1);
INSERT INTO LFDBbuilding VALUES ('building_pl', 'building_pl_nm', 'building_pl_dc', 3, 'badge', 50, 1);
INSERT INTO LFDBbuilding VALUES ('building_lu', 'building_lu_nm', 'building_lu_dc', 3, 'badge', 50, 1);
INSERT INTO LFDBbuilding VALUES ('building_gi', 'building_gi_nm', 'building_gi_dc', 3, 'badge', 50, 1);
INSERT INTO LFDBbuilding VALUES ('building_pp', 'building_pp_nm', 'building_pp_dc', 3, 'badge', 50, 1);

-- LFDBbuilding_level: building levels; level code = building code + "_" + level (as the server names them)
CREATE TABLE LFDBbuilding_level (building_level_code TEXT NOT NULL, building_code TEXT NOT NULL, building_level INTEGER NOT NULL, upgrade_cost_type TEXT NOT NULL, upgrade_cost_count INTEGER NOT NULL, upgrade_cost_time INTEGER NOT NULL, rq_upgrade_soultreelv INTEGER NOT NULL);
INSERT INTO LFDBbuilding_level VALUES ('building_ab_1', 'building_ab', 1, 'badge', 20, 60, 0);
INSERT INTO LFDBbuilding_level VALUES ('building_ab_2', 'building_ab', 2, 'badge', 40, 60, 0);
INSERT INTO LFDBbuilding_level VALUES ('building_ab_3', 'building_ab', 3, 'badge', 60, 60, 0);
INSERT INTO LFDBbuilding_level VALUES ('building_my_1', 'building_my', 1, 'badge', 20, 60, 1);
INSERT INTO LFDBbuilding_level VALUES ('building_my_2', 'building_my', 2, 'badge', 40, 60, 2);
INSERT INTO LFDBbuilding_level VALUES ('building_my_3', 'building_my', 3, 'badge', 60, 60, 3);
INSERT INTO LFDBbuilding_level VALUES ('building_pl_1', 'building_pl', 1, 'badge', 20, 60, 1);
INSERT INTO LFDBbuilding_level VALUES ('building_pl_2', 'building_pl', 2, 'badge', 40, 60, 2);
INSERT INTO LFDBbuilding_level VALUES ('building_pl_3', 'building_pl', 3, 'badge', 60, 60, 3);
INSERT INTO LFDBbuilding_level VALUES ('building_lu_1', 'building_lu', 1, 'badge', 20, 60, 1);
INSERT INTO LFDBbuilding_level VALUES ('building_lu_2', 'building_lu', 2, 'badge', 40, 60, 2);
INSERT INTO LFDBbuilding_level VALUES ('building_lu_3', 'building_lu', 3, 'badge', 60, 60, 3);
INSERT INTO LFDBbuilding_level VALUES ('building_gi_1', 'building_gi', 1, 'badge', 20, 60, 1);
INSERT INTO LFDBbuilding_level VALUES ('building_gi_2', 'building_gi', 2, 'badge', 40, 60, 2);
INSERT INTO LFDBbuilding_level VALUES ('building_gi_3', 'building_gi', 3, 'badge', 60, 60, 3);
INSERT INTO LFDBbuilding_level VALUES ('building_pp_1', 'building_pp', 1, 'badge', 20, 60, 1);
INSERT INTO LFDBbuilding_level VALUES ('building_pp_2', 'building_pp', 2, 'badge', 40, 60, 2);
INSERT INTO LFDBbuilding_level VALUES ('building_pp_3', 'building_pp', 3, 'badge', 60, 60, 3);

-- LFDBbuilding_product: items each building level produces, paid in badges; make_cost_time in minutes (LFPopupItemInfo)
CREATE TABLE LFDBbuilding_product (building_level_code TEXT NOT NULL, building_code TEXT NOT NULL, product_itemcode TEXT NOT NULL, make_cost_type TEXT NOT NULL, make_cost_count INTEGER NOT NULL, make_cost_time INTEGER NOT NULL, savecount INTEGER NOT NULL);
INSERT INTO LFDBbuilding_product VALUES ('building_ab_1', 'building_ab', 'bst_cross', 'badge', 10, 60, 3);
INSERT INTO LFDBbuilding_product VALUES ('building_ab_2', 'building_ab', 'bst_cross', 'badge', 20, 60, 4);
INSERT INTO LFDBbuilding_product VALUES ('building_ab_3', 'building_ab', 'bst_cross', 'badge', 30, 60, 5);
INSERT INTO LFDBbuilding_product VALUES ('building_my_1', 'building_my', 'pt_run', 'badge', 10, 60, 3);
INSERT INTO LFDBbuilding_product VALUES ('building_my_1', 'building_my', 'pt_skill', 'badge', 10, 60, 3);
INSERT INTO LFDBbuilding_product VALUES ('building_my_2', 'building_my', 'pt_run', 'badge', 20, 60, 4);
INSERT INTO LFDBbuilding_product VALUES ('building_my_2', 'building_my', 'pt_skill', 'badge', 20, 60, 4);
INSERT INTO LFDBbuilding_product VALUES ('building_my_3', 'building_my', 'pt_run', 'badge', 30, 60, 5);
INSERT INTO LFDBbuilding_product VALUES ('building_my_3', 'building_my', 'pt_skill', 'badge', 30, 60, 5);
INSERT INTO LFDBbuilding_product VALUES ('building_pl_1', 'building_pl', 'pt_heal', 'badge', 10, 60, 3);
INSERT INTO LFDBbuilding_product VALUES ('building_pl_2', 'building_pl', 'pt_heal', 'badge', 20, 60, 4);
INSERT INTO LFDBbuilding_product VALUES ('building_pl_3', 'building_pl', 'pt_heal', 'badge', 30, 60, 5);
INSERT INTO LFDBbuilding_product VALUES ('building_lu_1', 'building_lu', 'bst_shield', 'badge', 10, 60, 3);
INSERT INTO LFDBbuilding_product VALUES ('building_lu_2', 'building_lu', 'bst_shield', 'badge', 20, 60, 4);
INSERT INTO LFDBbuilding_product VALUES ('building_lu_3', 'building_lu', 'bst_shield', 'badge', 30, 60, 5);
INSERT INTO LFDBbuilding_product VALUES ('building_gi_1', 'building_gi', 'pt_skill', 'badge', 10, 60, 3);
INSERT INTO LFDBbuilding_product VALUES ('building_gi_2', 'building_gi', 'pt_skill', 'badge', 20, 60, 4);
INSERT INTO LFDBbuilding_product VALUES ('building_gi_3', 'building_gi', 'pt_skill', 'badge', 30, 60, 5);
INSERT INTO LFDBbuilding_product VALUES ('building_pp_1', 'building_pp', 'pt_heal', 'badge', 10, 60, 3);
INSERT INTO LFDBbuilding_product VALUES ('building_pp_2', 'building_pp', 'pt_heal', 'badge', 20, 60, 4);
INSERT INTO LFDBbuilding_product VALUES ('building_pp_3', 'building_pp', 'pt_heal', 'badge', 30, 60, 5);
