/// <summary>
/// Packet listener type carrying only a group id.
/// </summary>
public class SC_Packet_LeavedGroup : SC_PacketBaseListener
{
	public string group_id;
}
