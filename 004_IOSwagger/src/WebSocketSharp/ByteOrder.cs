namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the byte order.
  /// </summary>
  public enum ByteOrder
  {
    /// <summary>
    /// Indicates the byte order is little-endian.
    /// </summary>
    Little,
    /// <summary>
    /// Indicates the byte order is big-endian.
    /// </summary>
    Big
  }
}
