/// <summary>
/// Five connection states valued 0 to 4, with Disconnected first and InitializingApplication last.
/// </summary>
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}
