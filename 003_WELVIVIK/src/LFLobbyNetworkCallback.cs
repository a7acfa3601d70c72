/*
 * Reacts to Photon lobby events. Joins, leaves and property changes are only logged. Losing the
 * Photon connection loads the main UI scene and shows an OK popup. Each override calls its base
 * implementation first, so PunBehaviour's own handling still runs.
 */
using UnityEngine;
using ExitGames.Client.Photon;


public class LFLobbyNetworkCallback : Photon.PunBehaviour
{
    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        base.OnPhotonPlayerConnected(newPlayer);

		Debug.Log("Player Connect");
	}

	public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		base.OnPhotonPlayerDisconnected(otherPlayer);
		Debug.Log("Player DisConnect");
	}

	public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
	{
		base.OnPhotonPlayerPropertiesChanged(playerAndUpdatedProps);
		Debug.Log("Player Change Property");
	}

	public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
	{
		base.OnMasterClientSwitched(newMasterClient);
	}

	public override void OnDisconnectedFromPhoton()
	{
		base.OnDisconnectedFromPhoton();


		// The scene load is requested before the popup is built, and the popup offers just an OK
		// button.
		LFGameManager.Instance.LoadingManager.LoadMainUIScene();
		LFUIController.CreateCommonPopup(true).SetDescription("앗, 접속끊김.")
		  .SetButtonType(LFCommonPopup.TYPE.OK);
	}
}
