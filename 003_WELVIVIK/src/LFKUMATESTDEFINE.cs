/// <summary>
/// Bit values: MAIN_HORIZONTAL is 1, INTERNAL_TEST is 2, and MAX is 4, the next bit after them.
/// </summary>
public enum LFKUMATESTDEFINE
{
    NONE = 0,
    MAIN_HORIZONTAL = 1 << 0,
    INTERNAL_TEST = 1 << 1,
    MAX = 4
}
