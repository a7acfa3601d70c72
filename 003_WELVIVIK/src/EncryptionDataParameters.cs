/// <summary>
/// Three byte constants: Mode is 0, Secret1 is 1 and Secret2 is 2. Because they are const, their
/// values are compiled into the code that references them.
/// </summary>
public static class EncryptionDataParameters
{
    public const byte Mode = 0;
    public const byte Secret1 = 1;
    public const byte Secret2 = 2;
}
