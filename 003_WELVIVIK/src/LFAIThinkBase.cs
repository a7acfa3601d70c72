/*
 * Base for AI think steps: UpdateLogic returns false so the chain continues, and UpdateLogicFrame
 * does nothing.
 */
using UnityEngine;

public class LFAIThinkBase : LFAIBase
{
    public LFAIThinkBase() : base()
    {
    }

    public override void Init(LFActor owner)
    {
        base.Init(owner);
    }
    
    public virtual bool UpdateLogic(float delta) 
    {
        return false;
    }

    public virtual void UpdateLogicFrame(float delta) 
    {
    }
}
