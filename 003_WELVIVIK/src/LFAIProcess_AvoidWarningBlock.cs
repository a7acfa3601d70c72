/// <summary>
/// Steers the player toward targetPosition while it is in emergency-avoid status with no target
/// player, and claims the tick until it is within 0.1 units.
/// </summary>
public class LFAIProcess_AvoidWarningBlock : LFAIProcessBase {
	public LFAIProcess_AvoidWarningBlock()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mAIData.status != AIPlayerStatus.EMERGENCY_AVOID) {
			return false;
		}
		
		if (mAIData.targetPlayer != null) {
			return false;
		}
		
		UnityEngine.Vector3 offset = getPosOffset(mAIData.targetPosition);
		if (offset.magnitude <= 0.1f) {
			// On arrival it asks for an immediate think so a new decision follows the finished
			// avoid move.
			mAIData.immediateThink = true;
			return true;
		}
		
		// The heading is measured from +z toward +x; an offset of (-1,0,0) gives -90, which is
		// wrapped to 270.
		float angle = UnityEngine.Mathf.Atan2(offset.x, offset.z) * (180 / UnityEngine.Mathf.PI);
		if (angle < 0)
			angle += 360;
	
		mOwner.Controller.Accel(angle);
		UnityEngine.Debug.Log("Avoid WarningBlock");
		
		return true;
	}
}
