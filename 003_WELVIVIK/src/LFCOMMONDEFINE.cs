/// <summary>
/// A single constant, MAX_COSTUME, valued 7; it must be cast to int before use as a number.
/// </summary>
public enum LFCOMMONDEFINE
{
    MAX_COSTUME = 7
}
