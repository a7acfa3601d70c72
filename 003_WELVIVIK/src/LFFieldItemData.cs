/*
 * Serializable field item data whose effect and timing are stored as integers from the nested
 * enums, defaulting to no effect and immediate timing.
 */
using UnityEngine;

[System.Serializable]
public class LFFieldItemData : LFBaseData
{
	public enum TimeType
    {
        IMMEDIATE,
        CONTINUOUS,
    }

	public enum EffectType
    {
        NONE,
		HP_RECOVER,
		ATK_INCREASE,	
	}

    public string type;
    public string resname;
    public string thumbnail;
    public int effecttype = (int)EffectType.NONE;
    public int timetype = (int)TimeType.IMMEDIATE;
    public int param1;
    public int param2;
	public int spawnduration = -1;
}
