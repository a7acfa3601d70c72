/// <summary>
/// Packet with room name, ready flag, type strings, members and per-team member arrays.
/// </summary>
public class SC_Packet_MatchingInfoChanged : SC_PacketBaseListener
{
	public string room_name;

	public bool is_ready;

	public string type;

	public string subtype;

	public MatchingUserInfo[] members;

	public MatchingTeamUserInfo[][] teams;
}
