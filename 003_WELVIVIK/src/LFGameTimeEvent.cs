public enum LFGameTimeEvent
{
    /// <summary>
    /// Block events are 1 to 5 and their warnings 6 to 10, so Block n warns at n + 5. Revive then
    /// follows at 11.
    /// </summary>
    Block1 = 1, // 블럭 조각 도입 (계미에)
    Block2,     // 블럭 조각 도입 (카미토미에)
    Block3,     // 블럭 조각 도입 (만하타제에)
    Block4,
    Block5,
    Block1Warning = 6, // 계미에 경고
    Block2Warning, // 카미토미에 경고
    Block3Warning, // 만하타제에 경고
    Block4Warning,
    Block5Warning,
    Revive, // 배틀로얄 부활을 위한 이벤트
    TeamBattleStart = 101,
    SuddenDeath = 102,
}
