/// <summary>
/// Clears isinBomb, then sets it when an unused bomb item lies within 5 units, storing that bomb's
/// position in oldTargetPosition for the avoid think.
/// </summary>
public class LFAIThinkItem_CheckBomb : LFAIThinkBase {
	public LFAIThinkItem_CheckBomb()
	{
	}

	public override bool UpdateLogic(float delta) {
		mAIData.isinBomb = false;
		
		System.Collections.Generic.List<LFMapItem> itemlist = LFMapItemManager.instance.GetItemList();
		if (itemlist == null || itemlist.Count <= 0) {
			return false;
		}
		
		LFMapItem nearestItem = null;
		for (int i = 0; i < itemlist.Count; ++i) {
			if (itemlist[i].bUsed) {
				continue;
			}
			
			if (itemlist[i].itemType != LFMapItem.TYPE.BOMB) {
				continue;
			}
			
			if (getPosDist(itemlist[i].transform.position) > 5) {
				continue;
			}
			
			// Each later match overwrites an earlier one, so the last qualifying bomb in list
			// order is recorded.
			nearestItem = itemlist[i];
		}
		
		if (nearestItem != null) {
			mAIData.isinBomb = true;
			mAIData.oldTargetPosition = nearestItem.transform.position;
		}
		
		// It returns false in every case.
		return false;
	}
}
