/// <summary>
/// Pairs a tag constant with a name constant for each kind of actor, and both constants in a pair
/// hold the same text, for example MyPlayer for MYPLAYER_TAG and MYPLAYER_NAME. Unity only assigns
/// a tag that exists in the project's tag list.
/// </summary>
public class LFStringDefine
{
    public const string MYPLAYER_TAG = "MyPlayer";

    public const string MYPLAYER_NAME = "MyPlayer";

    public const string OTHERPLAYER_TAG = "OtherPlayer";

    public const string OTHERPLAYER_NAME = "OtherPlayer";

    public const string AIPLAYER_TAG = "AIPlayer";

    public const string AIPLAYER_NAME = "AIPlayer";

    public const string BOSS_TAG = "Boss";

    public const string BOSS_NAME = "Boss";

    public const string NPC_TAG = "Npc";

    public const string NPC_NAME = "Npc";

    public const string DIRECTACTOR_TAG = "DirectActor";

    public const string DIRECTACTOR_NAME = "DirectActor";
}
