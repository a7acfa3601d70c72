/// <summary>
/// Resets isinWarning, then sets it when the current map reports the owner's position in a warning
/// area, with 3 passed as the check distance. It always returns false.
/// </summary>
public class LFAIThinkRuleSurvival_CheckWarning : LFAIThinkBase {
	public LFAIThinkRuleSurvival_CheckWarning()
	{
	}

	public override bool UpdateLogic(float delta) {
		mAIData.isinWarning = false;
		
		LFMapComponent curMap = LFGameManager.Instance.curMap;
		if (curMap == null) {
			return false;
		}
		
		if (curMap.IsInWarningArea(mOwner.transform.position, 3f)) {
			mAIData.isinWarning = true;
			return false;
		}
		
		return false;
	}
}
