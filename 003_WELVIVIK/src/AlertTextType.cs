/// <summary>
/// Alert texts for red or blue passing 50 or 80 and for DeathMatch; AlertMax is 5, the count of
/// entries before it.
/// </summary>
public enum AlertTextType
{
    RedOver_50,
    BlueOver_50,
    RedOver_80,
    BlueOver_80,
    DeathMatch,
    AlertMax
}
