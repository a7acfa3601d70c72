using UnityEngine;

#if false // built from LFKUMATESTDEFINE.cs
public enum LFKUMATESTDEFINE
{
}
#endif


public class LFKUMATestFlag
{
    public static LFKUMATESTDEFINE eGlobgetestDefine = 0;

    /// <summary>
    /// This always returns false.
    /// </summary>
    public static bool GetFlag(LFKUMATESTDEFINE key)
    {
        return false;
    }
}
