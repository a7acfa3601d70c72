using System;
using Photon;

/// <summary>
/// Enumarates the different types of lobbies Photon uses.
/// </summary>
public enum LobbyType : byte
{
    /// <summary>This lobby is used unless another is chosen.</summary>
    Default = 0,

    /// <summary>This lobby filters its room-list with "sql-where" conditions (Expert only).</summary>
    SqlLobby = 2,


    /// <summary>This lobby is an AsyncRandomLobby (Expert only).</summary>
    AsyncRandomLobby = 3
}

/// <summary>
/// Members have no explicit values, so they are 0, 1 and 2 in declaration order. Inserting or
/// reordering members changes the byte each one maps to.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>Fills up rooms (oldest first) to get players together as fast as possible. Default.</summary>
    FillRoom,

    /// <summary>Distributes players across available rooms sorted by number of players (descending).</summary>
    SerialMatching,

    /// <summary>Joins a (random) room.</summary>
    RandomMatching
}
/// <summary>
/// Types of receiver groups you can use with the OpRaiseEvent Operation.
/// </summary>
public enum ReceiverGroup : byte
{
    /// <summary>Sends the event to all other players.</summary>
    Others = 0,

    /// <summary>Sends the events to all players, which includes this client.</summary>
    All = 1,

    /// <summary>Sends the event to the MasterClient only.</summary>
    MasterClient = 2
}

/// <summary>
/// Enumerates the targets of an RPC call.
/// </summary>
public enum PhotonTargets
{
    /// <summary>
    /// Implicit values 0 to 6. In PUN the Buffered targets keep the RPC on the server for players
    /// who join later. The ViaServer targets send the caller's own copy through the server instead
    /// of running it locally at once.
    /// </summary>
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered,
    AllViaServer,
    AllBufferedViaServer
}

/// <summary>
/// Available server types.
/// </summary>
public enum ServerConnection
{
    MasterServer,
    GameServer,
    NameServer
}




/// <summary>
/// Levels in which Photon sends log information to the Unity console.
/// </summary>
public enum PhotonLogLevel
{
    /// <summary>Shows only errors. Minimal output. Note: Some might be "runtime errors" which you have to expect.</summary>
    ErrorsOnly,

    /// <summary>Shows some info, warnings and errors.</summary>
    Informational,

    /// <summary>Shows all (extensive) info, warnings and errors.</summary>
    Full,
}


/// <summary>
/// Defines how ownership can change.
/// </summary>
public enum OwnershipOption
{
    /// <summary>
    /// Ownership is fixed.
    /// </summary>
    Fixed,
    /// <summary>
    /// Ownership can be taken over.
    /// </summary>
    Takeover,
    /// <summary>
    /// Ownership has to be requested.
    /// </summary>
    Request
}

/// <summary>
/// Flags telling which kind of properties a change applies to.
/// </summary>
[Flags]
public enum PropertyTypeFlag : byte
{
    /// <summary>
    /// Because every value contains zero bits, HasFlag(None) is always true under [Flags]. Test for
    /// None with == instead.
    /// </summary>
    None   = 0x00,

    /// <summary>
    /// Changes to Room-properties are made with: Game
    /// </summary>
    Game  = 0x01,

    /// <summary>Changes to Actor-properties are made with: Actor</summary>
    Actor = 0x02,

    /// <summary>Changes to both types of properties are made with: GameAndActor</summary>
    GameAndActor = Game | Actor
}

/// <summary>
/// Player Effect
/// </summary>
public enum PlayerEffect : byte
{
	/// <summary>
	/// Explicit values 0 to 26 on a byte base, so anything up to 255 fits. Keep values unique,
	/// because members sharing a number can't both be cases in one switch.
	/// </summary>
	Refection = 0,
	PowerUp = 1,
	Invisible = 2,
	SuperMove = 3,
	Immutability = 4,
	ImmutabilityPALA = 5,
	RunningMan = 6,
	DefenceA = 7,
	DefenceB = 8,
	Dodging = 9,
	Offence = 10,
	TeamWork = 11,
	Critical = 12,
	Revive = 13,
	DashArmour = 14,
	Slow = 15,
	HealAure = 16,
	SelfBomber = 17,
	Fever = 18,
	Shield = 19,
	Ice = 20,
	Hacking = 21,
	Charging = 22,
	ChargeOn = 23,
	// Named by the code but granted by no effect class, so removing or finding them finds none.
	FireMove = 24,
	PopoSkill1 = 25,
	BossEarthCrackDebuff = 26,
}

