/*
 * Serializable building data in which each building keeps its per-level detail records, each
 * record giving that level's name, description, resource name, upgrade cost and upgrade time.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LFBuildingData : LFBaseData
{
    public string code;
    public int maxlevel;
    public int placeindex;
    public int unlocktreelevel;

    public List<LFBuildingDetailData> detaildatas;
}

[System.Serializable]
public class LFBuildingDetailData : LFBaseData
{
    public string code;
    public int level;
    public string name;
    public string desc;
    public string resname;
    public int levelupcost;
    public int leveluptime;
}
