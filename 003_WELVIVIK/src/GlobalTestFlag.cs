using UnityEngine;

#if false // built from LFGLOGETESTDEFINE.cs
/// <summary>
/// Values are powers of two so several test switches can share one mask.
/// </summary>
public enum LFGLOGETESTDEFINE
{
    GLOBALTEST_USE_STAGES_ALLOPEN = 1,
    GLOBALTEST_USE_BOSS_ALLOPEN = 2,
    GLOBALTEST_USE_TOWER_ALLOPEN = 4,
    GLOBALTEST_USE_SHOP_FREE_ITEM = 8,
    GLOBALTEST_USE_SHOP_CASH_TEST = 16,
    GLOBALTEST_USE_PVP_PRIZE_MUTIPLE_FORPOINT = 32,
    GLOBALTEST_USE_PVP_GETTICKET_FREE = 64,
}
#endif

public class LFGLOBETestFlag
{
    /// <summary>
    /// Starts at 0, so every test flag is off unless set.
    /// </summary>
    public static LFGLOGETESTDEFINE eGlobgetestDefine = 0;

	public static bool GetFlag(LFGLOGETESTDEFINE key){
        if(LFBitMask.IsSet(eGlobgetestDefine,key) == true)
        {
            return true;
        }

        return false;
    }
}
