using UnityEngine;

public enum LFKUMATESTDEFINE
{
}


public class LFKUMATestFlag
{
    public static LFKUMATESTDEFINE eGlobgetestDefine = 0;

    /// <summary>
    /// The enum has no members, and this always returns false.
    /// </summary>
    public static bool GetFlag(LFKUMATESTDEFINE key)
    {
        return false;
    }
}
