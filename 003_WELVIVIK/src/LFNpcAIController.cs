/*
 * Runs NPC AI through a three-state machine. OnInit registers idle, chase and attack; idle can
 * move only to chase, chase to idle or attack, and attack to idle or chase. Each frame, while the
 * NPC is alive and active, the game has started and not finished, the BOSSAIOFF flag is off and a
 * current state exists, the controller calls that state's Think and then its Process.
 */
using UnityEngine;

using System.Collections.Generic;

public class LFNpcAIController : LFActorController
{
    public FSMSystem fsmSystem = new FSMSystem();

    protected List<LFAIThinkBase> aiThinkLists = new List<LFAIThinkBase>();
    protected List<LFAIProcessBase> aiProcessLists = new List<LFAIProcessBase>();
    public float aiThinkTime = 0.5f;

    public LFAIPlayerData aiData = new LFAIPlayerData();
    
    public override void OnInit(LFActor actor)
    {
        base.OnInit(actor);

        aiThinkLists.Clear();
        aiProcessLists.Clear();

        aiData.Reset();

        // Every state receives this cast, which is null when the actor is not an LFNpc.
        LFNpc owner = actor as LFNpc;


        var idleState = new LFFSMNpcIdle(owner);
        idleState.AddTransition(FSMSTATE.FSMSTATE_CHASE, FSMSTATE.FSMSTATE_CHASE);
        fsmSystem.AddState(idleState);

        var chaseState = new LFFSMNpcChase(owner);
        chaseState.AddTransition(FSMSTATE.FSMSTATE_IDLE, FSMSTATE.FSMSTATE_IDLE);
        chaseState.AddTransition(FSMSTATE.FSMSTATE_ATTACK,FSMSTATE.FSMSTATE_ATTACK);
        fsmSystem.AddState(chaseState);

        var attackState = new LFFSMNpcAttack(owner);
        attackState.AddTransition(FSMSTATE.FSMSTATE_IDLE, FSMSTATE.FSMSTATE_IDLE);
        attackState.AddTransition(FSMSTATE.FSMSTATE_CHASE,FSMSTATE.FSMSTATE_CHASE);
        fsmSystem.AddState(attackState);

    }
    
    public override void UpdateLogic(float delta)
    {
        if (!actor.statusEffectManager.CurrentDie() && actor.IsActive)
        {
            LFGameRule rule = LFGameManager.Instance.Rule;
            if (!LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.BOSSAIOFF) && rule != null && !rule.IsGameFinish && rule.IsGameStart && fsmSystem.CurrentState != null)
            {
                // Think runs before Process, so a transition requested in Think decides which
                // state's Process runs.
                fsmSystem.CurrentState.Think();
                fsmSystem.CurrentState.Process();
            }
        }

        base.UpdateLogic(delta);
    }
}
