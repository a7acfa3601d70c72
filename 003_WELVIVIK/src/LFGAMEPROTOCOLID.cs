/// <summary>
/// Because this is backed by a byte, every code must fit in 0 to 255. Gaps are codes no member
/// uses.
/// </summary>
public enum LFGAMEPROTOCOLID : byte
{
    /// <summary>
    /// Lobby messages use 1 to 5, and no other member shares 0.
    /// </summary>
    PROTOCOL_LOBBY_START = 0,
    STARTGAME = 1,									//!< 안에 PROTOCOLID값 넣어서 사용
    LOBBY_CHATTING = 2,								//!< 로비 툴팁 채팅
    LOBBY_EICON = 3,								//!< 로비 이모티콘
    LOBBY_USER_STATUS = 4,							//!< 로비 유저 상태
    LOBBY_USER_CHAR_CHANGE = 5,						//!< 로비 유저 캐릭터 변경
    
    /// <summary>
    /// No other member uses 10. The first game message code is 14.
    /// </summary>
    PROTOCOL_GAME_START = 10,						//!< 인게임 시작
    DIE = 14,										//!< 죽었을 때
    REVIVE = 15,									//!< 살아났을 때
    NONPLAYER_DAMAGE = 16,							//!< NPC damage
    GOT_ITEM = 20,									//!< item 획득
    ATTACK_PLAYER_ANGLE = 21,						//!< 적을 때리면.
    CHANGED_PLAYER_HP = 22,							//!< 적 체력 변화
    PLAYER_DAMAGE = 23,								//!< 적 데미지

    PLAYER_CC = 24,
    PLAYER_OPT = 25,
    PLAYER_ROT = 26,
    PLAYER_EFFECT = 27,
    PLAYER_SETEFFECT = 28,							//!< 이펙트 추가
    PLAYER_ON_USE_SKILL = 29, //스킬 사용시
    PLAYER_PUSH = 30,								//!< 밀림
    PLAYER_FORCEIDLE = 31,							//!< 강제로 대기 상태.
    

    CREATE_TRAP = 40,
    REMOVE_TRAP = 41,
    PLAYER_KILL_BONUS = 42,							//!< 킬 추가 보너스
    PLAYER_HEAL = 43,

    PLAYER_CHANGE_STATUS = 44,						//!< 강제 상태이상 추가
    EFFECT_FINISH = 45,

    /// <summary>
    /// Rule and flow messages start at 100 and run through 142.
    /// </summary>
    PROTOCOL_RULE_START = 100,						//!< 진행룰 시작.

    MOVIE_SKIP = 110,
    TRIGGER_EVENT = 112,
    DIRECTEND_READY = 115,
    PORTAL_IN = 116,
    PORTAL_OUT = 117,

    RULE_GAMETIMEEVENT = 120,						//!< 게임 타임 이벤트 
    RULE_TEAMBATTLE_GAINFLAGPLAYER = 121,			//!< 게임 타임 이벤트 
    RULE_TEAMBATTLE_GETFLAG = 122,					//!< 게임 타임 이벤트 
    RULE_TEAMBATTLE_DROPFLAG = 123,					//!< 게임 타임 이벤트 
    RULE_TEAMBATTLE_GAINPOINT = 124,				//!< 게임 타임 이벤트 

    CHANGE_BLOCK_HP = 130,
    REVIVE_BLOCK = 131,
    DISABLE_BLOCK = 132,

    GAME_FINISH = 133,

    BOSS_CHANGEPHASE = 140,	//페이즈 바꾸라는것 브로드케스팅
    NETWORK_TEST = 141,   //채널서버 <-> 게임서버 - (sleepe dmode 에서 사용됨)
    SLEEPMODE_ACTIVE = 142, //슬립모드 활성화...

    /// <summary>
    /// Codes from 150 to 180 are plugin and server messages, which leaves 181 to 255 unused.
    /// </summary>
    SERVER_PLUGIN_SERVERRES = 150,					//!< Plugin -> Server
    SERVER_PLUGIN_READY = 151,						//!< Plugin -> Server
    SERVER_PLUGIN_PICK = 152,
    SERVER_PLUGIN_SPAWN = 155,						//!< Plugin -> Server - 캐릭터의 스폰을 요청
    SERVER_PLUGIN_GAMEEND = 157,					//!< Game Ended -> Server

    SERVER_PLUGIN_RULE_TIMEEVENT = 161,				//!< 룰에게 타임 이벤트 요청
    SERVER_PLUGIN_GAMEOVER = 164,                   //!< 게임 오버 (사망)
    SERVER_PLUGIN_CHAPTERREADY = 165,               //!< 챕터 준비 완료
    SERVER_PLUGIN_DIRECTEND = 167,
	SERVER_PLUGIN_CHAPTERMISSIONCOMPLETE = 168, //!< 챕터 미션 완료
	SERVER_PLUGIN_TRIGGEREVENT = 169,               //!< 일정 수행 후 연출 진행
    SERVER_PLUGIN_CHAPTEREND = 170,					//!< Plugin -> Server (서버단 종료)

    SERVER_PLUGIN_ACTIONONFLAG = 171,				//!< 엔진에게 타임캡슐을 임시로 작동시키고 싶을때

    SERVER_PLUGIN_RAISE_TEAMPOINT = 172,			//!< 팀 점수 올리기
    SERVER_PLUGIN_RAISE_SUDDENPOINT = 173,			//!< 서든데스 점수 올리기
    SERVER_PLUGIN_KILLREQUEST = 174,
    SERVER_PLUGIN_REVIVE = 175,
    SERVER_PLUGIN_LOBBY_READY = 180,					//!< 로비룸을 위해.
}
