/*
 * Boss AI think base: Init keeps the owner as an LFBossPlayer (null if the cast fails), then
 * resets checktime to 0 and attackdelay to 1.
 */
using UnityEngine;

public class LFBossAIThinkBase : LFAIThinkBase
{
    protected LFBossPlayer bossPlayer;

    public float checktime = 0;
    public float attackdelay = 1;

    public LFBossAIThinkBase()
        : base()
    {
    }

    public override void Init(LFActor owner)
    {
        base.Init(owner);

        bossPlayer = owner as LFBossPlayer;

        checktime = 0;
        attackdelay = 1;
    }
}
