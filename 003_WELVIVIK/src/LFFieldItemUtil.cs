/*
 * Applies a picked-up field item's effect to the player, looking the item up by its type.
 */
using UnityEngine;

public static class LFFieldItemUtil {
	public static void GotItem(this LFPlayer player, string itemType) {
		LFFieldItemData data = Singleton<LFDataManager>.Instance.GetData<LFFieldItemData>(itemType);
		// Type 1 heals by param1 and type 2 by a fixed 50. Other types do nothing.
		switch(data.effecttype)
		{
		case 1:
			player.IncreaseHp(data.param1);
			break;
		case 2:
			player.IncreaseHp(50);
			break;
		}
	}
}
