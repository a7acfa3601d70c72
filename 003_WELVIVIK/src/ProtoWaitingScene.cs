using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Waiting room of the prototype: keeps the list of players in the room as ProtoWatingCallback
/// reports them.
/// </summary>
public class ProtoWaitingScene : MonoBehaviour
{
	public List<PhotonPlayer> players = new List<PhotonPlayer>();

	public void JoinNewPlayer(PhotonPlayer newPlayer)
	{
		if (!players.Contains(newPlayer))
			players.Add(newPlayer);
	}

	public void DisconnectPlayer(PhotonPlayer otherPlayer)
	{
		players.Remove(otherPlayer);
	}

	public void ChangedPropertiesPlayer(object[] playerAndUpdatedProps)
	{
		PhotonPlayer player = (PhotonPlayer)playerAndUpdatedProps[0];
		if (!players.Contains(player))
			players.Add(player);
	}
}
