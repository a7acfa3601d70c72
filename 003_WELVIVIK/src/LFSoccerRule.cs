/*
 * Game mode with no overrides, so every hook keeps LFGameRule's defaults.
 */
using UnityEngine;


public class LFSoccerRule : LFGameRule
{
    public LFSoccerRule()
    {
    }

}
