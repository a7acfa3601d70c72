/*
 * Picks the boss's next attack pattern and target on each think call. UpdateLogic rebuilds the
 * ally and enemy lists, adds to checktime only while bossPlayer.aiPatternCheck is set, and waits
 * until checktime reaches attackdelay. It then chooses a target and a pattern number: a continuity
 * chain keeps the previous target, a chain starts on a debuffed enemy in phase 2 or later, and
 * otherwise an enemy is picked at random with a cap on repeat picks. PatternDecide writes the
 * pattern, the target and the next attackdelay into bossPlayer.customLogic and mAIData. Returning
 * true tells the caller that an attack was decided.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFBossAIThinkDV2 : LFBossAIThinkBase
{
    LFActor prevAttackPlayer;
    int sameAttackTargetCount = 0;
    int continuityPatternCount = 0;

    public LFBossAIThinkDV2()
        : base()
    {
    }
    
    public override bool UpdateLogic(float delta)
    {
        LFBossController bosscontroller = bossPlayer.Controller as LFBossController;
        if(null == bosscontroller)
            return false;
        
        if (bossPlayer.customLogic.bossPhase == BossPhaseMode.Direct
            || !bossPlayer.statusEffectManager.AbleAttack())
            return false;

        if (!CheckTeamList())
            return false;

        // checktime grows by the controller's aiThinkTime, not by delta, so with aiThinkTime 0.1
        // an attackdelay of 1 takes about ten calls that have aiPatternCheck set.
        if (bossPlayer.aiPatternCheck)
            checktime += bosscontroller.aiThinkTime;
        
        if (attackdelay > checktime)
            return false;
        
        // Clearing aiPatternCheck stops the timer, so the next pattern waits until aiPatternCheck
        // is set again.
        checktime = 0;
        bossPlayer.aiPatternCheck = false;

        LFActor targetPlayer = null;
        int curPatternNum = 0;
        // Turns the phase into a zero-based index into the per-phase arrays, so phase 1 reads
        // element 0. The Direct phase has already returned above.
        int phIndex = (int)bossPlayer.customLogic.bossPhase - 1;
        int maxContinuityPatternCount = LFMasterData.Instance.GetBossConfigData("DV2_ENERGYBALL_COUNT_MAX");

        
        // 기 모으기 직접 발동
        if (continuityPatternCount >= maxContinuityPatternCount)
        {
            // After the chain limit, the boss is given Exhaust instead of an attack.
            // aiPatternCheck stays set so the timer keeps running, and the count resets so a new
            // chain can start later.
            bossPlayer.statusEffectManager.SetPlayerStatus(PlayerStatus.Exhaust, 5);
            bossPlayer.aiPatternCheck = true;
            continuityPatternCount = 0;
            return false;
        }

        // 지진 다음 무조건 이전에 타겟팅 했던 플레이어 공격 처리 && 무조건 기 모으기 5번 발동
        if(continuityPatternCount > 0 && continuityPatternCount < maxContinuityPatternCount)
        {
            if (null != prevAttackPlayer && !prevAttackPlayer.statusEffectManager.CurrentDie())
            {
                targetPlayer = prevAttackPlayer;
            }
            else
            {
                int targetindex = UnityEngine.Random.Range(0, mAIData.otherteams.Count);
                targetPlayer = mAIData.otherteams[targetindex];
            }
            curPatternNum = bossPlayer.customLogic.bosscontinuityPatternNumber;
            continuityPatternCount++;
        }
        // 2페이즈 이상에서 연계기 이펙트 처리
        else if (2 <= (int)bossPlayer.customLogic.bossPhase && bossPlayer.customLogic.bosscontinuityPatternNumber != 0)
        {
            for (int i = 0; i < mAIData.otherteams.Count; ++i)
            {
                if(true == mAIData.otherteams[i].statusEffectManager.HasEffect((PlayerEffect)(byte)PlayerEffect.BossEarthCrackDebuff))
                {
                    targetPlayer = mAIData.otherteams[i];
                    curPatternNum = bossPlayer.customLogic.bosscontinuityPatternNumber;
                    continuityPatternCount++;
                    break;
                }
            }
        }

        // AI 처리
        if (null == targetPlayer)
        {
            targetPlayer = GetRandTargetPlayer();
            if (null == targetPlayer)
            {
                UnityEngine.Debug.LogError("LFBossAIThinkDV2::Update - null == targetPlayer");
                return false;
            }
        }

        // This check comes first, so it overrides a chain pattern. When distance selection picks 4
        // with nothing pending, the count is set to 2, so pattern 4 is issued three times in a
        // row.
        if (bossPlayer.customLogic.remainbossPatternCount > 0)
        {
            curPatternNum = 4;
            bossPlayer.customLogic.remainbossPatternCount--;
        }
        else if(curPatternNum == 0)
        {  
            // Takes the first entry, in the dictionary's enumeration order, whose per-phase
            // threshold times 0.001 is above the distance. A threshold of 3000 becomes 3.0, which
            // a target at 2.5 matches. If no entry matches, curPatternNum stays 0.
            float selectdist = getOtherPlayerDist(targetPlayer);
            Dictionary<string, LFBossPatternInfo>.Enumerator iter = bossPlayer.customLogic.curbossPatternDataDic.GetEnumerator();
            for (int i = 0; i < bossPlayer.customLogic.curbossPatternDataDic.Count; ++i)
            {
                iter.MoveNext();
                LFBossPatternInfo info = iter.Current.Value;
                if (selectdist < info.value1ByPhase[phIndex] * 0.001f)
                {
                    curPatternNum = bossPlayer.customLogic.JudgeCurPatternData(info.conditionGroup).patternData.patternnumber;
                    if(bossPlayer.customLogic.remainbossPatternCount == 0 && curPatternNum == 4)
                    {
                        bossPlayer.customLogic.remainbossPatternCount = 2;
                    }
                    break;
                }
            }
        }

        if(false == PatternDecide(curPatternNum, targetPlayer))
            return false;

        return true;
    }

    /// <summary>
    /// Rebuilds both lists on every call from all players, skipping the boss itself and dead
    /// players. Returns false when no living enemy remains, which stops the think.
    /// </summary>
    bool CheckTeamList()
    {
        mAIData.ourteams.Clear();
        mAIData.otherteams.Clear();
        
        List<LFPlayer> players = LFGameManager.Instance.ActorManager.GetPlayerList();
        for (int i = 0; i < players.Count; ++i)
        {
            if (mOwner == players[i] || players[i].statusEffectManager.CurrentDie()) // 죽은놈 체크 안함
                continue;

            if (LFGameManager.Instance.Rule.IsMyTeam(mOwner, players[i]))
                mAIData.ourteams.Add(players[i]);
            else
                mAIData.otherteams.Add(players[i]);
        }

        if (mAIData.otherteams.Count == 0)
        {
          return false;
        }

        return true;
    }

    /// <summary>
    /// Picks a random enemy. When there is more than one enemy, picks of prevAttackPlayer are
    /// counted, and once the count reaches DV2_SAMETARGETATTACK_COUNT the target is forced to the
    /// list's last entry (if index 0 was drawn) or the first. This count is not reset by a pick of
    /// a different player.
    /// </summary>
    LFActor GetRandTargetPlayer()
    {
        int targetindex = UnityEngine.Random.Range(0, mAIData.otherteams.Count);
        LFActor targetPlayer = mAIData.otherteams[targetindex];
        if (null == targetPlayer)
        {
            return null;
        }

        //동일 플레이어 타겟 잡기 회수 제한처리
        if (mAIData.otherteams.Count > 1 && null != prevAttackPlayer && prevAttackPlayer.ID == targetPlayer.ID)
        {
            sameAttackTargetCount++;
            if (LFMasterData.Instance.GetBossConfigData("DV2_SAMETARGETATTACK_COUNT") <= sameAttackTargetCount)
            {
                //타겟을 재지정하고 플레이어 배열의 처음이나 끝번호로 타겟을 강제 재지정한다. 
                targetindex = (targetindex == 0) ? mAIData.otherteams.Count - 1 : 0;
                targetPlayer = mAIData.otherteams[targetindex];
                sameAttackTargetCount = 0;//횟수 초기화
            }
        }

        return targetPlayer;
    }

    /// <summary>
    /// Returns false if GetPatternData finds no data for the number. Otherwise it may swap in a
    /// conditional variant through ref, then stores the final pattern number.
    /// </summary>
    bool PatternDecide(int curPatternNum, LFActor targetPlayer)
    {
        int phIndex = (int)bossPlayer.customLogic.bossPhase - 1;

        LFBossPatternInfo curPatternData = bossPlayer.customLogic.GetPatternData(curPatternNum);
        if (curPatternData != null)
        {
            // 1차적으로 상황에 따른 패턴(뒤로 공격,앞으로공격 또는 기본)을 체크하여 다음 처리를한다.
            if(curPatternData.conditionPattern.Length > 1)
            {            
                bossPlayer.customLogic.CheckConditionPattern(targetPlayer, ref curPatternData);
            }
            bossPlayer.customLogic.bossPatternNumber = curPatternData.patternData.patternnumber;

            //연계기 선처리 && 지진 예외처리
            if (1 < curPatternData.continuityPattern.Length && bossPlayer.customLogic.curbossPatternDataDic.ContainsKey(curPatternData.continuityPattern))
            {
                bossPlayer.customLogic.bosscontinuityPatternNumber = bossPlayer.customLogic.curbossPatternDataDic[curPatternData.continuityPattern].patternData.patternnumber;
            }
            else if(curPatternData.patternData.patternnumber != 5)
            {//지진이 아닌것은 연결 제한처리
                bossPlayer.customLogic.bosscontinuityPatternNumber = 0;
            }

            mAIData.status = AIPlayerStatus.ATTACK;
            mAIData.targetPlayer = targetPlayer;
            mAIData.targetPosition = Vector3.zero;
            mAIData.isAttackPathFinding = false;
            // prevAttackPlayer feeds both chain targeting and the same-target limit in
            // GetRandTargetPlayer.
            prevAttackPlayer = targetPlayer;

            int maxContinuityPatternCount = LFMasterData.Instance.GetBossConfigData("DV2_ENERGYBALL_COUNT_MAX");

            //쿨타임 체크 ->근데 연계기 1회 사이즈시만 쿨타임 0을 하도록 처리되어있음. 
            if((continuityPatternCount > 0 && continuityPatternCount <= maxContinuityPatternCount) 
                || bossPlayer.customLogic.remainbossPatternCount > 0)
            {
                attackdelay = 0;
            }
            else
            {
                attackdelay = curPatternData.atk_delay[phIndex] * 0.001f;
            }
            
            return true;
        }

        return false;
    }
}
