namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the state of the WebSocket connection.
  /// </summary>
  public enum WebSocketState : ushort
  {
    /// <summary>
    /// Indicates that the connection has not been estabilished.
    /// </summary>
    Connecting = 0,
    /// <summary>
    /// Indicates that the connection has been estabilished.
    /// </summary>
    Open = 1,
    /// <summary>
    /// Indicates that the closing of the connection has been initiated by the remote endpoint
    /// and the close handshake starts.
    /// </summary>
    Closing = 2,
    /// <summary>
    /// Indicates that the connection has been closed.
    /// </summary>
    Closed = 3
  }
}
