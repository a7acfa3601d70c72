/// <summary>
/// Derives the radii from attack distance. The view radius is the larger of maxAttackViewRange and
/// attack plus a margin, and the keep radius extends the view radius further.
/// </summary>
public class LFAIThinkData_SetPlayerRadius : LFAIThinkBase {
	public LFAIThinkData_SetPlayerRadius()
	{
	}

	public override bool UpdateLogic(float delta) {
		mAIData.attackRadius = mOwner.GetAttackDistance();
		mAIData.viewRadius = UnityEngine.Mathf.Max(AIPlayerConfig.maxAttackViewRange, mAIData.attackRadius + AIPlayerConfig.addAttackViewRange);
		mAIData.attackKeepRadius = mAIData.viewRadius + AIPlayerConfig.keepAttackTargetRange;
		
		return false;
	}
}
