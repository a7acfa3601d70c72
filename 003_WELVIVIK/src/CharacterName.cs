/// <summary>
/// Eight two-letter string constants, plus nameString, an array holding seven of them in its own
/// order and leaving out BD.
/// </summary>
public class CharacterName
{
    public const string GAI = "gi";
    public const string LIU = "lu";
    public const string KUGA = "kg";
    public const string PALA = "pl";
    public const string POPO = "pp";
    public const string MIYO = "my";

    public const string BD = "cg";
    public const string LONKY = "lk";

    public static string[] nameString = new string[] {
        LIU,
        KUGA,
        LONKY,
        MIYO,
        GAI,
        POPO,
        PALA
    };

}
