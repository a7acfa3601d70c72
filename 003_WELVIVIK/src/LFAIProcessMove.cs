/*
 * Registers the plain move process, which steers toward the story goal or the blackboard target
 * position until arriving, then asks for a new decision.
 */
using UnityEngine;

public class LFAIProcessMoveFactory
{
    //T : 팩토리 객체
    public static void RegistProcess(LFPlayer player)
    {
        LFAIController controller = player.Controller as LFAIController;
        if (controller == null)
            return;

        controller.RegistAIProcess(new LFAIProcess_NormalMove());
    }
}

//타겟 위치로 이동하는 프로세스
public class LFAIProcess_NormalMove : LFAIProcessBase
{
    public LFAIProcess_NormalMove()
        :base()
    {

    }

    public override bool UpdateLogic(float delta)
    {
        if (mAIData.status != AIPlayerStatus.MOVE)
            return false;

        // With a target player set, movement is left to other processes.
        if (mAIData.targetPlayer != null)
            return false;

        Vector3 offsetvector = Vector3.zero;

        if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Story)
        {
            LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;

            // If the rule is not an LFStoryRule the offset stays zero and the heading works out to
            // 0.
            if(rule != null)
            {
                offsetvector = rule.GoalPos - mOwner.transform.position;
                offsetvector.y = 0f;
                // The story goal counts as reached within 2 units; forced movement is stopped too.
                if(offsetvector.magnitude <= 2f)
                {
                    mAIData.immediateThink = true;
                    mOwner.Controller.StopForceMove();
                    return true;
                }
            }            
        }
        else
        {
            offsetvector = getPosOffset(mAIData.targetPosition);
            // Outside story mode, arrival uses a tighter 0.2-unit threshold.
            if (offsetvector.magnitude <= 0.2f)
            {
                mAIData.immediateThink = true;
                return true;
            }
        }

        float dir = Mathf.Atan2(offsetvector.x, offsetvector.z) * Mathf.Rad2Deg;
        if (dir < 0f) dir += 360;

        mOwner.Controller.Accel(dir);

        return true;
    }
}
