/// <summary>
/// Below 60% HP, it keeps GETITEM status on the previous item while that item exists and is unused;
/// otherwise it clears targetItemId. targetPosition is left unchanged.
/// </summary>
public class LFAIThinkItem_GetOldHPRecoverItem : LFAIThinkBase {
	public LFAIThinkItem_GetOldHPRecoverItem()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mOwner.Hp >= (int)(mOwner.MaxHp * 0.6f)) {
			return false;
		}
		
		if (mAIData.oldTargetItemId <= 0) {
			return false;
		}
		
		LFMapItem mapitem = LFMapItemManager.instance.GetItem(mAIData.oldTargetItemId);
		if (mapitem == null || mapitem.bUsed) {
			mAIData.targetItemId = 0;
			return false;
		}
		
		mAIData.status = AIPlayerStatus.GETITEM;
		mAIData.targetItemId = mapitem.viewID;
		
		return true;
	}
}
