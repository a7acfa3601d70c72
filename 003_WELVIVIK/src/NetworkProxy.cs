/// <summary>
/// Takes the master-server connection on from the matchmaking callbacks to the lobby, whose
/// OnJoinedLobby goes on with matching.
/// </summary>
public class NetworkProxy
{
	public static NetworkProxy instance = new NetworkProxy();

	public void OnConnectedToMaster()
	{
		// PUN joins the lobby by itself while autoJoinLobby is set.
		if (!PhotonNetwork.autoJoinLobby)
			PhotonNetwork.JoinLobby();
	}
}
