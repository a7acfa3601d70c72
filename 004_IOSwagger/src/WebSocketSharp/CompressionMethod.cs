namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the compression method.
  /// </summary>
  public enum CompressionMethod : byte
  {
    /// <summary>
    /// Indicates non compression.
    /// </summary>
    None,
    /// <summary>
    /// Indicates the DEFLATE algorithm.
    /// </summary>
    Deflate
  }
}
