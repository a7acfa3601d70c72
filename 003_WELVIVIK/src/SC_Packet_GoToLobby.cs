/// <summary>
/// Packet with a group id, an untyped extra_data, and a nested room/mode/map record.
/// </summary>
public class SC_Packet_GoToLobby : SC_PacketBaseListener
{
	public class ExtraData
	{
		public string roomname;

		public int gamemode;

		public int mapindex;
	}

	public string group_id;

	public object extra_data;
}
