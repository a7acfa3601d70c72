/// <summary>
/// Groups five compile-time string constants, each a lowercase grade name such as "rare".
/// </summary>
public class Grade
{
    public const string NORMAL = "normal";

    public const string RARE = "rare";

    public const string RAREPLUS = "rareplus";

    public const string SUPERRARE = "superrare";

    public const string SUPERRAREPLUS = "superrareplus";
}
