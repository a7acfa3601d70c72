/*
 * Popup of emotion buttons. Init binds each button to OnClickSelectIcon with its own array index,
 * then hides the popup. A selection closes the popup and shows an icon on the local player. The
 * icon type is index + 1, so the first button is TYPE1 and NONE is never chosen. The same number
 * is sent over the network with the player's view ID when sync is on.
 */
using UnityEngine;

public class LFLobbyEIconSelectPopup : MonoBehaviour
{
	public static LFLobbyEIconSelectPopup Instance = null;

	public UIButton[] eIconBtns;

	public void Init()
	{
		Instance = this;

		for (int i = 0; i < eIconBtns.Length; i++)
		{
			var del = new EventDelegate(this, "OnClickSelectIcon");
			// The button's index is bound as the handler argument, so each button reports its own
			// position in the array.
			del.parameters[0].value = i;
			eIconBtns[i].onClick.Clear();
			eIconBtns[i].onClick.Add(del);
		}

		this.gameObject.SetActiveSafe(false);
	}

	private void Update()
	{
	}

	public void TogglePopup()
	{
		if(this.gameObject.activeSelf)
			ClosePopup();
		else
			StartPopup();
	}

	public void StartPopup()
	{
		this.gameObject.SetActiveSafe(true);
	}

	public void ClosePopup()
	{
		this.gameObject.SetActiveSafe(false);
	}

	public void OnClickSelectIcon(int index)
	{
		ClosePopup();
		var pLFPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		if (null == pLFPlayer)
			return;
		LFLobbyEIconManager.instance.ShowEIcon(pLFPlayer, (LFLobbyEIcon.ICONTYPE)(index+1));

		if(LFGameManager.IsCreateObjectWithSync())
		{
			Singleton<LFNetworkManager>.Instance.SendLobbyEIcon(pLFPlayer.photonView.viewID, (index+1));
		}
	}
}
