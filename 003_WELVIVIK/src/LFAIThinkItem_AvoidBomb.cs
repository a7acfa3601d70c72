/// <summary>
/// When a bomb is flagged nearby, it picks a point 3 units along the negated offset to that bomb,
/// away from it, and sets emergency-avoid status toward that point.
/// </summary>
public class LFAIThinkItem_AvoidBomb : LFAIThinkBase {
	public LFAIThinkItem_AvoidBomb()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mAIData.isinBomb == false) {
			return false;
		}
		
		UnityEngine.Vector3 offset = getPosOffset(mAIData.oldTargetPosition);
		float angle = Util.Vector2ToDegree(new UnityEngine.Vector2(-offset.x, -offset.z));
		
		UnityEngine.Vector3 movePos = GetNextMovePos(mOwner.transform.position, angle, 3f, true, true);
		
		mAIData.status = AIPlayerStatus.EMERGENCY_AVOID;
		mAIData.targetPlayer = null;
		mAIData.targetPosition = movePos;
		
		return true;
	}

}
