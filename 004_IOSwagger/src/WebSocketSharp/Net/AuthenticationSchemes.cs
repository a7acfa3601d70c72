namespace WebSocketSharp.Net
{
  /// <summary>
  /// Contains the values of the HTTP authentication schemes.
  /// </summary>
  public enum AuthenticationSchemes
  {
    /// <summary>
    /// Anonymous authentication.
    /// </summary>
    Anonymous = 0x8000,
    /// <summary>
    /// Basic authentication.
    /// </summary>
    Basic = 0x8,
    /// <summary>
    /// Digest authentication.
    /// </summary>
    Digest = 0x1,
    /// <summary>
    /// No authentication is allowed.
    /// </summary>
    None = 0x0
  }
}
