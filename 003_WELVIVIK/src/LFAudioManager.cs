/*
 * Throttles sounds by name: SetPlayAudio returns false if the same name was accepted less than 0.1
 * s ago, else records Time.time and returns true; e.g. accepted at 2.00, rejected at 2.05,
 * accepted at 2.15.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFAudioManager
{
    private const float ableInterval = 0.1f;

    private static Dictionary<string, float> audioTimer = new Dictionary<string, float>();

    public static bool SetPlayAudio(string name)
    {
        float lastTime;
        if (audioTimer.TryGetValue(name, out lastTime))
        {
            if (lastTime + ableInterval > Time.time)
            {
                return false;
            }
        }
        audioTimer[name] = Time.time;
        return true;
    }
}
