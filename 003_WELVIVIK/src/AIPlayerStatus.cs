/// <summary>
/// AI player states numbered 0 to 7; Max is 8, one past the last state.
/// </summary>
public enum AIPlayerStatus {
    None = 0,
    MOVE = 1,
    ATTACK = 2,
    AVOID = 3,
    GETITEM = 4,
    RULE_WORKING = 5,
    EMERGENCY_ATTACK = 6,
    EMERGENCY_AVOID = 7,
    Max = 8,
}
