public enum LFMATCHINGCODE
{
    OK = 10000,							//!< OK
    ALREADY_MATCHING = 10001,			//!< 이미 매칭 중. 요청이 들어한번옴. 매칭 대기후 매칭 성공해도 10003 결과가 옴.
    ALREADY_MATCHING_USER = 10002,		//!< 매칭중인 유저
    TEAMSCOREERROR = 10003,				//!< 팀 점수 오류

    TIMEOUT = 10004,					//!< 타임아웃
    /// <summary>
    /// TIMEOUT and NOTUSERID share 10004, so a received 10004 can't tell them apart, and ToString
    /// may give either name.
    /// </summary>
    NOTUSERID = 10004,					//!< 잘못된 유저ID (호환을 위해 둘다 추가)

    PL_CONNECT_COMPLETE = 20000,    //클라이언트 연결 완료
    PL_CONNECT_RECONNECT = 20001,   //재접속중인 클라이언트 액터 넘버

    PL_CONNECT_NOTCONNECT = 20007,          //아직 접속중이지 않은 유저
    PL_CONNECT_TIMEOUT = 20008,             //접속 타임 아웃
    PL_CONNECT_ERROR = 20009,               //기타 연결오류
    PL_CONNECT_NOTCONNECT2 = 20010,         //아직 커넥트가 완료되지 않음
}
