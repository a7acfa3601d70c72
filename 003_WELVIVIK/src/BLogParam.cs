/// <summary>
/// The values overlap. DEFAULT, PORTRAIT and CTYPE1 are all 1, and LANDSCAPE and CTYPE2 are both 2,
/// so each group compares equal.
/// </summary>
public enum BLogParam
{
    DEFAULT = PORTRAIT,
    PORTRAIT = 1,
    LANDSCAPE = 2,

    CTYPE1 = 1,
    CTYPE2 = 2,

};
