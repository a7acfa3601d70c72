/// <summary>
/// 코스튬 에셋번들이름
/// </summary>
public class CostumeName
{
    /// <summary>
    /// All seven values are lower-case English words, and DEVILS is grouped apart from the six
    /// regular costume names.
    /// </summary>
    public const string BASIC = "basic";
    public const string RANGER = "ranger";
    public const string SECRETAGENT = "secretagent";
    public const string SPORTSMAN = "sportsman";
    public const string STUDENT = "student";
    public const string TRAINEE = "trainee";

    public const string DEVILS = "devils";
}
