/// <summary>
/// When the owner is inside a warning area, it heads along the negated x,z position, toward the
/// world origin. The point 3 units that way becomes the emergency-avoid target.
/// </summary>
public class LFAIThinkRuleSurvival_AvoidWarning : LFAIThinkBase {
	public LFAIThinkRuleSurvival_AvoidWarning()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mAIData.isinWarning == false) {
			return false;
		}
		
		LFMapComponent curMap = LFGameManager.Instance.curMap;
		if (curMap == null) {
			return false;
		}
		
		UnityEngine.Vector3 pos = mOwner.transform.position;
		float angle = Util.Vector2ToDegree(new UnityEngine.Vector2(-pos.x, -pos.z));
		
		UnityEngine.Vector3 movePos = GetNextMovePos(pos, angle, 3f, true, true);
		
		mAIData.status = AIPlayerStatus.EMERGENCY_AVOID;
		mAIData.targetPlayer = null;
		mAIData.targetPosition = movePos;
		
		return true;
	}
}
