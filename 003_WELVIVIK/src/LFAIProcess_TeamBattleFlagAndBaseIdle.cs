/// <summary>
/// While status is RULE_WORKING, it stops the player in place and claims the tick; in any other
/// status it does nothing.
/// </summary>
public class LFAIProcess_TeamBattleFlagAndBaseIdle : LFAIProcessBase {
	public LFAIProcess_TeamBattleFlagAndBaseIdle()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mAIData.status != AIPlayerStatus.RULE_WORKING) {
			return false;
		}
		
		mOwner.Controller.Stop();
		return true;
	}
}
