/*
 * Holds no data or behavior; its only constructor is empty.
 */
using UnityEngine;

public class LFPlayerGameData
{
    public LFPlayerGameData()
    {
        
    }
}
