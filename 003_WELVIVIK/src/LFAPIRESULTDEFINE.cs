/// <summary>
/// These result codes are explicit and grouped by range, so a new code belongs in its group's
/// range.
/// </summary>
public enum LFAPIRESULTDEFINE
{
    INVALID_AUTH = 5001,    // 인증에러(AccessToken이 만료)
    SUCCESS = 10000,    // 성공
    USER_NOT_EXIST = 10001,    // OpenID가 mysql에 없음
    CHARACTER_NOT_EXIST = 10002,    // PlayerId로 mysql에 캐릭터가 없음
    COSTUME_NOT_EXIST = 10003,    // Costume UUID로 mysql에 의상이 없음

    //유저 계정 오류 11000 ~ 11999
    REGISTER_GUEST_NO_NICKNAME_ERROR = 11001,    // 게스트 가입때 닉네임 못받음
    REGISTER_GUEST_DUPLICATED_NICK = 11002,    // 중복된 닉네임(게스트 가입)
    REGISTER_GUEST_NICKNAME_LENGTH_NOT_SUIT = 11003,    // 닉네임 길이 부적합(10자 초과) ~ 2자 미만
    INVALID_CHARACTER = 11007,    // 닉네임에 사용할 수 없는 문자 포함
    INVALID_WORD = 11008,    // 금칙어 사용

    //친구관리 오류 13000 ~ 13999
    FRIENDS_OK = 13000,    // 추천 친구 목록
    FRIENDS_ERROR_DOES_NOT_HAVE_RECOMMENDABLE_USERS = 13001,    // 추천 친구가 없음
    FRIENDS_DO_NOT_MYSELF = 13002,	// 추가 하려는 친구가 본인인 경우 발생
    ALREADY_FRIEND = 13003,	// 이미 친구인 상태
    REQUEST_FRIEND_ALREADY_SENDED = 13004,	// 이미 요청된 친구
    REQUEST_FRIEND_RECEIVER_RECEIVE_OVER = 13005,	// 요청된 친구의 친구 받기가 20명을 초과하여 처리가 되지 않음
    REQUEST_FRIEND_SENDER_REQUEST_OVER = 13006,	// 요청한 친구 수가 20명을 넘어서 처리 할 수 없음

    //ELO
    ELO_UPDATE_OK = 13100,
    ELO_UPDATE_ERROR_ROOM_NOT_EXISTS = 13101,
    ELO_UPDATE_ERROR_USER_NOT_EXISTS = 13102,
    ELO_UPDATE_ERROR_REWARDED_USER = 13103,
    // Store
    PURCHASE_OK  = 14100,
    PURCHASE_ERROR_ITEM_NOT_EXISTS  = 14101,
    PURCHASE_ERROR_DOES_NOT_HAVE_ENOUGH_RUBY = 14102,               // 루비 부족

    // 선물함
    ERROR_THERE_IS_NOT_ANY_GIFT     = 14601,
    ERROR_ALREADY_OPEND_GIFT        = 14602,
    
    //의상진화 오류 20000 ~ 20999
    EVOLVE_COSTUME_UUID_NOT_MATCHD_ERROR = 20001,                    // 의상 정보를 찾을 수 없음
    EVOLVE_COSTUME_ALREADY_MAX_GRADE_ERROR = 20002,                  // 최대 진화 단계 의상
    EVOLVE_COSTUME_NOT_ENOUGH_MEDAL = 20003,                         // 보유 훈장이 없음
    EVOLVE_COSTUME_NOT_ENOUGH_LEVEL_ERROR = 20004,                   // 현재 레벨에서 진화 불가
    

    //의상 강화 오류 21000 ~ 21999
    LEVEL_UP_COSTUME_UUID_NOT_MATCHD_ERROR = 21001,                  // 의상 정보를 찾을 수 없음
    LEVEL_UP_COSTUME_HIGHER_THEN_CHARACTER_LEVEL_ERROR = 21002,      // 캐릭터 레벨보다 의상 레벨이 높음
    LEVEL_UP_COSTUME_UNEXPECTED_COSTUME_DATA_ERROR  = 21003,         // 위 2가지 제외 그 외의 에러
    LEVEL_UP_COSTUME_NOT_ENOUGH_COIN = 21004,                        // 코인 부족

    //의상 교체 오류 22000 ~ 22999
    EQUIP_COSTUME_NOT_EQUIPABLE_COSTUME = 22001,                     // 장착할수 없는 의상

    //캐릭터 강화 오류 30000 ~ 30999
    LEVEL_UP_CHARACTER_NOT_ENOUGH_POINT = 30001,                     // 경험치 부족
    LEVEL_UP_CHARACTER_MAX_LEVEL = 30002,                            // 최대 레벨 도달

    // 기본 캐릭터 교체 오류 31000 ~ 31999
    CHANGE_LEADER_CHARACTER_NOT_CHANGEABLE = 31001,                  // 불가능한 캐릭터

    //가챠진행
    GACHA_NOT_ENOUGH_COIN = 40001,
    GACHA_NOT_ENOUGH_RUBY = 40002,

    //Gift Box Controller
    NOT_A_FRIEND = 50002,

    DELETE_REQUEST_FRIEND_HAVE_NOT_REQUEST = 52001,                  // 보내지 않은 친구 요청 삭제 요청
    ACCEPT_FRIEND_HAVE_NOT_RECEIVE = 53001,                          // 받지 않은 친구 요청을 수락한 경우
    DELETE_ACCEPT_FRIEND_HAVE_NOT_RECEIVE = 54001,                   // 받지 않은 친구 요청을 거절한 경우
    /// <summary>
    /// System errors all fall in the 90000s.
    /// </summary>
    SYSTEM_ERROR = 90001,    // 시스템 에러
    SYSTEM_ERROR_VALIDATOR = 90003,    // 검증 에러
    SYSTEM_ERROR_HTTPSTATUS = 90004,    // http status 에러
    SYSTEM_ERROR_EMPTY_RESULT = 90005,    // 실핼ㅇ한 결과값의 result내용이 없을때

    INVALID_TOKEN = 90008,    // 잘못된 접근

    /// <summary>
    /// This is the catch-all code and the highest value in the enum.
    /// </summary>
    UNKOWN_EXCEPTION = 99999    // 알 수 없는 예외
}
