/// <summary>
/// Four actor kinds, numbered 0 to 3 in declaration order: Player, Npc, Boss and Direct.
/// </summary>
public enum ActorType {
    Player,
    Npc,
    Boss,
    Direct
}
