/// <summary>
/// NPC state machine transitions with Null at 0. Each Fire value from 1 to 5 shares its number with
/// the like-named LFFSMNpcStateID entry.
/// </summary>
public enum LFFSMNpcTransition
{
    Null,
    FireIdle,
    FireMove,
    FireChase,
    FireAttack,
    FireDie,
}
