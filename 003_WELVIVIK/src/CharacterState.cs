/// <summary>
/// Character movement states, from Idle at 0 to Jumping at 4, in declaration order.
/// </summary>
public enum CharacterState
{
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping
}
