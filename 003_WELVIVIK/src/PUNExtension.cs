/*
 * Extension methods that read and write per-player counters and status through Photon custom
 * properties, each keyed by one of the string constants below. Each getter looks its key up in
 * AllProperties and falls back to a default when it is absent. Each setter sends a one-entry
 * Hashtable through SetCustomProperties and returns its argument rather than reading the value
 * back. Getters and setters pair by key, so a value must be written with the matching setter for
 * the cast in the getter to succeed.
 */
using ExitGames.Client.Photon;

public static class PUNExtension
{
    public const string hpString = "hp";
    public const string movingString = "moving";
    public const string hitString = "hit";
    public const string dieString = "die";
    public const string killString = "kill";
    public const string statusString = "status";

    public static int GetHp(this PhotonPlayer player)
    {
        object hp;
        if (player.AllProperties.TryGetValue(PUNExtension.hpString, out hp))
        {
            // Returning -1 for a missing key lets callers tell "never set" apart from 0. The
            // unboxing cast needs a boxed int, so a stored value of any other type, such as a
            // long, throws InvalidCastException.
            return (int)hp;
        }
        return -1;
    }

    public static int SetHp(this PhotonPlayer player, int hp)
    {
        player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { PUNExtension.hpString, hp } });
        return hp;
    }

    public static bool GetMoving(this PhotonPlayer player)
    {
        object moving;
        if (player.AllProperties.TryGetValue(PUNExtension.movingString, out moving))
        {
            return (bool)moving;
        }
        // Unlike the int getters, a missing key yields false, which cannot be told apart from a
        // stored false.
        return false;
    }

    public static bool SetMoving(this PhotonPlayer player, bool moving)
    {
        player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { PUNExtension.movingString, moving } });
        return moving;
    }

    public static int GetHitCount(this PhotonPlayer player)
    {
        object hitCount;
        if (player.AllProperties.TryGetValue(PUNExtension.hitString, out hitCount))
        {
            return (int)hitCount;
        }
        return -1;
    }

    public static int SetHitCount(this PhotonPlayer player, int hitCount)
    {
        player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { PUNExtension.hitString, hitCount } });
        return hitCount;
    }

    public static int GetDieCount(this PhotonPlayer player)
    {
        object dieCount;
        if (player.AllProperties.TryGetValue(PUNExtension.dieString, out dieCount))
        {
            return (int)dieCount;
        }
        return -1;
    }

    public static int SetDieCount(this PhotonPlayer player, int dieCount)
    {
        player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { PUNExtension.dieString, dieCount } });
        return dieCount;
    }

    public static int GetKillCount(this PhotonPlayer player)
    {
        object killCount;
        if (player.AllProperties.TryGetValue(PUNExtension.killString, out killCount))
        {
            return (int)killCount;
        }
        return -1;
    }

    public static int SetKillCount(this PhotonPlayer player, int killCount)
    {
        player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { PUNExtension.killString, killCount } });
        return killCount;
    }

    // Player Status
    public static PlayerStatus GetStatus(this PhotonPlayer player)
    {
        object status;
        if (player.AllProperties.TryGetValue(PUNExtension.statusString, out status))
        {
            return (PlayerStatus)status;
        }
        // A missing status key falls back to PlayerStatus.None rather than throwing.
        return PlayerStatus.None;
    }

    public static PlayerStatus SetStatus(this PhotonPlayer player, PlayerStatus status)
    {
        player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { PUNExtension.statusString, status } });
        return status;
    }
}
