// ReSharper disable InconsistentNaming
public enum EncryptionMode
{
    PayloadEncryption = 0,
    /// <summary>
    /// The values are explicit and not contiguous: DatagramEncryption is 10, not 1.
    /// </summary>
    DatagramEncryption = 10
}
