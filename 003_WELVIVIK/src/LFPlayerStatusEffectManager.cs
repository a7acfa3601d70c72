/*
 * Tracks one actor's current PlayerStatus and its timed buff or debuff components, and decides
 * which status changes are allowed and what the actor may do. Init must run first, with the owner:
 * it builds one status-effect object for each PlayerStatus that has one, then sums the buff
 * totals. Status requests go through ApplyStatus, which filters by duplicates, death, skill use
 * and status order. SetPlayerStatus then swaps the active status effect, runs per-status setup,
 * notifies the single registered callback and may send the change over the network. UpdateLogic
 * ticks buffs, ends down and stun, and heals over time; totalEffectData feeds the Able checks and
 * the damage and HP formulas.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFPlayerStatusEffectManager : MonoBehaviour
{
    /// <summary>
    /// Set by Init; almost every method reads its view, network id or stats, so nothing else works
    /// before Init.
    /// </summary>
    private LFActor mOwner;
    [SerializeField]
    public PlayerStatus mCurrentPlayerStatus;

    // 플레이어의 공중, 스턴, 다운 시간 계산용 데이터
    private float mDownStartTime;
    /// <summary>
    /// Shared by Down and Stun: the time the actor wakes, before subtracting mDownReduceTime.
    /// </summary>
    private float mDownFinishTime;
    /// <summary>
    /// Default only; Init replaces it with a config value, and CheckDown divides the gauge by it.
    /// </summary>
    private float mDownDuration = 3.5f;
    /// <summary>
    /// Seconds cut from the current down or stun by ReduceDownTime, reset to 0 on each new Down or
    /// Stun.
    /// </summary>
    private float mDownReduceTime;

    /// <summary>
    /// Random stun length chosen on entering Stun; ReduceDownTime caps its cut against this value.
    /// </summary>
    private float mStunDuration;

    /// <summary>
    /// Set only by ReduceDownTime while Down and cleared on each new Down; passed on to WakeUp.
    /// </summary>
    private bool wakeupAttack;

    // 플레이어의 특수 스테이트 변수
    public bool AttackingDash;
    /// <summary>
    /// Counts UpdateLogic calls while AttackingDash is true; attackingFrameDuration sums their
    /// deltas.
    /// </summary>
    public int attackingFrame = -1;
    public float attackingFrameDuration;
    public bool inTransparencyBlock;
    /// <summary>
    /// Gates ApplyShowingTime, CheckShowingTime and IsInvisible; this class only ever clears it, in
    /// InitStatusEffects.
    /// </summary>
    public bool invisibleFlag;
    public bool showingTime;
    public float showingStartTime;

    /// <summary>
    /// While true, ApplyStatusIdle does nothing; Attack3Delay sets it and the delayed finish
    /// methods clear it.
    /// </summary>
    public bool dontSetIdle;
    public bool dashAttack;
    public bool attackingDelay;
    bool isDie;
    public bool isSkill;
    //--- 플레이어의 특수 스테이트 변수

    [SerializeField]
    private List<LFPlayerStatusEffectBase> mPlayerEffects = new List<LFPlayerStatusEffectBase>();
    /// <summary>
    /// One persistent effect object per PlayerStatus that has one, built by InitStatusEffects and
    /// updated every frame whatever the current status.
    /// </summary>
    [SerializeField]
    private Dictionary<PlayerStatus, LFPlayerStatusEffectBase> mPlayerStatusEffects = new Dictionary<PlayerStatus, LFPlayerStatusEffectBase>();

    /// <summary>
    /// Sum of every live buff's data plus the owner's base data, rebuilt by CalcurateStatusValue.
    /// </summary>
    public LFPlayerStatusEffectData totalEffectData = new LFPlayerStatusEffectData();

    private float runStartPointInTime = 1f;

    private float recoverHPTime;

    /// <summary>
    /// Armed by SetAttackCancel, cleared on each entry into Attacking and by ResetAttackCancel;
    /// AbleAttack needs it to chain another attack.
    /// </summary>
    private bool enableAttackCancel;
    /// <summary>
    /// Stamped by SetAttackCancel and zeroed on entering Attacking; AbleAttack measures attackDelay
    /// from it.
    /// </summary>
    private float lastAttackTime;
    private float lastChargeAttackTime;
    private bool isChargeAttack;

    public delegate void OnChangedPlayerStatus(PlayerStatus oldStatus, PlayerStatus newStatus);
    /// <summary>
    /// Holds one subscriber only; RegistOnChangedPlayerStatusDelegate replaces rather than adds.
    /// </summary>
    OnChangedPlayerStatus onChangedPlayerStatus;

    /// <summary>
    /// Order matters: the owner must be stored before the status effects are initialized, and
    /// before CalcurateStatusValue reads the owner's base effect data.
    /// </summary>
    public void Init(LFActor owner)
    {
        mOwner = owner;

        InitStatusEffects();

        CalcurateStatusValue();

        if (LFDataManager.systemInfo.attackcancelTest)
            enableAttackCancel = false;

        lastAttackTime = 0f;
        lastChargeAttackTime = 0f;
        isChargeAttack = false;

        // Config values override the field defaults, so mDownDuration is the config's down time
        // from here on.
        runStartPointInTime = LFMasterData.Instance.GetConfigDataToFloat("RUN_START_TIME");
        mDownDuration = LFMasterData.Instance.GetConfigDataToFloat("CON_DOWN_REMAIN_TIME");
    }

    public void RegistOnChangedPlayerStatusDelegate(OnChangedPlayerStatus changedPlayerStatus)
    {
        onChangedPlayerStatus = changedPlayerStatus;
    }

    /// <summary>
    /// Called only by name through Invoke from the AttackDelay setup, after the owner's attackDelay
    /// seconds; renaming it breaks that silently.
    /// </summary>
    private void FinishAttackDelay()
    {
        attackingDelay = false;
        ApplyStatusIdle();
    }

    /// <summary>
    /// Invoked by name after the stiffening duration; ApplyStatusIdle still does nothing if the
    /// status already left Stiffening for Idle.
    /// </summary>
    private void FinishStiffening()
    {
        dontSetIdle = false;
        ApplyStatusIdle();
    }
    
    /// <summary>
    /// Invoked by name 0.3 seconds after Attack3Delay; clearing dontSetIdle first is what lets
    /// ApplyStatusIdle succeed.
    /// </summary>
    private void FinishAttack3Delay()
    {
        dontSetIdle = false;
        ApplyStatusIdle();
    }

    /// <summary>
    /// Goes straight to SetPlayerStatus, so it skips the skill and priority checks of ApplyStatus.
    /// </summary>
    public void ApplyStatusIdle()
    {
        if (mCurrentPlayerStatus == PlayerStatus.Idle || dontSetIdle)
        {
            return;
        }

        SetPlayerStatus(PlayerStatus.Idle);
    }
    /// <summary>
    /// Sets only the death flag; the status itself changes through ApplyStatus with Die or BossEnd.
    /// </summary>
    public void ApplayDie()
    {
        isDie = true;
    }

    public void ApplySkill()
    {
        isSkill = true;
    }

    public void OnEndSkill()
    {
        isSkill = false;
    }

    /// <summary>
    /// Sets Idle directly, before clearing isDie and isSkill, so no ApplyStatus filter can refuse
    /// the revive.
    /// </summary>
    public void ApplayRevive()
    {
        SetPlayerStatus(PlayerStatus.Idle);
        isDie = false;
        OnEndSkill();
    }

    /// <summary>
    /// Only from Rush, or from statuses declared at or before Charge in PlayerStatus; the check
    /// relies on that enum order. A new call cancels the pending finish, so the latest duration
    /// wins.
    /// </summary>
    public void ApplyStatusStiffening(float during)
    {
        Debug.Log(mCurrentPlayerStatus);
        if(mCurrentPlayerStatus == PlayerStatus.Rush || mCurrentPlayerStatus <= PlayerStatus.Charge)
        {
            SetPlayerStatus(PlayerStatus.Stiffening);
            CancelInvoke("FinishStiffening");
            Invoke("FinishStiffening", during);
        }
    }

    /// <summary>
    /// Returns true only when the status was actually changed. Order of the checks sets priority:
    /// duplicates, the Down or Air to Air block, forced Die and BossEnd, then skill use, then
    /// status order.
    /// </summary>
    public bool ApplyStatus(PlayerStatus newStatus, float duration = 1.0f)
    {
        // 중복 입력일 경우.
        if(mCurrentPlayerStatus == newStatus)
        {
            // Repeating Attacking restarts the attack if AbleAttack allows it; SetPlayerStatus
            // then disarms the cancel, zeroes lastAttackTime and restarts the Attacking status
            // effect.
            if (mCurrentPlayerStatus == PlayerStatus.Attacking)
            {
                if(AbleAttack()) {
                    SetPlayerStatus(newStatus, duration);
                    return true;
                }
            }

            return false;
        }

        // Checked here as well as in SetPlayerStatus so a refused Air request returns false before
        // the HealAure removal below.
        if (mCurrentPlayerStatus == PlayerStatus.Down || mCurrentPlayerStatus == PlayerStatus.Air)
        {
            if (newStatus == PlayerStatus.Air)
                return false;
        }

        // Happens before the change can still be refused, so leaving-attack requests clear the
        // charge flag even when they return false.
        if (mCurrentPlayerStatus == PlayerStatus.Attacking)
            isChargeAttack = false;

        // Any request other than Idle, Run or Move drops the heal aura, again even if the change
        // is later refused.
        if (newStatus != PlayerStatus.Idle
            && newStatus != PlayerStatus.Run
            && newStatus != PlayerStatus.Move)
        {
            RemoveEffect(PlayerEffect.HealAure);
        }

        // 강제 스테이트 변경일 경우.
        if (newStatus == PlayerStatus.Die || newStatus == PlayerStatus.BossEnd)
        {
            // Die and BossEnd bypass the skill and priority checks and also set the death flag.
            SetPlayerStatus(newStatus, duration);
            isDie = true;
            return true;
        }

        // 스킬 불사용 중 변경 안됨.
        if (isSkill)
            return false;

        // 조준 챠지후 달리기 차지 방지 프로직.
        if (newStatus == PlayerStatus.Move && mCurrentPlayerStatus == PlayerStatus.Run)
            return false;

        // 공격 히트 상황, 최초 세팅 상황일 경우.
        else if(
            (mCurrentPlayerStatus <= PlayerStatus.Attacking)
            || (newStatus > mCurrentPlayerStatus 
            || (mCurrentPlayerStatus == PlayerStatus.Rush && newStatus == PlayerStatus.Aya)))
        {
            SetPlayerStatus(newStatus, duration);
            return true;
        }
        else if(LFDataManager.systemInfo.enableAttackCancel)
        {
            // Under the system-wide switch, an armed cancel lets Move or Run interrupt an attack;
            // the 3D view is forced into the matching animation first.
            if(mCurrentPlayerStatus == PlayerStatus.Attacking)
            {
                if ((newStatus == PlayerStatus.Move || newStatus == PlayerStatus.Run))
                {
                    if (enableAttackCancel)
                    {
                        LFActor3DView view = mOwner.View as LFActor3DView;
                        if (view)
                        {
                            if (newStatus == PlayerStatus.Move)
                                view.ForceMove();
                            else if (newStatus == PlayerStatus.Run)
                                view.ForceRun();
                        }

                        SetPlayerStatus(newStatus, duration);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Starts a 0.5-second window, only for actors whose invisibleFlag is set.
    /// </summary>
    public void ApplyShowingTime()
    {
        if(!invisibleFlag)
            return;

        showingStartTime = Time.time;
        showingTime = true;
    }

    public bool CheckShowingTime()
    {
        if(!invisibleFlag)
            return false;

        if(!showingTime)
            return false;
        // Clears the window lazily: with a start at 10.0, a call at 10.4 returns true, one at 10.6
        // returns false and resets showingTime.
        if(showingStartTime + 0.5f < Time.time)
        {
            showingTime = false;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Performs the change without ApplyStatus's filters, except that Down or Air never becomes
    /// Air. Setting the same status again deactivates and reactivates its effect object, restarting
    /// it.
    /// </summary>
    public void SetPlayerStatus(PlayerStatus newStatus, float duration = 1.0f)
    {
        if(mCurrentPlayerStatus == PlayerStatus.Down || mCurrentPlayerStatus == PlayerStatus.Air)
        {
            if(newStatus == PlayerStatus.Air)
                return;
        }

        PlayerStatus oldStatus = mCurrentPlayerStatus;
        mCurrentPlayerStatus = newStatus;

        if (oldStatus == PlayerStatus.Attacking)
            isChargeAttack = false;

        // Deactivate the old status effect before activating the new one; both lookups return null
        // for statuses without an effect object.
        LFPlayerStatusEffectBase oldStatusEffect = GetStatusEffect(oldStatus);
        if(oldStatusEffect != null)
        {
            oldStatusEffect.DeactiveStatusEffect();
        }

        LFPlayerStatusEffectBase newStatusEffect = GetStatusEffect(newStatus);
        if(newStatusEffect != null)
        {
            newStatusEffect.ActiveStatusEffect(duration);
        }

        if (oldStatus == PlayerStatus.Attacking)
        {
            if(newStatus != PlayerStatus.Attacking)
            {
                dashAttack = false;
            }
        }

        // The callback sees the new status already stored, but runs before the per-status setup
        // below.
        if (onChangedPlayerStatus != null)
            onChangedPlayerStatus(oldStatus, newStatus);

        switch (mCurrentPlayerStatus)
        {
            case PlayerStatus.Attacking:
                // Every entry into Attacking disarms the cancel and zeroes lastAttackTime, so the
                // attackDelay checks in AbleAttack pass until SetAttackCancel stamps the time.
                enableAttackCancel = false;
                lastAttackTime = 0f;

                break;

            case PlayerStatus.Move:
                movingStartTime = Time.time;
                break;

            case PlayerStatus.Down:
                mDownStartTime = Time.time;
                // With the field's initial 3.5 seconds, a Down starting at 10.0 ends at 13.5
                // unless ReduceDownTime cuts it.
                mDownFinishTime = mDownStartTime + mDownDuration;
                mDownReduceTime = 0;

                wakeupAttack = false;
                break;

            case PlayerStatus.AttackDelay:
                {
                    attackingDelay = true;
                    mOwner.View.ForceIdle();;

                    CancelInvoke("FinishAttackDelay");
                    // Restarting the timer here means a repeated AttackDelay waits the full
                    // attackDelay again.
                    Invoke("FinishAttackDelay", mOwner.attackDelay);
                }
                break;
            case PlayerStatus.Attack3Delay:
                {
                    // Blocks ApplyStatusIdle for the 0.3-second delay; FinishAttack3Delay clears
                    // it.
                    dontSetIdle = true;
                    mOwner.View.ForceIdle();;

                    CancelInvoke("FinishAttack3Delay");
                    Invoke("FinishAttack3Delay", 0.3f);
                }
                break;
            case PlayerStatus.Stun:
                mDownStartTime = Time.time;
                float stunDownBasicTime = LFMasterData.Instance.GetConfigDataToFloat("CON_STUN_REMAIN_MIN_TIME");
                float stunDownIrregularTime = LFMasterData.Instance.GetConfigDataToFloat("CON_STUN_REMAIN_MAX_TIME");
                // Stun reuses the down timer fields with a random length between the two config
                // values.
                mStunDuration = Random.Range(stunDownBasicTime,stunDownIrregularTime);
                mDownFinishTime = mDownStartTime + mStunDuration;
                mDownReduceTime = 0;
                break;
            case PlayerStatus.Die:
                break;
            case PlayerStatus.Idle:
                break;
        }

        // Every change that gets past the Air check is sent when IsSendNetwork allows, including
        // repeats of the same status.
        if (mOwner.IsSendNetwork())
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerChangeStatus(mOwner.photonView.viewID, mCurrentPlayerStatus);
        }
    }

    /// <summary>
    /// With isclear false, effects reporting IsNotRemoveEffect survive; with true, all are
    /// destroyed. The list is rebuilt from the survivors, and totalEffectData is not recalculated
    /// here.
    /// </summary>
    public void AllEffectRemove(bool isclear = false)
    {
        List<LFPlayerStatusEffectBase> newPlayerEffects = new List<LFPlayerStatusEffectBase>();

        if (mPlayerEffects == null)
            return;

        for (int i = 0; i < mPlayerEffects.Count; i++)
        {
            if (isclear == false)
            {
                if (mPlayerEffects[i].IsNotRemoveEffect() == true)   // 제외 항목 체크
                {
                    newPlayerEffects.Add(mPlayerEffects[i]);
                    continue;
                }
            }

            mPlayerEffects[i].ForcedDestroy();
        }

        mPlayerEffects.Clear();

        mPlayerEffects.AddRange(newPlayerEffects);
    }

    /// <summary>
    /// Adds or restarts the buff class for this PlayerEffect. Values missing from the switch add
    /// nothing, yet the network message is still sent when the owner's process is the local one.
    /// </summary>
    public void GetEffect(PlayerEffect effect, float duration = 2.0f)
    {
        switch(effect)
        {
            case PlayerEffect.Refection:
                UpdateEffect<LFPlayerEffectRefection>(duration);
                break;
            case PlayerEffect.PowerUp:
                UpdateEffect<LFPlayerEffectPowerUp>(duration);
                break;
            case PlayerEffect.Invisible:
                UpdateEffect<LFPlayerEffectInvisible>(duration);
                break;
            case PlayerEffect.SuperMove:
                UpdateEffect<LFPlayerEffectSuperMove>(duration);
                break;
            case PlayerEffect.Immutability:
                UpdateEffect<LFPlayerEffectImmutability>(duration);
                break;
            case PlayerEffect.ImmutabilityPALA :
                UpdateEffect<LFPlayerEffectImmutabilityPALA>(duration);
                break;
            case PlayerEffect.HealAure:
                UpdateEffect<LFPlayerEffectHealAure>(duration);
                break;
            case PlayerEffect.RunningMan:
                UpdateEffect<LFPlayerEffectRunningMan>(duration);
                break;
            case PlayerEffect.DefenceA:
                UpdateEffect<LFPlayerEffectDefenceA>(duration);
                break;
            case PlayerEffect.DefenceB:
                UpdateEffect<LFPlayerEffectDefenceB>(duration);
                break;
            case PlayerEffect.Dodging:
                UpdateEffect<LFPlayerEffectDodging>(duration);
                break;
            case PlayerEffect.Critical:
                UpdateEffect<LFPlayerEffectCritical>(duration);
                break;
            case PlayerEffect.Offence:
                UpdateEffect<LFPlayerEffectOffence>(duration);
                break;
            case PlayerEffect.Revive:
                UpdateEffect<LFPlayerEffectRevive>(duration);
                break;
            case PlayerEffect.DashArmour:
                UpdateEffect<LFPlayerEffectDashArmour>(duration);
                break;
            case PlayerEffect.Slow:
                UpdateEffect<LFPlayerEffectSlow>(duration);
                break;
            case PlayerEffect.SelfBomber:
                UpdateEffect<LFPlayerEffectSelfBomber>(duration);
                break;
            case PlayerEffect.Fever:
                UpdateEffect<LFPlayerEffectFever>(duration);
                break;
            case PlayerEffect.Shield:
                UpdateEffect<LFPlayerEffectShield>(duration);
                break;
            case PlayerEffect.Ice:
                UpdateEffect<LFPlayerEffectIce>(duration);
                break;

            case PlayerEffect.Hacking:
                UpdateEffect<LFPlayerEffectHacking>(duration);
                break;

            case PlayerEffect.Charging:
                UpdateEffect<LFPlayerEffectCharging>(duration);
                break;
            case PlayerEffect.ChargeOn:
                UpdateEffect<LFPlayerEffectChargeOn>(duration);
                break;
        }

        if (mOwner.IsProcessIsMine())
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerEffectChanged(mOwner.photonView.viewID, effect, true, duration);
        }
    }

    public bool CurrentDie()
    {
        return isDie;
    }

    public bool IsIdle()
    {
        return mCurrentPlayerStatus == PlayerStatus.Idle;
    }

    public bool IsMove()
    {
        return mCurrentPlayerStatus == PlayerStatus.Move;
    }

    public bool IsRun()
    {
        return mCurrentPlayerStatus == PlayerStatus.Run;
    }

    public bool IsMoveOrRun()
    {
        return mCurrentPlayerStatus == PlayerStatus.Run || mCurrentPlayerStatus == PlayerStatus.Move;
    }

    public bool IsDown()
    {
        return mCurrentPlayerStatus == PlayerStatus.Down;
    }

    public bool IsStun()
    {
        return mCurrentPlayerStatus == PlayerStatus.Stun;
    }

    public bool IsAir()
    {
        return mCurrentPlayerStatus == PlayerStatus.Air;
    }

    public bool IsAttacking()
    {
        return mCurrentPlayerStatus == PlayerStatus.Attacking;
    }

    public bool IsAttackingOrDelay()
    {
        return mCurrentPlayerStatus == PlayerStatus.Attacking || mCurrentPlayerStatus == PlayerStatus.AttackDelay;
    }

    public bool IsStiffening()
    {
        return mCurrentPlayerStatus == PlayerStatus.Stiffening || IsInvoking("FinishStiffening");
    }

    public bool IsInvisible()
    {
        if(invisibleFlag == false)
            return false;

        if(LFGameManager.Instance.ActorManager.GetMyPlayer() != null && LFGameManager.Instance.ActorManager.GetMyPlayer().statusEffectManager.totalEffectData.canSeeInvisible)
            return false;

        return true;
    }

    public bool IsRush()
    {
        return mCurrentPlayerStatus == PlayerStatus.Rush;
    }

    public bool IsWinning()
    {
        return mCurrentPlayerStatus == PlayerStatus.Winning;
    }

    public bool IsExhaust()
    {
        return mCurrentPlayerStatus == PlayerStatus.Exhaust;
    }

    public bool IsBossEnd()
    {
        return mCurrentPlayerStatus == PlayerStatus.BossEnd;
    }

    public bool IsHealAure()
    {
        return HasEffect(PlayerEffect.HealAure) != null;
    }

    /// <summary>
    /// Matches the effect's type field and returns the first hit, or null.
    /// </summary>
    public LFPlayerStatusEffectBase HasEffect(PlayerEffect type)
    {
        foreach(LFPlayerStatusEffectBase effect in mPlayerEffects)
        {
            if(effect.type == type)
                return effect;
        }

        return null;
    }
    
    /// <summary>
    /// Matches by class with 'is', so subclasses of T also count; returns the first hit or null.
    /// </summary>
    public LFPlayerStatusEffectBase HasEffect<T>() where T : LFPlayerStatusEffectBase
    {
        foreach (LFPlayerStatusEffectBase effect in mPlayerEffects)
        {
            if(effect is T)
                return effect;
        }

        return null;
    }

    /// <summary>
    /// Replaces any existing instance of T: the old component is destroyed before a fresh one
    /// starts with the full new duration. Totals are recomputed after the add.
    /// </summary>
    private void UpdateEffect<T>(float duration = 2.0f) where T : LFPlayerStatusEffectBase
    {
        LFPlayerStatusEffectBase currentEffect = HasEffect<T>();
        if(currentEffect)
        {
            mPlayerEffects.Remove(currentEffect);
            currentEffect.ForcedDestroy();
        }

        LFPlayerStatusEffectBase newEffect = gameObject.AddComponent<T>();
        newEffect.Regist(mOwner, onFinishEffect, duration);
        mPlayerEffects.Add(newEffect);

        CalcurateStatusValue();
    }

    /// <summary>
    /// Callback handed to each buff in Regist; it refreshes totals and broadcasts the removal,
    /// while the list entry itself is dropped later by UpdateStatusEfects once IsDelete is set.
    /// </summary>
    private void onFinishEffect(LFPlayerStatusEffectBase effect)
    {
        CalcurateStatusValue();

        if (mOwner.IsProcessIsMine())
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerEffectChanged(mOwner.photonView.viewID, effect.type, false, 0.0f);
        }
    }

    public void RemoveEffectFromNetwork(PlayerEffect effect)
    {
        // HasEffect returns a component, so this relies on Unity's object-to-bool conversion;
        // unknown effects return with no message sent.
        if (!HasEffect(effect))
            return;

        RemoveEffect(effect);

        CalcurateStatusValue();

        if (mOwner.IsProcessIsMine())
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerEffectChanged(mOwner.photonView.viewID, effect, false, 0.0f);
        }
    }

    /// <summary>
    /// List removal only; the component is destroyed by the caller.
    /// </summary>
    private void RemoveEffect(LFPlayerStatusEffectBase effect)
    {
        if(mPlayerEffects.Contains(effect))
            mPlayerEffects.Remove(effect);
    }

    /// <summary>
    /// Looks the buff up by class, not by its type field, then destroys it and drops it from the
    /// list. It does not recalculate totalEffectData itself.
    /// </summary>
    public void RemoveEffect(PlayerEffect effect)
    {
        LFPlayerStatusEffectBase removeEffect = null;

        switch(effect)
        {
            case PlayerEffect.Refection:
                removeEffect = HasEffect<LFPlayerEffectRefection>();
                break;
            case PlayerEffect.PowerUp:
                removeEffect = HasEffect<LFPlayerEffectPowerUp>();
                break;
            case PlayerEffect.Invisible:
                removeEffect = HasEffect<LFPlayerEffectInvisible>();
                break;
            case PlayerEffect.SuperMove:
                removeEffect = HasEffect<LFPlayerEffectSuperMove>();
                break;
            case PlayerEffect.DashArmour:
                removeEffect = HasEffect<LFPlayerEffectDashArmour>();
                break;
            case PlayerEffect.Immutability:
                removeEffect = HasEffect<LFPlayerEffectImmutability>();
                break;
            case PlayerEffect.ImmutabilityPALA:
                removeEffect = HasEffect<LFPlayerEffectImmutabilityPALA>();
                break;
            case PlayerEffect.HealAure:
                removeEffect = HasEffect<LFPlayerEffectHealAure>();
                break;
            case PlayerEffect.RunningMan:
                removeEffect = HasEffect<LFPlayerEffectRunningMan>();
                break;
            case PlayerEffect.DefenceA:
                removeEffect = HasEffect<LFPlayerEffectDefenceA>();
                break;
            case PlayerEffect.DefenceB:
                removeEffect = HasEffect<LFPlayerEffectDefenceB>();
                break;
            case PlayerEffect.Dodging:
                removeEffect = HasEffect<LFPlayerEffectDodging>();
                break;
            case PlayerEffect.Critical:
                removeEffect = HasEffect<LFPlayerEffectCritical>();
                break;
            case PlayerEffect.Offence:
                removeEffect = HasEffect<LFPlayerEffectOffence>();
                break;
            case PlayerEffect.Revive:
                removeEffect = HasEffect<LFPlayerEffectRevive>();
                break;
            case PlayerEffect.Slow:
                removeEffect = HasEffect<LFPlayerEffectSlow>();
                break;
            case PlayerEffect.SelfBomber:
                removeEffect = HasEffect<LFPlayerEffectSelfBomber>();
                break;
            case PlayerEffect.Fever:
                removeEffect = HasEffect<LFPlayerEffectFever>();
                break;
            case PlayerEffect.Shield:
                removeEffect = HasEffect<LFPlayerEffectShield>();
                break;
            case PlayerEffect.Ice:
                removeEffect = HasEffect<LFPlayerEffectIce>();
                break;

            case PlayerEffect.Hacking:
                removeEffect = HasEffect<LFPlayerEffectHacking>();
                break;

            case PlayerEffect.Charging:
                removeEffect = HasEffect<LFPlayerEffectCharging>();
                break;
            case PlayerEffect.ChargeOn:
                removeEffect = HasEffect<LFPlayerEffectChargeOn>();
                break;
        }

        if (removeEffect != null)
        {
            removeEffect.ForcedDestroy();
            RemoveEffect(removeEffect);
        }
    }

    /// <summary>
    /// Order: clear, add each buff not marked IsDelete, then add the owner's own base data last;
    /// this relies on the + operator of LFPlayerStatusEffectData.
    /// </summary>
    private void CalcurateStatusValue()
    {
        totalEffectData.Clear();

        for(int i = 0; i < mPlayerEffects.Count; i++)
        {
            if (mPlayerEffects[i].IsDelete)
                continue;

            totalEffectData += mPlayerEffects[i].effectData;
        }

        totalEffectData += mOwner.playerStatusEffectData;
    }

    /// <summary>
    /// Death, skill use, the listed statuses and an active dash armour buff each block charging.
    /// </summary>
    public bool AbleCharge()
    {
        if(isDie)
            return false;

        if(isSkill)
            return false;

        switch (mCurrentPlayerStatus)
        {
            case PlayerStatus.Aya:
            case PlayerStatus.Stun:
            case PlayerStatus.FireMove:
            case PlayerStatus.Air:
            case PlayerStatus.Down:
                return false;
        }

        if (HasEffect<LFPlayerEffectDashArmour>())
            return false;

        return true;
    }

    public bool AbleMove()
    {
        if(isDie)
            return false;

        if(isSkill)
            return false;

        switch(mCurrentPlayerStatus)
        {
            case PlayerStatus.Attack3Delay:
            case PlayerStatus.Stiffening:
            case PlayerStatus.Aya:
            case PlayerStatus.Stun:
            case PlayerStatus.FireMove:
            case PlayerStatus.Air:
            case PlayerStatus.Down:
            case PlayerStatus.Rush:
            case PlayerStatus.Winning:
            case PlayerStatus.Exhaust:
            case PlayerStatus.BossEnd:
            case PlayerStatus.Die:
                return false;
            // Moving during an attack is allowed only under the moving-shot test with the owner in
            // a moving shot, or under the attack-cancel test with the cancel armed.
            case PlayerStatus.Attacking:
                {
                    if (LFDataManager.systemInfo.movingshotTest && mOwner.IsMovingShot())
                        return true;

                    if (LFDataManager.systemInfo.attackcancelTest && enableAttackCancel)
                        return true;
                }
                return false;
        }
        return true;
    }

    /// <summary>
    /// Statuses not listed in the switch fall through to true. Example for the cooldown:
    /// attackDelay 0.5 and lastAttackTime 10.0 give false at 10.3 and true from 10.5 on.
    /// </summary>
    public bool AbleAttack()
    {
        if (isDie)
            return false;

        if (isSkill)
            return false;
        
        if (totalEffectData.noAttackInput)
            return false;

        switch (mCurrentPlayerStatus)
        {
            case PlayerStatus.Attack3Delay:
            case PlayerStatus.Stiffening:
            case PlayerStatus.Aya:
            case PlayerStatus.Stun:
            case PlayerStatus.FireMove:
            case PlayerStatus.Air:
            case PlayerStatus.Down:
            case PlayerStatus.Rush:
            case PlayerStatus.Winning:
            case PlayerStatus.Exhaust:
            case PlayerStatus.BossEnd:
            case PlayerStatus.Die:
                {
                    return false;
                }
            case PlayerStatus.Idle:
            case PlayerStatus.Move:
            case PlayerStatus.Run:
                {
                    LFPlayer player = mOwner as LFPlayer;
                    if (player != null)
                    {
                        if (Time.time - lastChargeAttackTime < player.chargeDelay)
                            return false;
                    }

                    if (Time.time - lastAttackTime < mOwner.attackDelay)
                        return false;
                }
                return true;
            case PlayerStatus.Attacking:
                {
                    if (!enableAttackCancel)
                        return false;

                    LFPlayer player = mOwner as LFPlayer;
                    if (player != null)
                    {
                        // Actors whose raceName is "gi" with an invisible buff wait an extra
                        // config delay after the last attack.
                        if (player.raceName == "gi" && HasEffect<LFPlayerEffectInvisible>() != null && Time.time - lastAttackTime < LFMasterData.Instance.GetConfigDataToFloat("MK_CHARGE_ATK_DELAY"))
                            return false;

                        if (Time.time - lastChargeAttackTime < player.chargeDelay)
                            return false;
                    }

                    if (Time.time - lastAttackTime < mOwner.attackDelay)
                        return false;
                }
                return true;
        }
        return true;
    }

    /// <summary>
    /// An ongoing charge attack blocks skills, and raceName "kg" also cannot use them while in Aya.
    /// </summary>
    public bool AbleUseSkill(string raceName)
    {
        if (isDie)
            return false;

        if (isSkill)
            return false;
        
        if (totalEffectData.noSkillInput)
            return false;

        switch (mCurrentPlayerStatus)
        {
            case PlayerStatus.Air:
            case PlayerStatus.Down:
            case PlayerStatus.Rush:
            case PlayerStatus.Winning:
            case PlayerStatus.Exhaust:
            case PlayerStatus.BossEnd:
            case PlayerStatus.Die:
                return false;
        }

        if (IsChargeAttack())
            return false;

        switch (raceName)
        {
            case "kg":
                if (mCurrentPlayerStatus == PlayerStatus.Aya)
                    return false;
                break;
        }

        return true;
    }

    public bool AbleTakePotion()
    {
        if (isDie)
            return false;

        if (isSkill)
            return false;

        switch (mCurrentPlayerStatus)
        {
            case PlayerStatus.Aya:
            case PlayerStatus.Air:
            case PlayerStatus.Down:
            case PlayerStatus.Die:
                return false;
        }

        if (totalEffectData.noPotion)
            return false;

        return true;
    }

    /// <summary>
    /// Fixed at 5, not read from any buff.
    /// </summary>
    public int CirticalRate
    {
        get { return 5; }
    }

    /// <summary>
    /// Order per call: alwaysRun promotion, buff and status effect updates, down or stun expiry,
    /// healing, then the dash frame counter.
    /// </summary>
    public void UpdateLogic(float delta)
    {
        CheckRun();

        UpdateStatusEfects();

        CheckDown();

        CheckRecoverHP(delta);

        if (AttackingDash)
        {
            attackingFrame++;
            attackingFrameDuration += delta;
        }
    }

    private void CheckDown()
    {
        if (IsDown() || IsStun())
        {
            // Gauge is the remaining fraction: with duration 3.5, finish 13.5 and no reduction, at
            // 12.0 it shows 1.5 / 3.5, about 0.43.
            mOwner.GetView<LFActor3DView>().SetGauge((mDownFinishTime - mDownReduceTime - Time.time) / mDownDuration);
            if (mDownFinishTime - mDownReduceTime < Time.time)
            {
                mOwner.GetView<LFActor3DView>().SetGauge(0f);

                // WakeUp does not change mCurrentPlayerStatus itself, so this branch runs again on
                // the next update while the status still reads Down or Stun.
                WakeUp(wakeupAttack && IsDown());
            }
        }
    }

    /// <summary>
    /// Each call cuts 7% of the duration, stopping once more than half is cut. With 3.5 seconds:
    /// steps of 0.245; after 7 the total is 1.715, not above 1.75, so an 8th makes 1.96, then
    /// further calls do nothing.
    /// </summary>
    public void ReduceDownTime()
    {
        if (IsDown())
        {
            if (mDownReduceTime > mDownDuration * 0.5f) return;

            mDownReduceTime += mDownDuration * 0.07f;
            wakeupAttack = true;
        }

        if(IsStun())
        {
            if (mDownReduceTime > mStunDuration * 0.5f) return;

            mDownReduceTime += mStunDuration * 0.07f;
        }
    }

    /// <summary>
    /// Uses Time.deltaTime, not the delta argument, and resets to 0 rather than carrying the
    /// remainder, so leftover fractions of a second are dropped.
    /// </summary>
    public void CheckRecoverHP(float delta)
    {
        if (CurrentDie() == true)
        {
            recoverHPTime = 0;
            return;
        }

        if (totalEffectData.recoveryHpPercentagePerSecond <= 0f)
        {
            recoverHPTime = 0f;
            return;
        }

        recoverHPTime += Time.deltaTime;

        if (recoverHPTime >= 1f)
        {
            OnRecoverHP();
            recoverHPTime = 0f;
        }    
    }

    /// <summary>
    /// Only the local owner heals. Example: MaxHp 1000 and 2 percent per second give
    /// RoundToInt(1000 * 2 * 0.01) = 20 HP per tick.
    /// </summary>
    private void OnRecoverHP()
    {
        if (!mOwner.IsMine) return;

        int hpRecoverAmount = Mathf.RoundToInt(mOwner.MaxHp * totalEffectData.recoveryHpPercentagePerSecond * 0.01f);

        mOwner.IncreaseHp(hpRecoverAmount, null);

        Debug.Log("Recover HP : " + hpRecoverAmount);
    }

    /// <summary>
    /// Every status effect gets the wake-up call, not only the current one; the view is forced to
    /// idle and the local owner tells the network.
    /// </summary>
    private void WakeUp(bool wakeupAttack)
    {
        foreach (KeyValuePair<PlayerStatus, LFPlayerStatusEffectBase> effect in mPlayerStatusEffects)
        {
            effect.Value.OnWakeUp(wakeupAttack);
        }

        mOwner.View.ForceIdle();

        if (mOwner.IsMine)
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerforceIdle(mOwner.photonView.viewID);
        }
    }

    /// <summary>
    /// alwaysRun promotes Move to Run through ApplyStatus, except for flag carriers, while charging
    /// an attack or under the heal aura.
    /// </summary>
    private void CheckRun()
    {
        if(mCurrentPlayerStatus == PlayerStatus.Move)
        {
            if(LFGameManager.Instance.Rule.HasFlagPlayer(mOwner))
                return;

            if (mOwner.Controller.IsAttackCharging())
                return;

            if (IsHealAure())
                return;

            // 무한달리기 획득 아이템
            if (totalEffectData.alwaysRun)
            {
                ApplyStatus(PlayerStatus.Run);
            }
        }
    }

    // 대각선 뛰기 컷.
    public void CutDash()
    {
        // Run drops to Move through SetPlayerStatus because ApplyStatus refuses Move from Run;
        // Move and Attacking stay as they are, and anything else asks for Idle.
        movingStartTime = Time.time;
        switch (mCurrentPlayerStatus)
        {
            case PlayerStatus.Move:
                break;

            case PlayerStatus.Run:
                SetPlayerStatus(PlayerStatus.Move);
                break;

            case PlayerStatus.Attacking:
                break;

            default:
                ApplyStatus(PlayerStatus.Idle);
                break;
        }
    }

    private float movingStartTime;

    /// <summary>
    /// Walks every value below CountStatus; the factory returning null means that status has no
    /// effect object. Then resets the visibility, death and skill flags.
    /// </summary>
    private void InitStatusEffects()
    {
        mPlayerStatusEffects.Clear();

        for(int i = 0; i < (int)PlayerStatus.CountStatus; i++)
        {
            LFPlayerStatusEffectBase newStatus = LFPlayerStatusEffectBase.Create((PlayerStatus)i, gameObject);
            if(newStatus != null)
            {
                newStatus.InitStatusEffect(mOwner);
                mPlayerStatusEffects.Add((PlayerStatus)i, newStatus);
            }
        }

        inTransparencyBlock = false;
        invisibleFlag = false;
        isDie = false;
        isSkill = false;
    }

    /// <summary>
    /// Index advances only when nothing was removed, since removal shifts the next effect into slot
    /// i. Deleted buffs are dropped from the list and their components destroyed.
    /// </summary>
    private void UpdateStatusEfects()
    {
        for(int i = 0; i < mPlayerEffects.Count;)
        {
            LFPlayerStatusEffectBase effect = mPlayerEffects[i];
            if(!effect.IsDelete)
                effect.UpdateEffect();

            if(effect.IsDelete)
            {
                RemoveEffect(effect);
                GameObject.Destroy(effect);
            }
            else
            {
                ++i;
            }
        }

        foreach(KeyValuePair<PlayerStatus, LFPlayerStatusEffectBase> pair in mPlayerStatusEffects)
        {
            pair.Value.UpdateStatusEffect();
        }
    }

    /// <summary>
    /// Null for statuses without an effect object; callers check for it.
    /// </summary>
    public LFPlayerStatusEffectBase GetStatusEffect(PlayerStatus status)
    {
        if (mPlayerStatusEffects.ContainsKey(status))
            return mPlayerStatusEffects[status];

        return null;
    }

    public LFPlayerStatusEffectBase GetCurStatusEffect()
    {
        return GetStatusEffect(mCurrentPlayerStatus);
    }

    /// <summary>
    /// Applied in sequence, so the decrease acts on the raised value: base 100 with +20 and -10
    /// gives 100 + 20 = 120, then 120 - 12 = 108.
    /// </summary>
    public void GetAttackerDamage(ref int baseDamage)
    {
        baseDamage = baseDamage + Mathf.RoundToInt((float)baseDamage * ((float)totalEffectData.attackIncreasingPercentage * 0.01f));
        baseDamage = baseDamage - Mathf.RoundToInt((float)baseDamage * ((float)totalEffectData.attackedDamageDecreasingPercentage * 0.01f));
    }

    /// <summary>
    /// Only one reduction applies, and the status branches come first: in Air, Down or FireMove the
    /// defence buff is ignored. Example: 100 damage in Air becomes 100 - 30 = 70.
    /// </summary>
    public void GetDefenderDamage(ref int baseDamage)
    {
        // 공중이면 무조건 30% 경감
        if (mCurrentPlayerStatus == PlayerStatus.Air)
        {
            baseDamage = baseDamage - Mathf.RoundToInt(baseDamage * (float)((float)0.30));
        }
        else if(mCurrentPlayerStatus == PlayerStatus.Down)
        {
            // The config ratio is a percentage, scaled by 0.01 before use.
            baseDamage = baseDamage - Mathf.RoundToInt(baseDamage * LFMasterData.Instance.GetConfigDataToFloat("CON_DOWN_IGNOREDMG_RATIO") * 0.01f);
        }
        // 화염이동일때 50% 경감
        else if (mCurrentPlayerStatus == PlayerStatus.FireMove)
        {
            baseDamage = baseDamage - Mathf.RoundToInt(baseDamage * (float)((float)0.50));
        }
        else if (totalEffectData.defenceIncreasingPercentage > 0)
        {
            baseDamage = baseDamage - Mathf.RoundToInt(baseDamage * ((float)totalEffectData.defenceIncreasingPercentage * 0.01f));
        }
    }

    /// <summary>
    /// maxHpUp is a percentage: 1000 with 15 gives 1000 + 150 = 1150.
    /// </summary>
    public int GetMaxHp(int rawMaxHp)
    {
        Debug.Log(rawMaxHp + " : " + totalEffectData.maxHpUp);
        return rawMaxHp + Mathf.RoundToInt((float)rawMaxHp * (float)totalEffectData.maxHpUp * 0.01f);
    }

    /// <summary>
    /// Arms the cancel only while Attacking, now or after the delay, but always stamps
    /// lastAttackTime. Cancelling first stops an older pending arm from firing early.
    /// </summary>
    public void SetAttackCancel(float delay = 0f)
    {
        if (mCurrentPlayerStatus == PlayerStatus.Attacking)
        {
            CancelInvoke("SetEnableAttackCancel");

            if (delay > 0f)
                Invoke("SetEnableAttackCancel", delay);
            else
                SetEnableAttackCancel();
        }

        lastAttackTime = Time.time;
    }

    /// <summary>
    /// Invoked by name from SetAttackCancel; renaming it breaks the delayed path.
    /// </summary>
    private void SetEnableAttackCancel()
    {
        enableAttackCancel = true;
    }

    public void ResetAttackCancel()
    {
        enableAttackCancel = false;
        CancelInvoke("SetEnableAttackCancel");
    }

    /// <summary>
    /// False outside Attacking even if the flag is still set; SetPlayerStatus and ApplyStatus clear
    /// it when Attacking is left.
    /// </summary>
    public bool IsChargeAttack()
    {
        if (!IsAttacking())
            return false;

        return isChargeAttack;
    }

    /// <summary>
    /// Ignored outside Attacking; the stamp starts the chargeDelay wait checked in AbleAttack.
    /// </summary>
    public void SetChargeAttack()
    {
        if (IsAttacking())
        {
            isChargeAttack = true;
            lastChargeAttackTime = Time.time;
        }
    }

    /// <summary>
    /// True for the six statuses listed; anything else is false.
    /// </summary>
    public bool CheckStatusImmunBoss(PlayerStatus status)
    {
        switch (status)
        {
            case PlayerStatus.Stiffening:
            case PlayerStatus.Aya:
            case PlayerStatus.Stun:
            case PlayerStatus.FireMove:
            case PlayerStatus.Air:
            case PlayerStatus.Down:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Only Slow counts here.
    /// </summary>
    public bool CheckEffectImmunBoss(PlayerEffect effect)
    {
        if (effect == PlayerEffect.Slow)
            return true;

        return false;
    }
}
