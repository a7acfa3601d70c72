/// <summary>
/// Takes the master-server connection on from the matchmaking callbacks to the lobby, whose
/// OnJoinedLobby goes on with matching.
/// </summary>
public class NetworkProxy
{
	public static NetworkProxy instance = new NetworkProxy();

	/// <summary>
	/// PUN calls OnConnectedToMaster only when it does not join the lobby by itself.
	/// </summary>
	public void OnConnectedToMaster()
	{
		PhotonNetwork.JoinLobby();
	}
}
