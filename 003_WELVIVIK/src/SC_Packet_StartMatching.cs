/// <summary>
/// Empty packet type deriving from SC_PacketBase, not the listener base.
/// </summary>
public class SC_Packet_StartMatching : SC_PacketBase
{
}
