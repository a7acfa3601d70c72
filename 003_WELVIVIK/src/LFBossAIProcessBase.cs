/*
 * Boss AI process base: Init keeps the owner as an LFBossPlayer, or null if the cast fails.
 */
using UnityEngine;

public class LFBossAIProcessBase : LFAIProcessBase
{
    protected LFBossPlayer bossPlayer;

    public LFBossAIProcessBase()
        : base()
    {
    }

    public override void Init(LFActor owner)
    {
        base.Init(owner);

        bossPlayer = owner as LFBossPlayer;
    }
}
