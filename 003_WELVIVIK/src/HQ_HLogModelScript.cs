/// <summary>
/// Holds two groups of string constants: BLogType's seven log field names, five of them counters,
/// and InGameItemCode's five in-game item codes.
/// </summary>
public class BLogType
{
	public const string SCREEN = "screen";
	public const string CONTROL = "control";
	public const string NATTACK = "normalattackcount";
	public const string CATTACK = "chargeattackcount";
	public const string SKILL = "skillcount";
	public const string RESPAWN = "respawncount";
	public const string KILL = "killcount";
}

public class InGameItemCode
{
	public const string LIFE = "bst_cross";
	public const string SHIELD = "bst_shield";
	public const string SKILL = "pt_skill";
	public const string SPEED = "pt_run";
	public const string HP = "pt_heal";
}
