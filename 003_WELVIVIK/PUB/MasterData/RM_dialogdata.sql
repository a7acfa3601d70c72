-- RM_dialogdata.db: story and lobby tutorial dialogs (read by LFMasterData.loadDataFromSqlite). Columns are the public fields of the LFDB class named per table.

-- LFDBstorymodedialog: story dialogs, found by episode, chapter and point
CREATE TABLE LFDBstorymodedialog (dialog_code TEXT NOT NULL, nextdialog TEXT NOT NULL, dialogPoint TEXT NOT NULL, episode_code TEXT NOT NULL, chapter_code TEXT NOT NULL, racecode TEXT NOT NULL, charname TEXT NOT NULL, charimg TEXT NOT NULL, script_initial TEXT NOT NULL, script_camp TEXT NOT NULL, position TEXT NOT NULL, StringKey TEXT NOT NULL, SoundKey TEXT NOT NULL, skip_possible TEXT NOT NULL, remaintime INTEGER NOT NULL, ex_costume TEXT NOT NULL);
INSERT INTO LFDBstorymodedialog VALUES ('ep1_ch1_start_01', 'ep1_ch1_start_02', 'open', 'ep1', 'ep1_ch1', 'pc', 'dialog_charname_pc', '', '', '', 'left', 'dialog_ep1_ch1_start_01', '', 'Y', 3000, '');
INSERT INTO LFDBstorymodedialog VALUES ('ep1_ch1_start_02', '', 'open', 'ep1', 'ep1_ch1', 'my', 'dialog_charname_my', 'my_101', '', '', 'right', 'dialog_ep1_ch1_start_02', '', 'Y', 3000, '');
INSERT INTO LFDBstorymodedialog VALUES ('ep1_ch2_start_01', 'ep1_ch2_start_02', 'open', 'ep1', 'ep1_ch2', 'pc', 'dialog_charname_pc', '', '', '', 'left', 'dialog_ep1_ch2_start_01', '', 'Y', 3000, '');
INSERT INTO LFDBstorymodedialog VALUES ('ep1_ch2_start_02', '', 'open', 'ep1', 'ep1_ch2', 'my', 'dialog_charname_my', 'my_101', '', '', 'right', 'dialog_ep1_ch2_start_02', '', 'Y', 3000, '');
INSERT INTO LFDBstorymodedialog VALUES ('ep2_ch1_start_01', 'ep2_ch1_start_02', 'open', 'ep2', 'ep2_ch1', 'pc', 'dialog_charname_pc', '', '', '', 'left', 'dialog_ep2_ch1_start_01', '', 'Y', 3000, '');
INSERT INTO LFDBstorymodedialog VALUES ('ep2_ch1_start_02', '', 'open', 'ep2', 'ep2_ch1', 'my', 'dialog_charname_my', 'my_101', '', '', 'right', 'dialog_ep2_ch1_start_02', '', 'Y', 3000, '');
INSERT INTO LFDBstorymodedialog VALUES ('ep2_ch2_start_01', 'ep2_ch2_start_02', 'open', 'ep2', 'ep2_ch2', 'pc', 'dialog_charname_pc', '', '', '', 'left', 'dialog_ep2_ch2_start_01', '', 'Y', 3000, '');
INSERT INTO LFDBstorymodedialog VALUES ('ep2_ch2_start_02', '', 'open', 'ep2', 'ep2_ch2', 'my', 'dialog_charname_my', 'my_101', '', '', 'right', 'dialog_ep2_ch2_start_02', '', 'Y', 3000, '');

-- LFDBuitutorialdialog: lobby tutorial dialogs; dialogPoint = the TutorialStep name that opens them
CREATE TABLE LFDBuitutorialdialog (dialog_code TEXT NOT NULL, nextdialog TEXT NOT NULL, dialogPoint TEXT NOT NULL, racecode TEXT NOT NULL, charname TEXT NOT NULL, charimg TEXT NOT NULL, script_initial TEXT NOT NULL, position TEXT NOT NULL, StringKey TEXT NOT NULL, SoundKey TEXT NOT NULL, skip_possible TEXT NOT NULL, remaintime INTEGER NOT NULL);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_TutoIntro_01', 'tuto_TutoIntro_02', 'TutoIntro', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_TutoIntro_01', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_TutoIntro_02', '', '', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_TutoIntro_02', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_TutoIntroend_01', '', 'TutoIntroend', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_TutoIntroend_01', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_Tutosoultree_01', '', 'Tutosoultree', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_Tutosoultree_01', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_TutosoultreeLevelUpend_01', '', 'TutosoultreeLevelUpend', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_TutosoultreeLevelUpend_01', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_TutoBattleDone_01', '', 'TutoBattleDone', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_TutoBattleDone_01', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_Tutoshop_01', '', 'Tutoshop', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_Tutoshop_01', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_TutoshopDone_01', '', 'TutoshopDone', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_TutoshopDone_01', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_TutoGachaPlayDone_01', '', 'TutoGachaPlayDone', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_TutoGachaPlayDone_01', '', 'Y', 3000);
INSERT INTO LFDBuitutorialdialog VALUES ('tuto_TutoBattle_01', '', 'TutoBattle', 'my', 'dialog_charname_my', 'my_101', '', 'left', 'dialog_tuto_TutoBattle_01', '', 'Y', 3000);
