/// <summary>
/// Packet carrying a sender user id and an untyped extra_data payload.
/// </summary>
public class SC_Packet_ReceiveMessageFromUser : SC_PacketBaseListener
{
	public string from_user_id;

	public object extra_data;
}
