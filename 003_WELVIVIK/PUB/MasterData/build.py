#!/usr/bin/env python3
# Rebuilds every ../Resource/data/RM_xxx.db (the master data LFMasterData.ReadSqlitePUB opens) from its RM_xxx.sql here.
import glob
import os
import sqlite3

here = os.path.dirname(os.path.abspath(__file__))
data = os.path.join(here, '..', 'Resource', 'data')
os.makedirs(data, exist_ok=True)
for script in sorted(glob.glob(os.path.join(here, 'RM_*.sql'))):
	db = os.path.join(data, os.path.basename(script)[:-4] + '.db')
	if os.path.exists(db):
		os.remove(db)
	connection = sqlite3.connect(db)
	with open(script, encoding='utf-8') as f:
		connection.executescript(f.read())
	connection.commit()
	connection.close()
	print(os.path.basename(db))
