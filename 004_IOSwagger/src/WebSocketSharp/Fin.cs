namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the following fragment exists or not.
  /// </summary>
  internal enum Fin : byte
  {
    /// <summary>
    /// Equivalent to numeric value 0.
    /// Indicates there are more fragments.
    /// </summary>
    More,
    /// <summary>
    /// Equivalent to numeric value 1.
    /// Indicates it's the final fragment.
    /// </summary>
    Final
  }
}
