// Stand-in for PUN's PhotonPlayer (not served by a registry): an actor of the in-process room, holding its id, names and custom properties.
using System;
using ExitGames.Client.Photon;

public class PhotonPlayer
{
	public readonly bool IsLocal;

	public int ID { get; internal set; }
	public string NickName = string.Empty;
	public string UserId;
	public Hashtable CustomProperties { get; private set; }

	internal PhotonPlayer(bool isLocal, int id, string nickName)
	{
		IsLocal = isLocal;
		ID = id;
		NickName = nickName ?? string.Empty;
		CustomProperties = new Hashtable();
	}

	// The custom properties plus the nick name under Photon's player-name key (255).
	public Hashtable AllProperties
	{
		get
		{
			var all = new Hashtable(CustomProperties);
			all[(byte)255] = NickName;
			return all;
		}
	}

	public bool IsMasterClient
	{
		get { return PhotonNetwork.masterClient == this; }
	}

	// In a room the change goes through the server, which tells every client with OnPhotonPlayerPropertiesChanged; outside one it is only kept.
	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		if (propertiesToSet == null)
			return;
		CustomProperties.Merge(propertiesToSet);
		if (PhotonNetwork.inRoom && PhotonNetwork.networkingPeer.mActors.ContainsKey(ID))
			PhotonNetwork.SendPropertiesChanged(this, new Hashtable(propertiesToSet));
	}

	// The player with the next higher id in the room, wrapping around to the lowest.
	public PhotonPlayer GetNext()
	{
		PhotonPlayer[] players = PhotonNetwork.playerList;
		PhotonPlayer next = null, lowest = null;
		foreach (PhotonPlayer p in players)
		{
			if (lowest == null || p.ID < lowest.ID)
				lowest = p;
			if (p.ID > ID && (next == null || p.ID < next.ID))
				next = p;
		}
		return next ?? lowest;
	}

	public override string ToString()
	{
		return string.Format("#{0:00} '{1}'{2}", ID, NickName, IsMasterClient ? "(master)" : "");
	}

	public string ToStringFull()
	{
		return ToString() + " " + CustomProperties;
	}
}

public class FriendInfo
{
	public string UserId;
	public bool IsOnline;
	public string Room;
}

public class PunTeams
{
	public enum Team : byte { none, A, B }

	public const string TeamPlayerProp = "team";
}

// A player's team is kept in its custom properties, so every client reads the same value.
public static class TeamExtensions
{
	public static PunTeams.Team GetTeam(this PhotonPlayer player)
	{
		object team = player.CustomProperties[PunTeams.TeamPlayerProp];
		return team == null ? PunTeams.Team.none : (PunTeams.Team)Convert.ToByte(team);
	}

	public static void SetTeam(this PhotonPlayer player, PunTeams.Team team)
	{
		player.SetCustomProperties(new Hashtable { { PunTeams.TeamPlayerProp, (byte)team } });
	}
}
