/*
 * Tracks a skill's charge. mCurrentSkillValue climbs toward mMaxSkillValue from elapsed time,
 * dealt hits and damage taken, and the skill is ready once RemainSkillTime, the gap between the
 * two, is zero or less. Start must run first, because it finds the owner and loads the maximum and
 * the three gain rates from master data. Subclasses override UseSkill, OnUseSkill and OnClearSkill
 * and call the base UseSkill to empty the charge.
 */
using UnityEngine;

public class LFSkillBase : MonoBehaviour
{
    protected LFPlayer mOwner;
    public LFDBskill skillData;
    protected float mCurrentSkillValue;        // 현재 스킬사용값
    protected float mRemainIncTime;            // 1초 충전로직을 위한
    protected Vector3 lastPosition = Vector3.zero;

    protected float mMaxSkillValue = 10000;
    protected float mIncSkillByTime = 0.01f;
    protected float mIncSkillByHit = 0.1f;
    protected float mIncSkillByBehit = 0.0001f;

    /// <summary>
    /// Returns -1, meaning always ready, when the skill switch is on, in Testbed mode or under the
    /// cool-time test flag. Otherwise it returns max minus current, which goes negative when hits
    /// push the charge past the maximum.
    /// </summary>
    public float RemainSkillTime
    {
        get
        {
            if (LFDataManager.systemInfo.skillOn)
                return -1;
            if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Testbed)
                return -1;
            if (LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.COOLTIMETEST))
                return -1;
            return mMaxSkillValue - mCurrentSkillValue;
        }
    }

    public virtual void Start()
    {
        mOwner = GetComponent<LFPlayer>();
        if(mOwner == null) return;
        skillData = LFMasterData.Instance.skillData[mOwner.raceData.askill];
        mMaxSkillValue = LFMasterData.Instance.GetConfigData("MAX_FORCE");

        mIncSkillByTime = mOwner.raceData.get_force_1sec;
        mIncSkillByHit = mOwner.raceData.get_force_hit;
        mIncSkillByBehit = mOwner.raceData.get_force_behit;
        mCurrentSkillValue = 0;
        mRemainIncTime = 0;
        SetSkillInitValue();
    }

    public virtual void UpdateLogic(float delta)
    {
        if (mCurrentSkillValue >= mMaxSkillValue)
            return;

        if (mOwner == null || mOwner.statusEffectManager.CurrentDie())
            return;

        // Only one time gain is added per call, and the part above one second stays in
        // mRemainIncTime: with delta 0.4 the sum goes 0.4, 0.8, 1.2, then a gain is added and 0.2
        // carries over.
        mRemainIncTime += delta;
        if (mRemainIncTime >= 1.0f)
        {
            mRemainIncTime--;
            mCurrentSkillValue += mIncSkillByTime;
        }
    }

    public virtual bool UseSkill()
    {
        mCurrentSkillValue = 0.0f;
        mRemainIncTime = 0;
        return true;
    }

    public virtual void OnUseSkill(LFActor target)
    {
    }


    /// <summary>
    /// Fraction of the charge still missing, and 0 when ready: with max 10000 and current 2500 it
    /// returns 7500 / 10000 = 0.75.
    /// </summary>
    public float GetRemainSkillUse()
    {
        if (RemainSkillTime <= 0.0f)
            return 0;

        if (mMaxSkillValue <= 0.0f)
            return 0;

        return Mathf.Min(1.0f, RemainSkillTime / mMaxSkillValue);
    }

    public float GetMaxSkillValue()
    {
        return mMaxSkillValue;
    }

    /// <summary>
    /// This and SetSkillTimeRevive both fill the charge, so the skill is ready at once.
    /// </summary>
    public void SkillReset()
    {
        mCurrentSkillValue = mMaxSkillValue;
        mRemainIncTime = 0;
    }
    public void SetSkillTimeRevive()
    {   
        mCurrentSkillValue = mMaxSkillValue;
        mRemainIncTime = 0;
    }

    /// <summary>
    /// Replaces the zero set in Start with the mode's starting charge; any other mode keeps zero.
    /// </summary>
    public void SetSkillInitValue()
    {
        switch(LFGameManager.Instance.gameMode)
        {
            case LFGameManager.GameMode.Story:
                mCurrentSkillValue = LFMasterData.Instance.storyData["storyl_01"].startskillcooltime;
                break;
            case LFGameManager.GameMode.Survival:
                mCurrentSkillValue = LFMasterData.Instance.survivalData["survival_01"].startskillcooltime;
                break;
            case LFGameManager.GameMode.Squad:
                mCurrentSkillValue = LFMasterData.Instance.squadData["squad_01"].startskillcooltime;
                break;
        }
    }

    /// <summary>
    /// Empties the charge the same way UseSkill does, so a full recharge is needed.
    /// </summary>
    public void SkillTimeClear()
    {
        mCurrentSkillValue = 0;
        mRemainIncTime = 0;
    }

    public void Running(bool isrun)
    {

    }

    public void SkillIncByHit(float count = 1f)
    {
        if (mOwner == null || mOwner.statusEffectManager.CurrentDie())
            return;

        mCurrentSkillValue += mIncSkillByHit * count;
    }

    public void SkillIncByDamage(float damage)
    {
        if (mOwner == null || mOwner.statusEffectManager.CurrentDie())
            return;

        // Damage counts in whole steps of 100: 250 damage gives 2 steps, and anything under 100
        // gives none.
        int damageSteps = (int)(damage / 100);
        mCurrentSkillValue += mIncSkillByBehit * damageSteps;
    }

	public virtual void OnClearSkill()
	{
	}
}
