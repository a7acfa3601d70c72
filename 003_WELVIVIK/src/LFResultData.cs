using System.Collections.Generic;

/// <summary>
/// One reward line of a player's game result, as the server plugin sent it.
/// </summary>
[System.Serializable]
public class LFResultReward
{
    public LFResultData.RewardType type;
    public int rank;
    public int badge;
    public string cardcode;
    public int cardValue;
    public int userIdx;
}

/// <summary>
/// One player's line on the result screen.
/// </summary>
[System.Serializable]
public class LFResultUserInfo
{
    public bool isMine;
    public int userIdx;
    public PunTeams.Team team;
    public string nickName;
    public string costumeCode;
    public bool isPlayer;
    public bool isMyTeam;
    public LFResultReward[] rewards;
}

/// <summary>
/// The finished game as the rule hands it to the result scene: battle type, the outcome (a rank
/// for survival), every player's line, and the local player's tier before and after.
/// </summary>
[System.Serializable]
public class LFResultData
{
    public enum BattleType
    {
        Survival,
        Teambattle,
        Story,
    }

    public enum BattleResult
    {
        None,
        Win,
        Lose,
        Draw,
        TimeOver,
    }

    public enum RewardType
    {
        MOM,
        RANK,
        CARD,
        WIN,
        LOSE,
    }

    public enum TierChange
    {
        NONE,
        UP,
        DOWN,
    }

    public BattleType mBattleType;
    public BattleResult mBattleResult = BattleResult.None;
    public int mMyRank;
    public LFResultUserInfo[] mUserInfos;

    public int mCurTier;
    public int mOldTier;
    public int mCurTierPoint;
    public int mOldTierPoint;

    public LFResultData(BattleType battleType, int rank, LFResultUserInfo[] userInfos)
    {
        mBattleType = battleType;
        mMyRank = rank;
        mUserInfos = userInfos;
    }

    public LFResultData(BattleType battleType, BattleResult battleResult, LFResultUserInfo[] userInfos)
    {
        mBattleType = battleType;
        mBattleResult = battleResult;
        mUserInfos = userInfos;
    }

    /// <summary>
    /// Tiers come as keys such as "ptier_07"; the number after the underscore orders them, a
    /// higher number being a higher tier.
    /// </summary>
    public void SetTier(string curTier, string oldTier, int curTierPoint, int oldTierPoint)
    {
        mCurTier = LFMasterData.GetTierNumberByKey(curTier);
        mOldTier = LFMasterData.GetTierNumberByKey(oldTier);
        mCurTierPoint = curTierPoint;
        mOldTierPoint = oldTierPoint;
    }

    public TierChange GetTireChange()
    {
        if (mCurTier > mOldTier)
            return TierChange.UP;

        if (mCurTier < mOldTier)
            return TierChange.DOWN;

        return TierChange.NONE;
    }

    /// <summary>
    /// The first line with this user index; padding lines repeat an index and come after it.
    /// </summary>
    public LFResultUserInfo GetUserInfoByUserIdx(int userIdx)
    {
        for (int i = 0; i < mUserInfos.Length; i++)
        {
            if (mUserInfos[i].userIdx == userIdx)
                return mUserInfos[i];
        }

        return null;
    }

    public string GetCostumeCode(int userIdx)
    {
        LFResultUserInfo info = GetUserInfoByUserIdx(userIdx);
        if (info == null)
            return string.Empty;

        return info.costumeCode;
    }

    public LFResultReward[] GetResultReward(int userIdx)
    {
        LFResultUserInfo info = GetUserInfoByUserIdx(userIdx);
        if (info == null || info.rewards == null)
            return new LFResultReward[0];

        return info.rewards;
    }

    /// <summary>
    /// Every player's rewards of one type, in the order of the player lines.
    /// </summary>
    public List<LFResultReward> GetResultByType(RewardType type)
    {
        List<LFResultReward> list = new List<LFResultReward>();
        for (int i = 0; i < mUserInfos.Length; i++)
        {
            // Padding lines repeat a real line's user but carry no rewards.
            if (mUserInfos[i].rewards == null)
                continue;

            for (int j = 0; j < mUserInfos[i].rewards.Length; j++)
            {
                if (mUserInfos[i].rewards[j].type == type)
                    list.Add(mUserInfos[i].rewards[j]);
            }
        }

        return list;
    }
}
