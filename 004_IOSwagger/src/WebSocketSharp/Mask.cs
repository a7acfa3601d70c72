namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the masking.
  /// </summary>
  internal enum Mask : byte
  {
    /// <summary>
    /// Equivalent to numeric value 0.
    /// Indicates not masked.
    /// </summary>
    Off,
    /// <summary>
    /// Equivalent to numeric value 1.
    /// Indicates masked.
    /// </summary>
    On
  }
}
