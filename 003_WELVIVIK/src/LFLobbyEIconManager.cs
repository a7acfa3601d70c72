/*
 * Keeps one icon per player, created on first request from a prefab that Init loads from Resources
 * and parented under this object. Later requests for the same player reinitialize that same icon
 * rather than creating another. Awake calls Init, which also sets the static instance and clears
 * the map, so callers depend on Awake having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFLobbyEIconManager : MonoBehaviour
{
	public static LFLobbyEIconManager instance = null;

	protected GameObject eIconPrefab;

	protected Dictionary<LFPlayer, LFLobbyEIcon> iconLists = new Dictionary<LFPlayer, LFLobbyEIcon>();

	void Awake()
	{
		Init();
	}

	public void Init()
    {
        LFLobbyEIconManager.instance = this;


        iconLists.Clear();

		eIconPrefab = Resources.Load<GameObject>("Prefabs/UI/Lobby/EmotionIcon");
	}

	public void ShowEIcon(LFPlayer player, LFLobbyEIcon.ICONTYPE type)
	{
		// With no player or no loaded prefab the request is silently dropped.
		if(null == player || null == eIconPrefab)
			return;

		LFLobbyEIcon eIcon = null;
		if(iconLists.ContainsKey(player))
			eIcon = iconLists[player];
		else
		{
			var icon = Instantiate(eIconPrefab) as GameObject;
			if(null == icon)
				return;
			else
			{
				eIcon = icon.GetComponent<LFLobbyEIcon>() as LFLobbyEIcon;
				if(null == eIcon)
					return;
				else
				{
					icon.transform.parent = this.transform;
					icon.gameObject.ResetTransformation();
					// A player is registered only after the instance is confirmed to carry the
					// icon component, so a failed creation is retried on the next request.
					iconLists.Add(player, eIcon);
				}
			}
		}

		eIcon.Init(player, type);
	}
}
