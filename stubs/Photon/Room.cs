// Stand-in for PUN's Room, RoomInfo, RoomOptions, TypedLobby, RaiseEventOptions and DisconnectCause (not served by a registry): the values of the in-process room.
using ExitGames.Client.Photon;

public class RoomInfo
{
	public string Name { get; protected set; }
	public int MaxPlayers { get; set; }
	public bool IsOpen { get; set; }
	public bool IsVisible { get; set; }
	public Hashtable CustomProperties { get; protected set; }

	public int PlayerCount
	{
		get { return PhotonNetwork.room == this ? PhotonNetwork.networkingPeer.mActors.Count : 0; }
	}
}

public class Room : RoomInfo
{
	public int MasterClientId { get; internal set; }
	public readonly string[] Plugins;
	internal readonly GameServerPlugin Plugin;

	internal Room(string name, RoomOptions options)
	{
		options = options ?? new RoomOptions();
		Name = name;
		MaxPlayers = options.MaxPlayers;
		IsOpen = options.IsOpen;
		IsVisible = options.IsVisible;
		CustomProperties = options.CustomRoomProperties == null ? new Hashtable() : new Hashtable(options.CustomRoomProperties);
		Plugins = options.Plugins ?? new string[0];
		Plugin = new GameServerPlugin(this);
	}

	// The server applies the change and tells every client with OnPhotonCustomRoomPropertiesChanged.
	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		// Unlike PUN, which applies the change only when expectedValues match the server's current
		// values, this stub ignores expectedValues and webForward and always merges.
		if (propertiesToSet == null)
			return;
		CustomProperties.Merge(propertiesToSet);
		PhotonNetwork.SendRoomPropertiesChanged(this, new Hashtable(propertiesToSet));
	}

	public override string ToString()
	{
		return string.Format("Room: '{0}' {1},{2} {3}/{4} players.", Name, IsVisible ? "visible" : "hidden", IsOpen ? "open" : "closed", PlayerCount, MaxPlayers);
	}

	public string ToStringFull()
	{
		return ToString() + "\ncustomProps: " + CustomProperties;
	}
}

public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsOpen = true;
	public bool IsVisible = true;
	public Hashtable CustomRoomProperties;
	public string[] Plugins;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();

	public string Name = string.Empty;
	public LobbyType Type = LobbyType.Default;
}

public class RaiseEventOptions
{
	public ReceiverGroup Receivers = ReceiverGroup.Others;
	// Actor numbers to send to; actor 0 is the server (its plugin).
	public int[] TargetActors;
}

public enum DisconnectCause
{
	DisconnectByClientTimeout,
	DisconnectByServerTimeout,
	DisconnectByServerLogic,
	Exception
}
