public enum BossPhaseMode {
    FirstPhase = 1, // 1페이즈
    SecondPhase = 2, // 2페이즈
    Berserk = 3,     // 광폭화
    Direct = 4,		// 연출페이즈
    /// <summary>
    /// Max is Direct + 1 = 5. Phases start at 1, so 0 is no phase.
    /// </summary>
    Max = Direct + 1,
}
