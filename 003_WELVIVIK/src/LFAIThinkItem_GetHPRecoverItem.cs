/// <summary>
/// Sends a player below 60% HP toward a reachable HP recovery item, walking its navmesh path one
/// corner per call. itemPaths keeps the remaining corners between calls. While the item named by
/// oldTargetItemId is still unused, the next corner is handed out without a new search.
/// </summary>
public class LFAIThinkItem_GetHPRecoverItem : LFAIThinkBase {
	/// <summary>
	/// Holds the corners still to visit; null or empty forces a fresh search.
	/// </summary>
	protected System.Collections.Generic.List<UnityEngine.Vector3> itemPaths;
	
	public LFAIThinkItem_GetHPRecoverItem()
	{
	}

	public override bool UpdateLogic(float delta) {
		// Reset on every call so no item id remains set when no item is chosen.
		mAIData.targetItemId = 0;
		// The threshold is truncated to int: MaxHp 150 gives 90, so Hp 89 seeks items and Hp 90
		// does not.
		if (mOwner.Hp >= (int)(mOwner.MaxHp * 0.6f)) {
			return false;
		}
		
		if (OldItemPathCheck()) {
			return true;
		}
		
		itemPaths = null;
		
		System.Collections.Generic.List<LFMapItem> itemlist = LFMapItemManager.instance.GetItemList();
		if (itemlist == null || itemlist.Count <= 0) {
			return false;
		}
		
		LFMapItem nearestItem = null;
		float nearestDist = 0;
		// The first item in list order that passes every check is taken.
		for (int i = 0; i < itemlist.Count; ++i) {
			if (itemlist[i].bUsed) {
				continue;
			}
			
			if (itemlist[i].itemType != LFMapItem.TYPE.HPRECOVER && itemlist[i].itemType != LFMapItem.TYPE.HPRECOVERPLUS) {
				continue;
			}
			
			float dist = getPosDist(itemlist[i].transform.position);
			if (dist > mAIData.viewRadius) {
				continue;
			}
			
			UnityEngine.Vector3 itemPos = itemlist[i].transform.position;
			// The path is computed to the item's x and z at the owner's height.
			itemPos.y = mOwner.transform.position.y;
			UnityEngine.AI.NavMeshPath itempath = new UnityEngine.AI.NavMeshPath();
			if (!mOwner.navMeshAgent.CalculatePath(itemPos, itempath)) {
				continue;	// 도달 불가능
			}
			
			itemPaths = new System.Collections.Generic.List<UnityEngine.Vector3>();
			itemPaths.AddRange(itempath.corners);
			
			// With one corner or fewer there is nothing to walk, so the item position itself
			// becomes the target.
			if (itemPaths.Count <= 1) {
				mAIData.status = AIPlayerStatus.GETITEM;
				mAIData.targetItemId = itemlist[i].viewID;
				mAIData.targetPosition = itemPos;
				return true;
			}
			
			// Corner 0 is the path start and is dropped. The next corner becomes the target and is
			// then removed, so OldItemPathCheck resumes after it.
			itemPaths.Remove(itemPaths[0]);
			
			mAIData.status = AIPlayerStatus.GETITEM;
			mAIData.targetItemId = itemlist[i].viewID;
			mAIData.targetPosition = itemPaths[0];
			itemPaths.Remove(itemPaths[0]);
			
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Continues a stored path only while corners remain and the item named by oldTargetItemId
	/// exists and is unused.
	/// </summary>
	private bool OldItemPathCheck() {
		if (itemPaths == null || itemPaths.Count <= 0) {
			return false;
		}
		
		LFMapItem mapitem = LFMapItemManager.instance.GetItem(mAIData.oldTargetItemId);
		if (mapitem == null || mapitem.bUsed) {
			return false;
		}
		
		mAIData.status = AIPlayerStatus.GETITEM;
		mAIData.targetItemId = mapitem.viewID;
		mAIData.targetPosition = itemPaths[0];
		itemPaths.Remove(itemPaths[0]);
		return true;
	}
}
