/*
 * Runs the boss AI in two layers, think entries and process entries, held in lists that are filled
 * through RegistAIThink and RegistAIProcess. OnInit clears both lists and aiData, then asks the
 * boss's customLogic to register its logic. UpdateLogic runs the AI only while the boss is alive
 * and active, the BOSSAIOFF test flag is off, and the game has started and not finished. The base
 * update runs in every case.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFBossController : LFActorController
{
    private LFBossPlayer mBossPlayer;
    protected List<LFAIThinkBase> aiThinkLists = new List<LFAIThinkBase>();
    protected List<LFAIProcessBase> aiProcessLists = new List<LFAIProcessBase>();

    public float aiThinkTime = 0.1f;
    public LFAIPlayerData aiData = new LFAIPlayerData();

    public LFBossController()
        : base()
    {
    }

    public override void OnInit(LFActor boss)
    {
        base.OnInit(boss);

        mBossPlayer = boss as LFBossPlayer;
        // If the actor is not a boss, registration is skipped, and a later UpdateLogic would
        // dereference the null mBossPlayer.
        if (null == mBossPlayer)
            return;

        aiThinkLists.Clear();
        aiProcessLists.Clear();
        aiData.Reset();

        RegistAILogic(mBossPlayer);
    }

    protected void RegistAILogic(LFBossPlayer owner)
    {
        LFBossPlayer bossplayer = owner;
        if (null == bossplayer)
            return;

        bossplayer.customLogic.RegistBossLogic();
    }

    public override void UpdateLogic(float delta)
    {
        if (!mBossPlayer.statusEffectManager.CurrentDie() && mBossPlayer.IsActive)
        {
            LFGameRule rule = LFGameManager.Instance.Rule;
            if (!LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.BOSSAIOFF))
            {
                if (null != rule && false == rule.IsGameFinish && rule.IsGameStart)
                {
                    UpdateThink(delta);
                    UpdateProcess(delta);
                }
            }
        }

        base.UpdateLogic(delta);
    }

    void UpdateThink(float delta)
    {
        for (int i = 0; i < aiThinkLists.Count; ++i)
        {
            // Each frame, every think entry gets UpdateLogicFrame with Time.deltaTime rather than
            // the delta argument. The full think runs only once thinkElapsedTime reaches
            // aiThinkTime or immediateThink is set.
            aiThinkLists[i].UpdateLogicFrame(Time.deltaTime);
        }

        aiData.thinkElapsedTime += delta;
        if (aiData.thinkElapsedTime >= aiThinkTime || aiData.immediateThink)
        {
            aiData.Reset();
            for (int i = 0; i < aiThinkLists.Count; ++i)
            {
                // Think entries are asked in registration order, and the first that returns true
                // stops the rest for this tick.
                if (aiThinkLists[i].UpdateLogic(aiData.thinkElapsedTime))
                    break;
            }
        }
    }

    void UpdateProcess(float delta)
    {
        for (int i = 0; i < aiProcessLists.Count; ++i)
        {
            // Process entries run on every update, in order, until one returns true.
            if (aiProcessLists[i].UpdateLogic(delta))
                break;
        }
    }

    public void RegistAIThink(LFAIThinkBase think)
    {
        aiThinkLists.Add(think);
        // Init runs after the add, with the controller's actor, so a boss think's bossPlayer is
        // set before its first update.
        think.Init(actor);
    }

    public void RemoveAIThink(LFAIThinkBase think)
    {
        aiThinkLists.Remove(think);
    }

    public void RegistAIProcess(LFAIProcessBase process)
    {
        aiProcessLists.Add(process);
        process.Init(actor);
    }

    public void RemoveAIProcess(LFAIProcessBase process)
    {
        aiProcessLists.Remove(process);
    }
}
