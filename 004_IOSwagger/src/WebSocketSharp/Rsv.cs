namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the extension is defined or not.
  /// </summary>
  internal enum Rsv : byte
  {
    /// <summary>
    /// Equivalent to numeric value 0.
    /// Indicates the extension is not defined.
    /// </summary>
    Off,
    /// <summary>
    /// Equivalent to numeric value 1.
    /// Indicates the extension is defined.
    /// </summary>
    On
  }
}
