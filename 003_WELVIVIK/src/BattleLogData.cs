/// <summary>
/// Holds one battle log entry as a type string plus one integer parameter.
/// </summary>
public class BattleLogData
{
	public string type;
	public int param;
}
