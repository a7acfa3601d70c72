public enum LFMATCHINGEVENT : byte
{
    MATCHING = 100,         //!< 매칭 요청
    MATCHINGCANCEL = 101,   //!< 매칭 취소
    MATCHING_TEAM = 102,   //!< 팀 매칭 요청 호스팅 룸이동 
    FORCEMATCHING = 103,   //!< 시간을 다시 셋 
    PL_MATCHINGRES = 150,   //!< 결과
    
    /// <summary>
    /// TESTSTART (51) sits below the 100-based matching codes. All values fit the byte base type.
    /// </summary>
    TESTSTART = 51,			//!< 테스트용 바로시작

}
