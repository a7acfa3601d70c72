/// <summary>
/// Match sizes in which each value equals the players per side, from 1 for U1VS1 up to 4 for U4VS4.
/// </summary>
public enum LFMATCHINGUSERTYPE
{
    U1VS1 = 1,
    U2VS2 = 2,
    U3VS3 = 3,
    U4VS4 = 4,
}
