/*
 * Receives PUN player join, leave and property-change callbacks and forwards each one to the
 * ProtoWaitingScene found at Start. Each override logs the player, calls the base handler and then
 * forwards the event. A join also creates and shows a common popup.
 */
using UnityEngine;

using Photon;

public class ProtoWatingCallback : PunBehaviour
{
    ProtoWaitingScene waitingScene = null;

    void Start()
    {
        // Looked up once. The handlers assume the scene object exists by the time any callback
        // arrives.
        waitingScene = GameObject.FindObjectOfType<ProtoWaitingScene>();
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        Debug.Log(string.Format("참여 {0}", newPlayer.ToStringFull()));
        base.OnPhotonPlayerConnected(newPlayer);

        waitingScene.JoinNewPlayer(newPlayer);

        LFUIController uiController = LFUIController.CreateCommonPopup(false);
        uiController.SetTitle(string.Empty)
            .SetDescription(string.Empty)
            .SetOKButtonAction(null);
        LFUIController.ShowCommonPopup();
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log(string.Format("나감 {0}", otherPlayer.ToStringFull()));
        base.OnPhotonPlayerDisconnected(otherPlayer);

        waitingScene.DisconnectPlayer(otherPlayer);
    }

    public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        // In PUN, element 0 is the player whose properties changed. The whole array is passed on
        // unchanged.
        Debug.Log(string.Format("바뀜 {0}", ((PhotonPlayer)playerAndUpdatedProps[0]).ToStringFull()));
        base.OnPhotonPlayerPropertiesChanged(playerAndUpdatedProps);

        waitingScene.ChangedPropertiesPlayer(playerAndUpdatedProps);
    }
}