/// <summary>
/// PlayerStatus
/// </summary>
public enum PlayerStatus : byte
{
	/// <summary>
	/// Implicit values start at None = 0, which makes Die 17.
	/// </summary>
	None,
	Idle,
	Move,
	Run,
	Attacking,
	AttackDelay,
	Attack3Delay,
	Stiffening,
	Aya,
	Stun,
	FireMove,
	Air,
	Down,
	Rush,
	Winning,
	Exhaust,
	BossEnd,
	Die,	// Death
	/// <summary>
	/// Max is 18, one past the last real status, so it works as a count. Add new statuses above it
	/// to keep that true.
	/// </summary>
	Max,

	// Other names the code uses for the statuses above; they add no value of their own.
	/// <summary>
	/// Stiffening can interrupt every status up to and including Stiffening itself.
	/// </summary>
	Charge = Stiffening,
	Coma = Aya,
	Dead = Die,
	/// <summary>
	/// The count of real statuses, as Max.
	/// </summary>
	CountStatus = Max,
}

/// <summary>
/// Options to define the synchronization of a transform.
/// </summary>
public enum OnSerializeTransform
{
    /// <summary>Serialize only Transform.position.</summary>
    OnlyPosition,

    /// <summary>Serialize only Transform.rotation.</summary>
    OnlyRotation,

    /// <summary>Serialize only Transform.scale.</summary>
    OnlyScale,

    /// <summary>Serialize Transform.position and Transform.rotation.</summary>
    PositionAndRotation,

    /// <summary>Serialize all values of Transform, which is position, rotation and scale.</summary>
    All,
}

/// <summary>
/// Options to define the synchronization of a rigidbody.
/// </summary>
public enum OnSerializeRigidBody
{
    /// <summary>Serialize only Rigidbody.velocity.</summary>
    OnlyVelocity,

    /// <summary>Serialize only Rigidbody.angularVelocity.</summary>
    OnlyAngularVelocity,

    /// <summary>Serialize Rigidbody.velocity and .angularVelocity.</summary>
    All,
}

/// <summary>
/// The base type is int because the values exceed a byte. The ranges group the sounds: 0–35 for
/// taps and results, 1000s for common UI, 2000s for item clicks, 10000 + 100 × episode for episode
/// cues (Episode1Start = 10101), and 20000s for in-game alerts.
/// </summary>
public enum SoundName
{
    ClickCommon             = 0,
    ClickCommonUndo         = 1,
    TapPalasRoom            = 2,
    TapSoulTree             = 3,
    TapLock                 = 4,
    TapMiyosRoom            = 5,
    TapBattle               = 6,
    TapRanking              = 7,
    TapCharacter            = 8,
    TapShop                 = 9,
    TapFriends              = 10,
    ClickPlayer             = 11,
    ClickCommonDeac         = 12,
    EnterSoulTree           = 13,
    ClickLock               = 14,
    ClickBattle             = 15,
    ClickCommonSimple       = 16,
    ClickTurn               = 17,
    ClickCharacter          = 18,
    ClickCharacterDeac      = 19,
    ClickCommonClack        = 20,
    GotchaGetElctric        = 21,
    GotchaResult            = 22,
    ResultWinMFX            = 23,
    ResultLoseMFX           = 24,
    ResultDrawMFX           = 25,
    ResultSTWinMFX          = 26,
    ResultSTLoseMFX         = 27,
    ResultSVictoryMFX       = 28,
    ResultSOverMFX          = 29,
    ResultRewardCard        = 30,
    ResultRewardFinal       = 31,
    ClickTurnEp             = 32,
    Searching               = 33,
    BattleStart             = 34,
    ResultStart             = 35,
    ClickCommonCute         = 1000,
    BeepError               = 1001,
    Message_Get             = 1002,
    Gift_Get                = 1003,
    ClickCommonSimpleDeac   = 1004,
    Badge_Get               = 1005,
    Ticket_Get              = 1006,
    Money_Get               = 1007,
    EnterMiyosroom          = 1008,
    EnterPalasroom          = 1009,
    Building_levelup        = 1010,
    Building_UpgradeComplete= 1011,
    ItemMakeComplete        = 1012,
    Click_Item              = 2000,
    Click_Item_Deac         = 2001,
    Click_Item_P            = 2002,
    Click_Item_P_Deac       = 2003,
    Episode0Intro           = 10000,
    Episode0Start           = 10001,
    Episode0Event1          = 10002,
    Episode0End             = 10003,
    Episode1Intro           = 10100,
    Episode1Start           = 10101,
    Episode1Event1          = 10102,
    Episode1Event2          = 10103,
    Episode1Event3          = 10104,
    Episode1End             = 10105,
    Episode2Intro           = 10200,
    Episode2Start           = 10201,
    Episode2Event1          = 10202,
    Episode2End             = 10203,
    /// <summary>
    /// This value sits in the 102xx block after Episode2End, not in a separate range.
    /// </summary>
    EpisodeStart            = 10204,
    GetShild                = 20000,
    GetScore                = 20001,
    TimerAlert              = 20002,
    TimerEnd                = 20003
}

/// <summary>
/// Serialization mode for OnPhotonSerializeView.
/// </summary>
public enum ViewSynchronization
{
    /// <summary>Off will not send OnPhotonSerializeView calls.</summary>
    Off,

    /// <summary>
    /// ReliableDeltaCompressed will only send changes but in a reliable manner (resent if lost).
    /// </summary>
    ReliableDeltaCompressed,

    /// <summary>
    /// Updates are sent unreliably.
    /// </summary>
    Unreliable,

    /// <summary>Updates are sent unreliably, only when the value changes.</summary>
    UnreliableOnChange,
}

/// <summary>
/// Kinds of button triggers.
/// </summary>
public enum TriggerType
{
	Press,
	Click,
	Toggle
}

public enum PickupCharacterState
{
	Idle,
	Walking,
	Trotting,
	Running,
	Jumping
}

public enum OffMeshLinkMoveMethod
{
	Teleport,
	NormalSpeed,
	Parabola,
	Curve
}

/// <summary>
/// NONE is 0 and the default value, so an unset field reads as no damage type.
/// </summary>
public enum NONPLAYERDAMAGETYPE
{
	NONE,
	BOMB,
	WALL,
}

public enum MISSIONSTATUS
{
	NONE,
	DOING,
	REWARD,
	COMPLETE
}

/// <summary>
/// Defines the available MapTool trigger types.
/// </summary>
public enum MapTriggerType {
	/// <summary>
	/// The numbered comments match the implicit values only while the order stays as it is.
	/// Inserting a member shifts every later value.
	/// </summary>
	PLAYERSPAWN,	// 0.시작 지점
	ITEMSPAWN,		// 1.아이템
	MONSTERSPAWN,	// 2.몬스터
	PORTAL,			// 3.다른 맵 올 수 있는 포탈
	GOAL,			// 4.목표지점
	INVOKE,			// 5.Invoke 타이밍
	RANDOMSPAWN,    // 6.시간제로 아이템이나 몬스터 스폰
	TEAMBATTLEFLAGSPAWN,    // 7.팀대전 깃발
	TEAMBATTLEBASE, //8.팀대전 깃발 뺐능곤
	BOSSSPAWN,  // 9. 보스 스폰
	/// <summary>
	/// MAX is 10, the count of trigger types declared before it.
	/// </summary>
	MAX,
}
