/*
 * Runs one player character in a match. It loads race, costume and charge rows from LFMasterData,
 * attaches a controller, three weapons and a skill chosen by race code, and routes attacks, hits,
 * heals, item pickups, death and revival. Init is the entry point, and OnPhotonInstantiate calls
 * it for networked spawns. Init resolves slot, id and ownership, InitCommon loads the data, and
 * only then do SetGameObject, SetSpawn and SetNavAgent run. An attack flows OnAttack →
 * OnComboFire, which reserves a combo and angle, → Fire, which picks a target or keeps the angle,
 * → OnFireWeapon, which shoots. Damage flows OnHit → ProcessDamage → OnDamage → ReduceHp, and the
 * death time set in OnDie is polled by CheckDie to call Revive.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Player-side actor on top of LFActor. The same class serves the local player, remote players and
/// AI-driven players; SetGameObject's role branch picks the controller that separates them.
/// </summary>
public class LFPlayer : LFActor
{
    /// <summary>
    /// 현재 Fire정보
    /// </summary>
    protected bool currentFireSemiAuto;

    /// <summary>
    /// 캐릭터 AttackRange
    /// </summary>
    protected int attackRange;

    /// <summary>
    /// 캐릭터 aim
    /// </summary>
    [SerializeField]
    protected LFPlayerAim aim;

    /// <summary>
    /// 방안에서 캐릭터 Idx
    /// </summary>
    [SerializeField]
    protected int slotIndex;
    /// <summary>
    /// 방안에 캐릭터 Idx
    /// </summary>
    public int SlotIndex { get { return slotIndex; } set { slotIndex = value; } }
    /// <summary>
    /// 콤보어택 정보
    /// </summary>
    public ComboAttack comboAttack;
    /// <summary>
    /// 종족 정보
    /// </summary>
    public LFDBrace raceData;
    /// <summary>
    /// 코스튬 정보
    /// </summary>
    public LFDBcostume costumeData;
    /// <summary>
    /// 차지 정보
    /// </summary>
    public LFDBcharge chargeData;
    /// <summary>
    /// 종족 명
    /// </summary>
    public string raceName;
    /// <summary>
    /// 회전 값
    /// </summary>
    public override float CurrentRotation{
        // When inverse view is enabled in system info and active in this game, the reported
        // rotation is flipped by 180 and wrapped with modulo 360. For example, a stored 270 reads
        // as 90 and a stored 10 reads as 190.
        get{
            if(LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView){
                return (base.CurrentRotation + 180f) % 360f;
            }
            return base.CurrentRotation;
        }
        // The setter writes the given value to the base without flipping it. So with inverse view
        // on, setting 10 and reading it back yields 190.
        set{
            float v = this.CurrentRotation;
            float tv = value;
            base.CurrentRotation = value;
        }
    }

    /// <summary>
    /// AttackCancel 체크
    /// </summary>
    public int attackCancelCount = 0;

    /// <summary>
    /// 차지어택
    /// </summary>
    public float chargeDelay;
    /// <summary>
    /// Charge timings in seconds, converted from the milliseconds in chargeData by SetData.
    /// chargeTime is returned by GetChargeMaxTime and chargeMove by GetChargeMoveSpeed.
    /// </summary>
    public float chargeTime;
    public float chargeMove;
    /// <summary>
    /// Written by OnChargeAttack with its y forced to 0, so it always lies on the ground plane.
    /// </summary>
    public Vector3 chargeAttackReleasePos = Vector3.zero;

    // 방향 체크용
    private float runMaintainAngle;

    /// <summary>
    /// 코스튬 레벨
    /// </summary>
    public int mCostumeLevel;

    /// <summary>
    /// 코스튬 성급
    /// </summary>
    public int mGrade;

    /// <summary>
    /// 캐릭터 레벨
    /// </summary>
    public int mCharLevel;

    /// <summary>
    /// 리잔시간계산
    /// </summary>
    protected float mReviveTime = 0;

    /// <summary>
    /// Default revive cooldowns in seconds, one per game mode. Init overwrites all four from master
    /// data, and OnDie adds the one matching the current mode to Time.time to get mReviveTime.
    /// </summary>
    protected float SURVIVAL_REVIVE_COOL_TIME = 5;
    protected float TEAMBATTLE_REVIVE_COOL_TIME = 10;
    protected float SQUAD_REVIVE_COOL_TIME = 10;
    protected float STROY_REVIVE_COOL_TIME = 5;

    /// <summary>
    /// 포톤 ID
    /// </summary>
    public int photonPlayerID = -1;

    /// <summary>
    /// 슬립모드 ( 히프 관전모드) 
    /// </summary>
    protected bool sleepModeFlag = false;

    /// <summary>
    /// 본인 음원 수신위치 변경용
    /// </summary>
    protected GameObject audioListenerObj;

    /// <summary>
    /// 예약된 공격 정보
    /// </summary>
    protected int reservedComboValue;
    /// <summary>
    /// Stored by OnComboFire and read by the parameterless Fire. A negative combo there becomes
    /// reservedComboValue + 1, and reservedAngleValue is the aim angle used when no target is
    /// chosen.
    /// </summary>
    protected float reservedAngleValue;

    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="costumeCode"></param>
    public override void Init(string costumeCode)
    {
        // The player is registered with the actor manager before any table data is loaded or any
        // component is set up.
        LFGameManager.Instance.ActorManager.AddPlayer(this);

        sleepModeFlag = false;

        this.type = ActorType.Player;
        this.isAI = false;
        this.SlotIndex = 0;

        // Master data stores revivedelay in milliseconds, so multiplying by 0.001 gives seconds.
        // For example, 10000 becomes 10.
        TEAMBATTLE_REVIVE_COOL_TIME = (LFMasterData.Instance.teambattleData["teambattle_01"].revivedelay) * 0.001f;
        SQUAD_REVIVE_COOL_TIME = (LFMasterData.Instance.squadData["squad_01"].revivedelay) * 0.001f;
        SURVIVAL_REVIVE_COOL_TIME = LFMasterData.Instance.survivalData["survival_01"].revivedelay * 0.001f;
        STROY_REVIVE_COOL_TIME = LFMasterData.Instance.storyData["storyl_01"].revivedelay * 0.001f;

        // In a synced creation, the slot, view id, ownership and uuid all come from the Photon
        // owner and its custom properties. Otherwise a local id is taken from the shared counter,
        // and this client owns the player.
        if (LFGameManager.IsCreateObjectWithSync())
        {
            // 슬롯 인덱스
            if (this.photonView.owner.HasProperty("slotindex"))
            {
                // The slot stays 0 when the owner has no slotindex property.
                this.SlotIndex = this.photonView.owner.GetProperty < int>("slotindex");
            }

            // view id
            playerID = this.photonView.viewID;
            // 내캐릭터인지
            IsMine = this.photonView.isMine;
            // uuid
            uuid = this.photonView.owner.GetProperty < string>("uuid");

            // enemy, 내 팀인지
            LFGameManager.Instance.Rule.SetTeam(this, false);
        }
        else
        {
            // playerID takes the counter's value before it is advanced twice, so consecutive local
            // players get ids two apart, for example 5 and then 7.
            playerID = LFActor.curglobalid++;
            LFActor.curglobalid++;                          // 코마다 타겟을 못 잡아서, 임시로 +1 해줌
            this.SlotIndex = 0;
            this.IsMine = true;

            // enemy, 내 팀인지
            LFGameManager.Instance.Rule.SetTeam(this, true);
        }

        // 방안에 없으면 photon viewid를 넣어준다.
        if (PhotonNetwork.inRoom == false)
            this.photonView.viewID = this.ID;

        // 공통
        InitCommon(costumeCode, false);

        
        // An agent that was already assigned is kept; only an empty field is filled from this
        // GameObject.
        if (this.navMeshAgent == null)
        {
            this.navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        }

        // The collider is sized only the first time hitCollider is empty. Race sizes are divided
        // by 1000: width 600 and height 400 give a 0.6 × 1000 × 0.4 box whose center is shifted
        // 0.14 along z (0.4 × 0.35). The y size is fixed at 1000 whatever the race data says.
        if (this.hitCollider == null)
        {
            this.hitCollider = GetComponent<BoxCollider>();
            float width = raceData.colider_width * 0.001f;
            float height = raceData.colider_height * 0.001f;
            hitCollider.size = new Vector3(width, 1000f, height);
            hitCollider.center = new Vector3(0f, 0f, height * 0.35f);
        }

        // Order matters here. SetGameObject attaches the controller that SetNavAgent reads through
        // GetController, and SetSpawn positions the object before the agent is switched on.
        SetGameObject();
        // 스폰
        SetSpawn(false);
        // 월드 에이젼트
        SetNavAgent();

        // A locally created player inside a room takes the local nickname, and the tutorial uses a
        // localized string. Otherwise the owner's nickname is used, or Guest outside a room.
        if (LFGameManager.IsCreateObjectWithSync() == false && PhotonNetwork.inRoom)
        {
            userName = PhotonNetwork.player.NickName;
        }
        else if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Tutorial)
        {
            userName = LFMasterData.GetString("lu_train_nm");
        }
        else
        {
            userName =  PhotonNetwork.inRoom ? this.photonView.owner.NickName : "Guest";
        }
        
        // Synced players pass their real ownership flag to the name view, while a local creation
        // always passes true.
        if (LFGameManager.IsCreateObjectWithSync()) {
            this.GetView<LFActor3DView>().SetName(this.photonView.isMine, userName, this.team);
        } else {
            this.GetView<LFActor3DView>().SetName(true, userName, this.team);
        }
        // 레이스 오류로 인해서 변경함
        runMaintainAngle = LFMasterData.Instance.GetConfigDataToFloat("RUN_MAINTAIN_ANGLE");

        // OnDestroy removes this subscription. Calling Init again on the same object would
        // subscribe OnGameStart a second time.
        LFGameManager.Instance.onGameStart += this.OnGameStart;

        // The rotation is reset last, through the overriding setter, so the stored base value
        // becomes 0.
        this.CurrentRotation = 0f;
    }

    
    /// <summary>
    /// The base cleanup runs first, and only then is the game-start handler detached.
    /// </summary>
    protected override void OnDestroy() {
        base.OnDestroy();

        // The null check covers the case where the game manager instance is already gone.
        if (LFGameManager.Instance != null) {
            LFGameManager.Instance.onGameStart -= this.OnGameStart;
        }
    }

    /// <summary>
    /// Runs on the game manager's onGameStart event and calls SetSkillInitValue on the skill
    /// component that SetWeapon attached.
    /// </summary>
    private void OnGameStart() {
        this.skill.SetSkillInitValue();
    }

    /// <summary>
    /// 초기화 공동
    /// </summary>
    /// <param name="costumeCode"></param>
    protected virtual void InitCommon(string costumeCode, bool isai, bool recreate = false)
    {
        // An unknown costume or race code logs an error and returns early. That skips base.Init,
        // the status effect manager setup and SetData.
        if (LFMasterData.Instance.costumeData.ContainsKey(costumeCode) == false)
        {
            Debug.LogError("Create Player Error, costumeCode error " + costumeCode);
            return;
        }

        this.costumeData = LFMasterData.Instance.costumeData[costumeCode];
        // The charge row is looked up with the costume's chargecode lowercased.
        this.chargeData = LFMasterData.Instance.chargeData[this.costumeData.chargecode.ToLower()];
        if (LFMasterData.Instance.raceData.ContainsKey(this.costumeData.racecode) == false)
        {
            Debug.LogError("Create Player Error, racecode error " + this.costumeData.racecode);
            return;
        }

        this.raceData = LFMasterData.Instance.raceData[this.costumeData.racecode];
        this.raceName = LFMasterData.Instance.GetRaceName(this.costumeData.racecode);

        // 기본 액터 초기화
        base.Init(costumeCode);
        
        // Levels start at 1 and the grade at the costume's birth grade. SetData, GetDamage and
        // ProcessDamage read these values.
        this.mCostumeLevel = 1;
        this.mCharLevel = 1;
        this.mGrade = this.costumeData.borngrade;

        this.lastAttackTime = 0;

        // The manager is fetched or added on this transform and given the race flags before its
        // Init. Its status-change delegate is routed to OnChangeStatus. SetData comes last because
        // it asks the manager for max HP.
        statusEffectManager = Util.GetOrAddComponent<LFPlayerStatusEffectManager>(this.transform);

        SetPlayerStatusEffectData();
        statusEffectManager.Init(this);
        statusEffectManager.RegistOnChangedPlayerStatusDelegate(OnChangeStatus);
        SetData(costumeCode);
    }

    /// <summary>
    /// 캐릭터 변경
    /// </summary>
    /// <param name="costumecode"></param>
    public virtual void ChangeType(string costumecode)
    {
        // Switches character type in place. It clears centerTransform, reloads the data rows,
        // tells the view, rebuilds the effect flags and reruns SetData. SetData in turn rebuilds
        // the weapons and skill and refills HP to the new maximum.
        this.centerTransform = null;   // 리셋

        this.actorCostumeCode = costumecode;

        this.mCostumeLevel = 1;
        this.mCharLevel = 1;
        this.mGrade = LFMasterData.Instance.GetCostumeGrade(costumecode);

        this.costumeData = LFMasterData.Instance.costumeData[this.actorCostumeCode];
        this.raceData = LFMasterData.Instance.raceData[this.costumeData.racecode];
        this.raceName = LFMasterData.Instance.GetRaceName(this.costumeData.racecode);
        this.chargeData = LFMasterData.Instance.chargeData[costumeData.chargecode];

        this.View.OnChangeType(this);
        // 이펙트 초기화
        SetPlayerStatusEffectData();
        statusEffectManager.Init(this);
        statusEffectManager.RegistOnChangedPlayerStatusDelegate(OnChangeStatus);

        SetData(costumecode);
    }

    /// <summary>
    /// 코스튬 변경
    /// </summary>
    /// <param name="costumeCode"></param>
    public void ChangeCostumeData(string costumeCode)
    {
        // Only swaps the costume, race and race-name data. Unlike ChangeType, it leaves the view,
        // weapons, status effects, HP and speed as they were.
        this.costumeData = LFMasterData.Instance.costumeData[costumeCode];
        this.raceData = LFMasterData.Instance.raceData[this.costumeData.racecode];
        this.raceName = LFMasterData.Instance.GetRaceName(this.costumeData.racecode);
    }

    #region [ world ]

    /// <summary>
    /// 네비게이션 설정
    /// </summary>
    public void SetNavAgent()
    {
        // The agent is always disabled first and re-enabled only on the owning process.
        // updateRotation is then turned off, so the agent does not rotate the transform; facing is
        // left to CurrentRotation.
        GetController<LFActorController>().agent.enabled = false;
        if (IsProcessIsMine() && GetController<LFActorController>().agent != null)
        {
            GetController<LFActorController>().agent.enabled = true;
        }
        GetController<LFActorController>().agent.updateRotation = false;
    }
    /// <summary>
    /// 포지션 설정
    /// </summary>
    /// <param name="pos"></param>
    public void SetPos(Vector3 pos)
    {
        // Uses the same enable rule as SetNavAgent, then Warp places the agent at pos.
        GetController<LFActorController>().agent.enabled = false;
        if (IsProcessIsMine() && GetController<LFActorController>().agent != null)
        {
            GetController<LFActorController>().agent.enabled = true;
        }
        GetController<LFActorController>().agent.Warp(pos);
    }
    #endregion

    #region [ method ]

    /// <summary>
    /// 게임 오브젝트 설정
    /// </summary>
    /// <param name="isai"></param>
    protected void SetGameObject(bool isai = false)
    {
        // The tag, name and controller depend on role. An AI gets an AI controller when this
        // process owns it and a network controller otherwise. The local player gets the input
        // controller and the audio listener. Any other player gets a network controller.
        if (isai)
        {
            // AI
            gameObject.tag = "AIPlayer";
            gameObject.name = "AIPlayer" + this.SlotIndex.ToString();

            if (this.IsProcessIsMine())
            {
                SetController(gameObject.AddComponent<LFAIController>());
            }
            else
            {
                SetController(gameObject.AddComponent<LFNetworkPlayerController>());
            }
        }
        else if (this.IsMine)
        {
            // 자기 캐릭터
            gameObject.tag = "MyPlayer";
            gameObject.name = "MyPlayer";

            // The camera follower is asked to find the player only after the tag and name are set
            // to MyPlayer.
            LFCameraFollow2D cameraObj = GameObject.FindObjectOfType<LFCameraFollow2D>();
            cameraObj.TryToFindMyPlayer();

            SetController(gameObject.AddComponent<LFInputController>());

            // 오디오 리스너
            Camera.main.GetComponent<AudioListener>().enabled = false;
            // The main camera's listener is switched off and replaced by a new listener object
            // parented to the player. UpdateLogic keeps that object at the player's x and z with y
            // at 0.
            this.audioListenerObj = new GameObject();
            this.audioListenerObj.AddComponent<AudioListener>();
            this.audioListenerObj.transform.SetParent(this.transform);

            // Under inverse view, the listener object is turned 180 degrees around y.
            if (LFGameManager.Instance.isInverseView)
            {
                this.audioListenerObj.transform.localEulerAngles = Vector3.up * 180f;
            }
        }
        else
        {
            gameObject.tag = "OtherPlayer";
            gameObject.name = "OtherPlayer" + this.SlotIndex.ToString();

            // 다른 캐릭터
            SetController(gameObject.AddComponent<LFNetworkPlayerController>());
        }
    }

    /// <summary>
    /// 스폰 처리
    /// </summary>
    /// <param name="bRevive">부활여부</param>
    protected void SetSpawn(bool bRevive = false)
    {
        // Spawning does nothing when no current map exists.
        LFMapComponent map = LFGameManager.Instance.curMap;
        if (!map)
            return;

        // 깃발 뺏겼는지 체크
        if (LFGameManager.Instance.Rule.HasFlagPlayer(this))
        {
            // This only logs; spawning continues even if the rule still reports this player as
            // holding a flag.
            Debug.LogError("Die But Not Drop Flag" + name);
        }

        // The object is deactivated and its agent disabled while the position is set, then the
        // object is reactivated. The agent is re-enabled only on the owning process.
        gameObject.SetActive(false);

        if (this.navMeshAgent != null) {
            navMeshAgent.enabled = false;
        }

        LFMapTrigger triggerItem = null;


        // Without a rule, the map's spawn for this slot is used. Otherwise the rule chooses the
        // spawn from the revive flag, slot and team.
        if (LFGameManager.Instance.Rule == null) {

            triggerItem = map.GetPlayerSpawn(this.SlotIndex);
        }
        else
        {
            triggerItem = LFGameManager.Instance.Rule.GetSpawn(bRevive, this.SlotIndex, this.team);
        }

        // With no spawn trigger, a first spawn goes to the origin, while a revive keeps the
        // current position. When a trigger exists, its x and z are used and the height is set to
        // 0.
        if (triggerItem == null) {
            if (!bRevive) {
                transform.position = new Vector3(0f, 0f, 0f);
            }
        } else {
            transform.position = new Vector3(triggerItem.transform.position.x, 0f, triggerItem.transform.position.z);
        }

        gameObject.SetActive(true);

        if (IsProcessIsMine() && this.navMeshAgent != null) {
            this.navMeshAgent.enabled = true;
        }

        // A revived player gets the Revive effect for 2 seconds.
        if (bRevive) {
            statusEffectManager.GetEffect(PlayerEffect.Revive, 2f);
        }
    }

    /// <summary>
    /// 데이터 설정
    /// </summary>
    /// <param name="type"></param>
    private void SetData(string type)
    {
        // All three combo delay slots use atk_1_delay divided by 1000. For example, 500 gives 0.5
        // seconds for each slot. OnComboFire is passed in as the combo callback.
        this.comboAttack = new ComboAttack(this, new float[] { (raceData.atk_1_delay * 0.001f), (raceData.atk_1_delay * 0.001f), (raceData.atk_1_delay * 0.001f) }, OnComboFire);
        // The maximum HP lookup uses the current level and birth grade with costume level 1. The
        // status effect manager can adjust the result, and HP is then filled to that maximum.
        this.MaxHp = this.statusEffectManager.GetMaxHp(LFMasterData.Instance.GetHp(raceData.racecode, this.mCharLevel, costumeData.costumecode, 1, costumeData.borngrade));
        SetHp(this.MaxHp);
        // Offline and AI players are held at level 1 and birth grade. This runs after the HP
        // lookup, so it affects only the speed lookup and later damage lookups.
        if (PhotonNetwork.inRoom == false || isAI == true)
        {
            this.mCharLevel = 1;
            this.mCostumeLevel = 1;
            this.mGrade = costumeData.borngrade;
        }
        Debug.Log(raceData.racecode + " : " + actorCostumeCode + " : " + this.mGrade);
        this.Speed = LFMasterData.Instance.GetMoveVal(raceData.racecode, actorCostumeCode, this.mGrade);

        // The movingshotTest system flag turns off attack dashing.
        if (LFDataManager.systemInfo.movingshotTest)
        {
            this.attackDashPlayer = false;
        }
        
        this.attackCancelCount = 0;
        // Attack and charge timings are stored in seconds from table milliseconds. For example,
        // charge_time 1500 gives chargeTime 1.5.
        this.attackDelay = raceData.atk_1_delay * 0.001f;
        this.chargeTime = chargeData.charge_time * 0.001f;
        this.chargeMove = chargeData.charge_mov * 0.001f;
        this.chargeDelay = chargeData.charge_delay * 0.001f;
        // Weapons and skill are rebuilt last, once raceName and the timings are in place.
        this.SetWeapon();
    }

    /// <summary>
    /// 공격시 움직임을 허용
    /// </summary>
    /// <returns>The attack dash player.</returns>
    /// <param name="comboCount">Combo count.</param>
    public override bool IsAttackDashPlayer(int comboCount)
    {
        // Players never allow movement during an attack, whatever the combo count.
        return false;
    }

    /// <summary>
    /// Clears the effect flags, then sets race-specific ones. lu gets canSeeInvisible and my gets
    /// ayaImmunization; the other listed races add nothing. Callers must set raceName first.
    /// </summary>
    private void SetPlayerStatusEffectData()
    {
        playerStatusEffectData.Clear();

        switch (raceName) {
            
            case "lu":
                playerStatusEffectData.canSeeInvisible = true;                
                break;
            case "my":
                playerStatusEffectData.ayaImmunization = true;
                break;
            case "pp":
                break;
            case "pl":
                break;
            case "gi":
                break;
            
            case "kg":
                break;
        }

    }
    /// <summary>
    /// 무기 설정
    /// </summary>
    public override void SetWeapon()
    {
        // Every existing weapon component is destroyed first, so repeated calls from SetData and
        // OnRevive do not stack weapons. The method then adds three weapons of the race's type and
        // gets or adds the race's skill component.
        LFActor3DView view3D = this.View as LFActor3DView;
        LFWeaponBase[] weaponComp = GetComponents<LFWeaponBase>();
        for (int i = 0; i < weaponComp.Length; i++)
        {
            Destroy(weaponComp[i]);
        }

        this.weaponComponent = new LFWeaponBase[3];
        switch (raceName)
        {
            case "lu":
                this.weaponComponent[0] = this.gameObject.AddComponent<LFWeaponLIU>();
                this.weaponComponent[1] = this.gameObject.AddComponent<LFWeaponLIU>();
                this.weaponComponent[2] = this.gameObject.AddComponent<LFWeaponLIU>();
                this.skill = Util.GetOrAddComponent<LFSkillLIU>(this.gameObject);
                break;
            case "kg":
                this.weaponComponent[0] = this.gameObject.AddComponent<LFWeaponKG>();
                this.weaponComponent[1] = this.gameObject.AddComponent<LFWeaponKG>();
                this.weaponComponent[2] = this.gameObject.AddComponent<LFWeaponKG>();
                this.skill = Util.GetOrAddComponent<LFSkillKUGA>(this.gameObject);
                break;
            case "pp":
                this.weaponComponent[0] = this.gameObject.AddComponent<LFWeaponPOPO>();
                this.weaponComponent[1] = this.gameObject.AddComponent<LFWeaponPOPO>();
                this.weaponComponent[2] = this.gameObject.AddComponent<LFWeaponPOPO>();
                this.skill = Util.GetOrAddComponent<LFSkillPOPO>(this.gameObject);
                break;
            case "pl":
                this.weaponComponent[0] = this.gameObject.AddComponent<LFWeaponPALA>();
                this.weaponComponent[1] = this.gameObject.AddComponent<LFWeaponPALA>();
                this.weaponComponent[2] = this.gameObject.AddComponent<LFWeaponPALA>();
                this.skill = Util.GetOrAddComponent<LFSkillPALA>(this.gameObject);
                break;
            case "gi":
                this.weaponComponent[0] = this.gameObject.AddComponent<LFWeaponGUY>();
                this.weaponComponent[1] = this.gameObject.AddComponent<LFWeaponGUY>();
                this.weaponComponent[2] = this.gameObject.AddComponent<LFWeaponGUY>();
                this.skill = Util.GetOrAddComponent<LFSkillGUY>(this.gameObject);
                break;
            case "my":
                this.weaponComponent[0] = this.gameObject.AddComponent<LFWeaponMIYO>();
                this.weaponComponent[1] = this.gameObject.AddComponent<LFWeaponMIYO>();
                this.weaponComponent[2] = this.gameObject.AddComponent<LFWeaponMIYO>();
                this.skill = Util.GetOrAddComponent<LFSkillMIYO>(this.gameObject);
                break;
            case "lk":
                this.weaponComponent[0] = this.gameObject.AddComponent<LFWeaponLONKY>();
                this.weaponComponent[1] = this.gameObject.AddComponent<LFWeaponLONKY>();
                this.weaponComponent[2] = this.gameObject.AddComponent<LFWeaponLONKY>();
                this.skill = Util.GetOrAddComponent<LFSkillLONKY>(this.gameObject);
                break;

            case "cg":
                this.weaponComponent[0] = this.gameObject.AddComponent<LFWeaponBD>();
                this.weaponComponent[1] = this.gameObject.AddComponent<LFWeaponBD>();
                this.weaponComponent[2] = this.gameObject.AddComponent<LFWeaponBD>();
                this.skill = Util.GetOrAddComponent<LFSkillBD>(this.gameObject);
                break;
        }


        // Each slot is set up as a projectile weapon with its own index, 0 to 2. Fire and
        // OnFireWeapon index this array with a one-based combo minus 1, so their combo runs from 1
        // to 3.
        for (int i = 0; i < 3; i++)
        {
            this.weaponComponent[i].SetWeapon(LFWeaponBase.WeaponType.Projectile, this, i);
        }
    }

    /// <summary>
    /// 콤보 공격이 발생할 때
    /// </summary>
    /// <param name="combo"></param>
    /// <param name="angle"></param>
    public override void OnComboFire(int combo, float angle)
    {
        // Stores the combo and angle for the next Fire call. An owned attack drops the team battle
        // flag. Any active invisibility or ice effect is cancelled, because attacking ends them.
        base.OnComboFire(combo, angle);
        this.reservedComboValue = combo;
        this.reservedAngleValue = angle;
        if(IsProcessIsMine())
        {
            DropTeamBattleFlag();
        }

        LFPlayerEffectInvisible invisible = statusEffectManager.HasEffect<LFPlayerEffectInvisible>() as LFPlayerEffectInvisible;
		if ( invisible )
		{
			invisible.CancelEffect();
		}

		LFPlayerEffectIce ice = statusEffectManager.HasEffect<LFPlayerEffectIce>() as LFPlayerEffectIce;
		if ( ice )
		{
			ice.CancelEffect();
		}
	}

	/// <summary>
	/// 불렛 공격
	/// </summary>
	/// <param name="combo"></param>
	public override void Fire( int combo = -1 )
	{
		// The default of -1 turns OnComboFire's zero-based combo into a one-based weapon slot. For
		// example, OnAttack reserves 0, so Fire() shoots with weaponComponent[0].
		if ( combo < 0 )
		{
			combo = this.reservedComboValue + 1;
		}

		float angle = Fire( combo, this.reservedAngleValue );

        if (IsProcessIsMine())
        {
            // The owner broadcasts the final angle together with the zero-based
            // reservedComboValue, not the one-based combo, and its current Damage.
            Singleton<LFNetworkManager>.Instance.SendPlayerAttackAngle((this.photonView.viewID), angle, this.reservedComboValue, this.Damage);
        }
    }
    /// <summary>
    /// 제련소 파이어
    /// </summary>
    /// <param name="param"></param>
    public override void OnFireWeapon(int param)
    {
        // param is one-based, so slot 1 is weaponComponent[0]. On the owning process, the shot
        // rotation is sent and the attack-cancel window is taken from that weapon before the shot.
        if(this.weaponComponent[param - 1] == null)
        {
            return;
        }
        this.weaponComponent[param - 1].SetDirection(this.CurrentRotation);
        if(IsProcessIsMine())
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerShootRotation((this.photonView.viewID), param, this.CurrentRotation);
            statusEffectManager.SetAttackCancel(this.weaponComponent[param - 1].GetAttackCancelDelay(param));
        }

        LFWeaponBase wc = this.weaponComponent[param - 1];
        wc.Shoot(param);
    }

    /// <summary>
    /// Sets CurrentRotation from the given angle and shoots. It sends nothing and sets no
    /// attack-cancel window.
    /// </summary>
    public override void OnFireWeapon(int combo, float angle) {
        if (this.weaponComponent[combo - 1] == null) {
            return;
        }

        Vector3 position = transform.position;

        this.CurrentRotation = angle;

        LFWeaponBase wc = this.weaponComponent[combo - 1];
        wc.Shoot(combo);
    }

    /// <summary>
    /// 공격 종료
    /// </summary>
    /// <param name="param"></param>
    public override void OnFireWeaponFinish(int param)
    {
        // Clears the target highlight. On the owner, it also resets the attack-cancel window set
        // in OnFireWeapon.
        if( this.currentFireTarget != null )
        {
            this.currentFireTarget.View.OnFireTarget( false );
            this.currentFireTarget = null;
        }

        if(IsProcessIsMine())
        {
            statusEffectManager.ResetAttackCancel();
        }
    }
    /// <summary>
    /// 불
    /// </summary>
    /// <param name="combo"></param>
    /// <param name="angle"></param>
    private float Fire( int combo, float angle )
	{
        // 본인캐릭터고, 자동타켓팅 인경우만 적용하고, 일반공격에서만 적용
		return Fire(
			combo
			, angle
			, IsProcessIsMine() && LFDataManager.systemInfo.AutoTarget && combo != 3
			? CheckSemiAuto2()
			: null );
	}

	/// <summary>
	/// 불
	/// </summary>
	/// <param name="combo"></param>
	/// <param name="angle"></param>
	public float Fire( int combo, float angle, LFActor target )
	{
        
		// Returns the angle actually used, or the input angle unchanged when the slot is empty.
		if( this.weaponComponent[combo-1] == null )
		{
			return angle;
		}

		Vector3 originPos = this.transform.position;
		LFWeaponBase wc = this.weaponComponent[combo-1];
		Vector3 direction;

		// With a target, the angle is the flat x-z direction toward it. A target 3 units along +x
		// and 3 along +z gives the normalized vector (0.707, 0.707), which Util.Vector2ToDegree
		// converts to an angle. CurrentRotation is not touched in this branch.
		if( target != null )
		{
            // Any earlier highlight is cleared before the new target is stored, and the new target
            // is highlighted only while it is not dead.
            if (this.currentFireTarget != null)
            {
                this.currentFireTarget.View.OnFireTarget(false);
                this.currentFireTarget = null;
            }

            this.currentFireTarget = target;
			
			direction = (new Vector3(target.transform.position.x, 0f, target.transform.position.z) - new Vector3(originPos.x, 0f, originPos.z)).normalized;
			angle = Util.Vector2ToDegree(new Vector2(direction.x, direction.z));

            this.currentFireSemiAuto = true;

			if( this.currentFireTarget != null && this.currentFireTarget.statusEffectManager.CurrentDie() == false )
			{
				this.currentFireTarget.View.OnFireTarget( true );
			}
		
		}
		else
		{
			// Without a target, the previous highlight is dropped, and the given angle is used and
			// also written to CurrentRotation.
			if(this.currentFireTarget != null)
			{
				this.currentFireTarget.View.OnFireTarget(false);
				this.currentFireTarget = null;
			}
			         
			this.CurrentRotation = angle;
			direction = Util.DegreeToVector2(angle);

            this.currentFireSemiAuto = false;
		}

        // Whichever branch ran, the weapon is aimed at the chosen angle and any FireMove effect is
        // removed.
        this.weaponComponent[combo - 1].SetDirection(angle);
        statusEffectManager.RemoveEffect(PlayerEffect.FireMove);

		return angle;
	}

	/// <summary>
	/// 반자동 타겟 체크
	/// </summary>
	/// <returns></returns>
	protected virtual LFActor CheckSemiAuto2()
	{
		// Returns the nearest enemy within 10 units on the x-z plane, or null. A candidate must be
		// attackable under the rule, not in a transparency block, not invisible, and not behind a
		// blocking tile.
		List<LFActor> actors = LFGameManager.Instance.Rule.GetEnemyList();
		Vector3 firePos = this.transform.position;
		LFActor resultActor = null;
		float maxDist = float.MaxValue;

        foreach (LFActor item in actors)
        {
            // Destroyed entries are skipped before any component access.
            if (item == null || item.transform == null)
            {
                continue;
            }
            if (LFGameManager.Instance.Rule.IsAttackableTarget(this, item) == false)
            {
                continue;
            }
            if (item.statusEffectManager.inTransparencyBlock)
            {
                continue;
            }
            if (item.statusEffectManager.IsInvisible())
            {
                continue;
            }
            float collosionDist = float.MaxValue;
            float enemyDist = float.MaxValue;
            // A 3D ray of up to 10 units is cast toward the enemy. It records the nearest hit on a
            // DEFAULT-type tile and the hit distance on the enemy itself.
            RaycastHit[] hitList = Physics.RaycastAll(this.transform.position, (item.transform.position - this.transform.position).normalized, 10f);
            int count = hitList.Length;
            if (count > 0)
            {
                foreach (RaycastHit hit in hitList)
                {
                    LFTileSet tileComp = hit.collider.GetComponent<LFTileSet>();
                    if (tileComp && tileComp.blockType == LFTileSet.Type.DEFAULT)
                    {
                        if (collosionDist > hit.distance)
                        {
                            collosionDist = hit.distance;
                        }
                    }

                    LFActor actorComp = hit.collider.GetComponent<LFActor>();
                    if (actorComp && actorComp == item)
                    {
                        enemyDist = hit.distance;
                    }
                }
            }
            // The enemy is skipped when a blocking tile was hit nearer than the enemy. A tile at 4
            // and the enemy at 6 is skipped. If the ray never reached the enemy, enemyDist stays
            // at MaxValue, so any tile hit also skips it.
            if (collosionDist != float.MaxValue)
            {
                if (enemyDist > collosionDist)
                {
                    continue;
                }
            }

            // Vector2.Distance takes the x and z of each position, so height is ignored. A
            // distance must be under 10 and under the best so far to win; on a tie, the earlier
            // enemy in the list stays.
            float dist = Vector2.Distance(new Vector3(item.transform.position.x, item.transform.position.z), new Vector3(firePos.x, firePos.z));
            if (dist < 10f && dist < maxDist)
            {
                maxDist = dist;
                resultActor = item;
            }
        }

		return resultActor;
	}

	/// <summary>
	/// 공격 할 곳 조준
	/// </summary>
	public float AttackAutoTarget()
	{
        // Returns -10000 when no target qualifies, and otherwise the angle toward the target from
        // Util.Vector2ToDegree. Callers must test for -10000 before using the result as a
        // rotation.
        const float DEFAULT_ROTATION = -10000f;
        float rot = DEFAULT_ROTATION;

        LFActor target = CheckSemiAuto2();
        if (target)
        {
            Vector3 OriginPos = this.transform.position;
            Vector3 targetPos = (new Vector3(target.transform.position.x, 0f, target.transform.position.z) - new Vector3(OriginPos.x, 0f, OriginPos.z)).normalized;
            rot = Util.Vector2ToDegree(new Vector2(targetPos.x, targetPos.z));
        }

        return rot;
    }

    /// <summary>
    /// 거리 계산
    /// </summary>
    /// <param name="other"></param>
    private float GetDistance(MonoBehaviour other)
    {
        // Flat distance: x and z of both positions, with height ignored.
        return Vector2.Distance(new Vector2(other.transform.position.x, other.transform.position.z), new Vector2(transform.position.x, transform.position.z));
    }

    /// <summary>
    /// 에임모드 off Update에서만 사용
    /// </summary>
    public void SetAimActive(bool tf)
    {
        aim.gameObject.SetActive(false);
    }
    #endregion

    #region [ unity ]

    /// <summary>
    /// Update
    /// </summary>
    public override void UpdateLogic(float delta)
    {
        // The audio listener follows the player on every logic tick, even before the game starts;
        // everything after it waits for isGameStart.
        if (this.audioListenerObj)
        {
            this.audioListenerObj.transform.position = new Vector3(this.transform.position.x, 0f, this.transform.position.z);
        }

        if (LFGameManager.Instance.isGameStart == false)
        {
            return;
        }

        // Per tick, the order is: base logic, combo timer, status effects, input, death check,
        // then the skill's running state from IsRun.
        base.UpdateLogic(delta);

        this.comboAttack.Update(delta);
        statusEffectManager.UpdateLogic(delta);

        KeyCheck();

        CheckDie();

        if (this.skill != null)
        {
            this.skill.Running(this.statusEffectManager.IsRun());
        }
    }

    /// <summary>
    /// Revives once the owner is dead, the game is not over and Time.time has passed mReviveTime.
    /// For example, a survival death at 30 s with a 5 s cooldown revives at the first tick after 35
    /// s.
    /// </summary>
    protected virtual void CheckDie()
    {
        // 부활 가능
        if (statusEffectManager.CurrentDie() && IsProcessIsMine() && isGameOver == false && this.mReviveTime < Time.time)
        {
            Revive();
        }
    }
    #endregion

    #region [ other ]

    public override int GetDamage()
    {
		return LFMasterData.Instance.GetAttackVal( raceData.racecode, actorCostumeCode, this.mGrade, this.mCostumeLevel );
    }

    /// <summary>
    /// Scales base attack by a table rate where 100000 means 100 percent, because of the 0.001 and
    /// 0.01 factors. Base 200 with atk_1_dmg 150000 gives round(200 × 1.5) = 300. Combo 0 uses
    /// atk_1_dmg, combos 1 to 4 use stat_atk, and any other value gives 0.
    /// </summary>
    public override int GetDamage(int comboCount)
    {
        switch (comboCount)
        {
            case 0: return Mathf.RoundToInt(GetDamage() * (raceData.atk_1_dmg * 0.001f * 0.01f));
            case 1: return Mathf.RoundToInt(GetDamage() * (raceData.stat_atk * 0.001f * 0.01f));
            case 2: return Mathf.RoundToInt(GetDamage() * (raceData.stat_atk * 0.001f * 0.01f));
            case 3: return Mathf.RoundToInt(GetDamage() * (raceData.stat_atk * 0.001f * 0.01f));
            case 4: return Mathf.RoundToInt(GetDamage() * (raceData.stat_atk * 0.001f * 0.01f));
            default: return 0;
        }
    }
    /// <summary>
    /// 경직시간
    /// </summary>
    /// <param name="comboCount"></param>
    /// <returns></returns>
    public override float GetStiffeningTime(int comboCount)
    {
        // Combos 0 to 2 share sti_1_time divided by 1000, so 300 gives 0.3 s; other combos cause
        // no stiffening.
        switch (comboCount)
        {
            case 0: return raceData.sti_1_time * 0.001f;
            case 1: return raceData.sti_1_time * 0.001f;
            case 2: return raceData.sti_1_time * 0.001f;
            default: return 0f;
        }
    }

    /// <summary>
    /// bulletSpeed
    /// </summary>
    /// <returns></returns>
    public override float GetBulletSpeed(int comboCount)
    {
        // The same bullet speed applies to every combo: the table value divided by 1000.
        return raceData.atk_1_bullet_spd * 0.001f;
    }


    #endregion

    #region [ input ]
    /// <summary>
    /// 키입력 체크
    /// </summary>
    private void KeyCheck()
    {
        if (this.IsMine == false)
            return;
    }
    #endregion

    #region [ photon ]
    /// <summary>
    /// Entry point for network-instantiated players. Without a PhotonView it stops right after the
    /// base call. Otherwise it runs Init and then registers the player with the rule under the
    /// chosen costume code.
    /// </summary>
    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        // 플레이어
        base.OnPhotonInstantiate(info);

        PhotonView tempPV = GetComponent<PhotonView>();
        if (tempPV == null)
        {
            return;
        }

        // The costume falls back to gi_train and photonPlayerID to -1. Both are replaced only when
        // the sender in a room has a costumecode property.
        string costumeCode = "gi_train";
        this.photonPlayerID = -1;
        if (PhotonNetwork.inRoom && info.sender != null)
        {
            PhotonPlayer player = info.sender;
            if( player.HasProperty("costumecode") )
            {
                costumeCode = info.sender.GetProperty<string>("costumecode");
                this.photonPlayerID = player.ID;
            }
        }

        this.costumeData = LFMasterData.Instance.costumeData[costumeCode];
        Init(costumeCode);

        LFGameManager.Instance.Rule.RegistPlayer(this, costumeCode);

        if (info.sender != null)
        {
            Debug.Log(info.sender.ID);
        }
    }

    /// <summary>
    /// OnHit 자신이 공격 맞았을떄 처리(무기 버전)
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="weaponData">Weapon data.</param>
    public override void OnHit(LFActor other, LFWeaponData weaponData, bool trueDamage = false)
    {
        // The base receives trueDamage as false; the caller's flag reaches only the detailed
        // overload.
        base.OnHit(other, weaponData, false);
        OnHit(other, weaponData.baseDamage, weaponData.ccType, weaponData.ccDuring, null, trueDamage);        
    }

    /// <summary>
    /// OnHit 자신이 공격 맞았을떄 처리(내부 처리 버전)
    /// </summary>
    /// <param name="cc"></param>
    /// <param name="during"></param>
    public override void OnHit(LFActor other, int damage, PlayerStatus cc, float during, string opt = null, bool trueDamage = false, bool absorb = false)
    {
        // The invincible system flag protects only the local player here. Immunity effects and the
        // invincible flags then return before any damage, CC, network send or tally.
        if(LFDataManager.systemInfo.invincible && this.IsMine)
        {
            // 무적 타이밍에는 넉백 밀림 처리 안함.
            return;
        }

        // Either immutability effect, or either invincible flag in the combined effect data, makes
        // the hit do nothing at all.
        if ( statusEffectManager.HasEffect<LFPlayerEffectImmutability>()
			|| statusEffectManager.HasEffect<LFPlayerEffectImmutabilityPALA>()
			|| statusEffectManager.totalEffectData.invinclible
			|| statusEffectManager.totalEffectData.invinclibleAndNonTarget )
		{
            return;
        }

        // The unmodified amount is kept so trueDamage can restore it after all adjustments.
        int rawDamage = damage;

        // 무기 데미지 처리
        base.OnHit(other, damage, cc, during);

        // The attacker's effects adjust the damage before avoid and critical are rolled, and Aya
        // attacks are never avoided.
        other.statusEffectManager.GetAttackerDamage(ref damage);

        bool isAvoid = Avoid(other);
        bool isCritical = Critical(other);
        if (cc == PlayerStatus.Aya)
        {
            isAvoid = false;
        }
        // 회피
        if (isAvoid)
        {
            // An avoided hit deals 0 and skips defense, CC and options, but is still sent and
            // reported.
            damage = 0;
        }
        else
        {
            // Damage
            ProcessDamage(ref damage, isCritical);

            // A critical stiffening lasts 0.5 s longer, so 1.0 becomes 1.5.
            if (isCritical && cc == PlayerStatus.Stiffening)
            {
                during += 0.5f;
            }

            // CC
            ProcessCC(other, cc, during);

            // opt
            ProcessOpt(opt);
        }

		// trueDamage puts back the raw amount after every adjustment, including an avoided 0. The
		// avoid flag is still sent as true in that case.
		if ( trueDamage )
		{
			damage = rawDamage;
		}

		OnSendDamage(other, damage, cc, during, opt, false, isAvoid, isCritical);

        // 해당 Actor 가 해야 할 작업 ( 데미지 작업, 그리고 CC 해)
        OnDamage(other, damage, isCritical, isAvoid, false);

        // Damage dealt is tallied for the attacker only on the attacker's own client.
        if (other.IsMine) {
            other.AddTotalValue(LFActor.TOTALVALUETYPE.ATTACK, damage);
        }

        if (absorb) {
            // Absorb heals the attacker by a share of the damage, with value_02 of 100000 meaning
            // 100 percent. 300 damage at 50000 gives 150. The result is then clamped to at least 1
            // and at most this player's remaining hp after OnDamage.
            int param = Mathf.RoundToInt(damage * other.skill.skillData.value_02 * 0.001f * 0.01f);
            param = Mathf.Max(1, Mathf.Min(param, this.hp));
            other.OnHeal(this, param);
        }
    }

    /// <summary>
    /// heal
    /// </summary>
    /// <param name="other"></param>
    /// <param name="weaponData"></param>
    public override void OnHeal(LFActor other, LFWeaponData weaponData)
    {
        // Runs the base heal, then the amount overload with the weapon's baseDamage as the heal.
        base.OnHeal(other, weaponData);
        OnHeal(other, weaponData.baseDamage);
    }

    /// <summary>
    /// heal
    /// </summary>
    public override void OnHeal(LFActor other, int recover)
    {
        base.OnHeal(other, recover);

        // The healer's attacker-side modifiers are applied to heals as well as to damage.
        other.statusEffectManager.GetAttackerDamage(ref recover);

        LFPlayer otherPlayer = other as LFPlayer;

        OnSendHeal(otherPlayer, recover);
        OnHealing(recover, other);

        // The HEAL tally is credited to the healer only on the healer's own client.
        if (other.IsMine) {
            otherPlayer.AddTotalValue(LFActor.TOTALVALUETYPE.HEAL, recover);
        }
    }

    public virtual void OnSendHeal(LFPlayer other, int recover)
    {
        // Nothing is sent, and no aggro is added, unless the healer allows network sends.
        if (!other.IsSendNetwork())
        {
            return;
        }

        Singleton<LFNetworkManager>.Instance.SendPlayerHeal(this.photonView.viewID, other.photonView.viewID, recover);
        AddHealAggro(recover, other);
    }

    /// <summary>
    /// Every living NPC on the other team whose sight covers this player gains aggro on the healer.
    /// The aggro equals the HP the heal can still restore: MaxHp 1000, Hp 950 and recover 100 give
    /// 50. It runs from OnSendHeal before HP rises and from OnHealing after, so the second call
    /// sees the raised Hp.
    /// </summary>
    protected void AddHealAggro(int recover, LFActor other)
    {
        if (other == null)
        {
            return;
        }

        List<LFActor> enemyNpcInMap = LFGameManager.Instance.Rule.OtherTeamList;
        for (int i = 0; i < enemyNpcInMap.Count; i++)
        {
            LFNpc npc = enemyNpcInMap[i] as LFNpc;

            if (npc == null)
            {
                continue;
            }

            if (npc.statusEffectManager.CurrentDie())
            {
                continue;
            }
            Vector3 distance = enemyNpcInMap[i].transform.position - this.transform.position;
            distance.y = 0;

            // Sight is compared as squared flat distance against sightSqr, because y was zeroed
            // above.
            if (distance.sqrMagnitude < npc.sightSqr)
            {
                int aggroCount = (this.MaxHp < this.Hp + recover) ? this.MaxHp - this.Hp : recover;
                if (aggroCount > 0)
                {
                    npc.aggroManager.AddAggro(other, aggroCount);
                }
            }
        }
    }

    /// <summary>
    /// Hp처리등 Damage 이후 실제 Damage 처리.
    /// </summary>
    /// <param name="attacker">Attacker.</param>
    /// <param name="damage">Damage.</param>
    /// <param name="isCritical">If set to <c>true</c> is critical.</param>
    /// <param name="isAvoid">If set to <c>true</c> is avoid.</param>
    /// <param name="isDashAttack">If set to <c>true</c> is dash attack.</param>
    public override void OnDamage(LFActor attacker, int damage, bool isCritical, bool isAvoid, bool isDashAttack)
    {
        // Unlike OnHit, this invincible check does not look at IsMine, so the flag skips damage
        // for every player on this client.
        if(LFDataManager.systemInfo.invincible)
        {
            // 무적 타이밍에는 데미지 처리 안함.
            return;
        }

        ReduceHp(damage, attacker);

        // Damage numbers appear only on the victim's or the attacker's own client.
        if( this.IsMine || attacker.IsMine )
        {
            this.GetView<LFActor3DView>().nameView.Damage(damage, isCritical, isAvoid, isDashAttack);
        }

        // The local player's scene is told of its own damage only when a UI scene exists.
        if (this.IsMine && LFGameManager.Instance.uiScene)
        {
            ((LFGameScene)LFGameManager.Instance.uiScene).OnDamagedMine(damage);
        }
    }

    /// <summary>
    /// 체력 회복 됐을때
    /// </summary>
    public override void OnHealing(int damage, LFActor other = null)
    {
        // HP rises first; the heal number shows on the target's or the healer's client, and aggro
        // is added afterward.
        IncreaseHp(damage, other);

        if (IsMine || (other != null && other.IsMine))
        {
            this.GetView<LFActor3DView>().nameView.Heal(damage);
        }

        AddHealAggro(damage, other);
        
    }

    /// <summary>
    /// NPC가 플레이어를 때렸을 때 처리 (spicial 중 fortester/bomber 사용)
    /// </summary>
    /// <param name="type"></param>
    /// <param name="damage"></param>
    public override void OnHitNonPlayer(NONPLAYERDAMAGETYPE type, int damage)
    {
        // A dead player ignores non-player damage. The master client in a room relays the damage
        // to the others.
        if (statusEffectManager.CurrentDie()) // 죽어있으면 패스
        {
            return;
        }

        // server recv 해야하니 체크한 곳에서 날림
        if (PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
        {
            Singleton<LFNetworkManager>.Instance.SendNonPlayerDamage((int)type, this.photonView.viewID, damage);
        }

        // A non-master client in a room stops here for BOMB damage. Bombs are therefore applied
        // locally only on the master or offline, while other types also apply on the receiving
        // client.
        if (type == NONPLAYERDAMAGETYPE.BOMB && PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
        {
            return;
        }

        OnDamageNonPlayer(type, damage);            
    }

    /// <summary>
    /// NPC가 플레이어를 때렸을 때 처리 (spicial 중 fortester/bomber 사용)
    /// OnDamage와 처리 대비 kill 로그 남기는 Index 등이 다름.
    /// 사용 상의 이점으로 처리하다 조금 달라져버려... 그냥 놔둠
    /// </summary>
    /// <param name="type"></param>
    /// <param name="damage"></param>
    public override void OnDamageNonPlayer(NONPLAYERDAMAGETYPE type, int damage)
	{
		// A dead player ignores the call, and ReduceHp runs without an attacker, so no player kill
		// is credited.
		if ( statusEffectManager.CurrentDie() )
		{
			return;
		}

		// hp 감소
		ReduceHp( damage, null );

		// Kill reports are sent only in a room and only when this hit killed the player. Bomb and
		// wall deaths use their own source tags, and the last argument is pa for AI and pp
		// otherwise.
		if ( IsProcessIsMine() || PhotonNetwork.isMasterClient )
		{
			// 데미지
			if ( PhotonNetwork.inRoom )
			{
				if ( type == NONPLAYERDAMAGETYPE.BOMB )
				{
					if ( statusEffectManager.CurrentDie() )
					{
						Singleton<LFNetworkManager>.Instance.SendServerPluginKill( string.Empty, "bomb", this.uuid, 0, isAI ? "pa" : "pp" );
					}
				}
				// 벽 관통시
				else if ( type == NONPLAYERDAMAGETYPE.WALL )
				{
					if ( statusEffectManager.CurrentDie() )
					{
						Singleton<LFNetworkManager>.Instance.SendServerPluginKill( string.Empty, "wall", this.uuid, 0, isAI ? "pa" : "pp" );
					}
				}
			}
		}

		// A bomb shows the damage number to the local player. On the owning process, it sets Air
		// for 1 s, removes FireMove and spawns the common hit effect.
		if ( type == NONPLAYERDAMAGETYPE.BOMB )
		{
			if ( this.IsMine )
			{
				this.GetView<LFActor3DView>().nameView.Damage( damage, false, false, false );
			}

			if ( IsProcessIsMine() )
			{
				// 넉백처리. 정직기를 띄우고 이펙트 삽입
				statusEffectManager.ApplyStatus( PlayerStatus.Air, 1f );
				statusEffectManager.RemoveEffect( PlayerEffect.FireMove );
				LFEffectResourceRoot eft = LFGameManager.EffectPrefabs.CreateEffectRes( "COMMON/eft_character_common_behit", this.transform.position, Vector3.zero, this.photonView.viewID, 2, true );
			}
		}
	}

	/// <summary>
	/// Applies a fixed 10000 damage with no attacker. On the owner or master in a room, it then
	/// reports a wall kill.
	/// </summary>
	public void OnDamageWall()
	{
		if ( statusEffectManager.CurrentDie() )
		{
			return;
		}

		ReduceHp( 10000, null );

		if ( IsProcessIsMine() || PhotonNetwork.isMasterClient )
		{
			if ( PhotonNetwork.inRoom )
			{
				Singleton<LFNetworkManager>.Instance.SendServerPluginKill( string.Empty, "wall", this.uuid, 0, isAI ? "pa" : "pp" );
			}
		}
	}

	/// <summary>
	/// 플레이어와 부딪혔을 때 ( pp 회피기 외 undercity 에서만 사용 )
	/// </summary>
	/// <param name="other"></param>
	/// <param name="angle"></param>
	public void OnPlayerPush( LFPlayer other, float angle )
	{
	   // Only the local player is pushed, and never while attacking.
	   if( this.IsMine )
		{
            if (statusEffectManager.IsAttacking())
            {
                return;
            }
            // The angle's unit vector is mapped with y onto world x and x onto world z before it
            // is passed to the controller.
            Vector2 direction = Util.DegreeToVector2(angle);
			Vector3 pushDir = new Vector3( direction.y, 0, direction.x );
			this.Controller.OnPlayerPush( pushDir * 1f );
		}
	}
	/// <summary>
	/// 강제 Idle Ani 변경용
	/// </summary>
	public override void ForceIdle()
    {
        View.ForceIdle();
    }

    protected override void ProcessDamage(ref int rawDamage, bool isCritical)
    {
        // Defender modifiers run first, then critical scaling, then defense. 100 damage with
        // criDamage 150000 becomes 150; a defRate of 200 then removes round(150 × 0.2) = 30,
        // leaving 120.
        statusEffectManager.GetDefenderDamage(ref rawDamage);

        int criDamage = LFMasterData.Instance.GetCriDamage(raceData.racecode, actorCostumeCode, this.mGrade, this.mCostumeLevel);
        
        if (isCritical)
        {
            // criDamage uses the same 100000-means-100-percent scale as the attack rates.
            float dmg = rawDamage * (criDamage * 0.001f) * 0.01f;
            rawDamage = Mathf.RoundToInt(dmg);
        }

        // defRate is divided by 1000, so 200 removes 20 percent of the damage after the critical
        // step.
        rawDamage = rawDamage - Mathf.RoundToInt(rawDamage * (LFMasterData.Instance.GetDefRate(raceData.racecode, actorCostumeCode, this.mGrade) * 0.001f));
    }

    /// <summary>
    /// state처리
    /// </summary>
    public override void OnDie()
    {
        // Returns if the player is already dead, so repeated calls have no effect.
        if (statusEffectManager.CurrentDie())
        {
            return;
        }

        base.OnDie();

        statusEffectManager.ApplyStatus(PlayerStatus.Die, 1f);
        statusEffectManager.AllEffectRemove();
        //  죽은 이후에 setDirection 하면 죽을 위치에 총알이 나가서 Clear
        ClearState();

        // 생존모드 스킬 강제 초기화
        if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Survival) {
            // In survival, the skill components are destroyed too. SetWeapon in OnRevive gets or
            // adds the race skill again.
            LFSkillBase[] skillComp = GetComponents<LFSkillBase>();
            for (int i = 0; i < skillComp.Length; i++) {
                Destroy(skillComp[i]);
            }
        }

        // Weapon components are destroyed on every death; OnRevive rebuilds them through
        // SetWeapon.
        LFWeaponBase[] weaponComp = GetComponents<LFWeaponBase>();
        for (int i = 0; i < weaponComp.Length; i++) {
            Destroy(weaponComp[i]);
        }

        DropTeamBattleFlag();

        // The local player clears its target highlight and gets a revive time for its mode. Other
        // modes leave mReviveTime unchanged.
        if (isMine)
        {
            // 내 캐릭이 죽었을 때 정리할 것
            if (currentFireTarget != null)
            {
                currentFireTarget.View.OnFireTarget(false);
                currentFireTarget = null;
            }

            // 부활 시간 설정
            if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Survival)
            {
                mReviveTime = Time.time + SURVIVAL_REVIVE_COOL_TIME;
            }
            else if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.TeamBattle)
            {
                mReviveTime = Time.time + TEAMBATTLE_REVIVE_COOL_TIME;
            }
            else if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
            {
                mReviveTime = Time.time + SQUAD_REVIVE_COOL_TIME;
            }
            else if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Story)
            {
                mReviveTime = Time.time + STROY_REVIVE_COOL_TIME;
            }

            // 내 캐릭터가 죽으면 자폭기 되돌림
            LFGameManager.Instance.SendMsgToCurrentScene("OnMyPlayerDie", null);
        }

        this.GetView<LFActor3DView>().nameView.ShowDie();
        // The rule decides whether this death ends the game. Only when it does not does the local
        // player send ShowCard.
        isGameOver = LFGameManager.Instance.Rule.DiePlayer(this);

        if (IsMine) {
            if (isGameOver == false) {
                SendShowId();
            }

            LFCameraFollow2D camComp = Camera.main.GetComponent<LFCameraFollow2D>();
            if (camComp) {
                camComp.StopSkillAnimation();
            }
        }

        // Game over zeroes mReviveTime and deactivates the actor. CheckDie also tests isGameOver,
        // so no revive follows.
        if (isGameOver) {
            mReviveTime = 0;
            isActive = false;
        }
    }

    /// <summary>
    /// Sends ShowCard with this actor's ID to the current scene; Revive sends HideCard for the
    /// local player.
    /// </summary>
    private void SendShowId()
    {
        LFGameManager.Instance.SendMsgToCurrentScene("ShowCard", this.ID);
    }

    /// <summary>
    /// A targeted attack resets the cancel counter, plays the view, stores the target and raises
    /// onAttackDelegate. It reserves no combo.
    /// </summary>
    public override void OnAttack(LFActor target)
    {
        base.OnAttack(target);

        this.View.OnAttack();

        this.attackTargetActor = target;
        attackCancelCount = 0;
        if (onAttackDelegate != null)
        {
            onAttackDelegate();
        }
    }

    /// <summary>
    /// Only a ChargeRush rush effect handles the attack; any other rush effect makes this a no-op.
    /// </summary>
    private void OnAttackByRush(float angle)
    {
        LFPlayerStatusEffectRushChargeRush rushChargeRush = statusEffectManager.GetStatusEffect(PlayerStatus.Rush) as LFPlayerStatusEffectRushChargeRush;
        if ( rushChargeRush == null )
        {
            return;
        }

        rushChargeRush.OnAttackByRush(angle);
    }

	/// <summary>
	/// 공격
	/// </summary>
	public override void OnAttack(float angle)
	{
		// A press that cannot attack shortens the down or stun time and returns. A rush state
		// turns the press into a rush attack before any rotation.
		if ( statusEffectManager.AbleAttack() == false )
		{
			if( statusEffectManager.IsDown() || statusEffectManager.IsStun() )
			{
				statusEffectManager.ReduceDownTime();
			}
			return;
		}

		attackCancelCount = 0;

		// 잔상에 의한 돌진공격
		if( statusEffectManager.IsRush() )
		{
			OnAttackByRush( angle );
			return;
		}

		// 공격 들어가기 전에 미리 각도부터 돌림.
		this.CurrentRotation = angle;
        // Rotation is set before the second AbleAttack check, so a press rejected there still
        // turns the player.
        if(statusEffectManager.IsDown() || statusEffectManager.IsStun())
        {
   			statusEffectManager.ReduceDownTime();
		}

		if ( statusEffectManager.AbleAttack() == false )
		{
			return;
		}

		base.OnAttack( angle );

        this.View.OnAttack();

        // Sets Attacking for 1 s, then reserves combo 0, which the parameterless Fire turns into
        // weapon slot 1.
        statusEffectManager.ApplyStatus(PlayerStatus.Attacking, 1f);

        OnComboFire(0, angle);
        if (onAttackDelegate != null)
        {
            onAttackDelegate();
        }
    }

	/// <summary>
	/// Unlike the angle-only overload, there is no AbleAttack check before the rotation, so a
	/// blocked press still turns the player.
	/// </summary>
	public override void OnAttack(int comboCount, float angle)
	{
		attackCancelCount = 0;
        
        // 잔상에 의한 돌진공격
        if (statusEffectManager.IsRush() )
        {
            OnAttackByRush(angle);
            return;
        }

        // 공격 들어가기 전에 미리 각도부터 돌림.
        this.CurrentRotation = angle;
        if (statusEffectManager.IsDown() || statusEffectManager.IsStun())
        {
			statusEffectManager.ReduceDownTime();
        }

        if (statusEffectManager.AbleAttack() == false)
        {
            return;
        }

		base.OnAttack(comboCount, angle);
        this.View.OnAttack( comboCount );

        statusEffectManager.ApplyStatus(PlayerStatus.Attacking, 1f);

        // comboCount here is one-based. Reserving comboCount − 1 makes the parameterless Fire use
        // weapon slot comboCount again.
        OnComboFire(comboCount - 1, angle);
        if (onAttackDelegate != null)
        {
            onAttackDelegate();
        }


    }

	/// <summary>
	/// When the first weapon allows a rush from a charge attack, the method only rotates and enters
	/// Rush.
	/// </summary>
	public override void OnChargeAttack(float angle, Vector3 releasePos )
	{
        // Otherwise the release position is stored flat, and combo 2 is reserved. The
        // parameterless Fire then uses slot 3, which the auto-targeting Fire overload never
        // auto-targets.
        if(weaponComponent[0].IsEnableRushByChargeAttack())
        {
            CurrentRotation = angle;
            statusEffectManager.ApplyStatus(PlayerStatus.Rush, 1f);
            return;
        }
        CurrentRotation = angle;
        attackCancelCount = 0;
        
        this.chargeAttackReleasePos = releasePos;
        this.chargeAttackReleasePos.y = 0f;

		if ( statusEffectManager.IsDown() || statusEffectManager.IsStun() )
        {
			statusEffectManager.ReduceDownTime();
        }

		if ( statusEffectManager.AbleAttack() == false )
		{
			return;
		}

        base.OnAttack( angle );

        this.View.OnChargeAttack();

        statusEffectManager.ApplyStatus(PlayerStatus.Attacking, 1f);
        statusEffectManager.SetChargeAttack();

        OnComboFire(2, angle);
        if (onChargeAttackDelegate != null)
        {
            onChargeAttackDelegate();
        }
    }

	/// <summary>
	/// Same flow as a normal charge attack, but it keeps CurrentRotation, skips the rush check and
	/// leaves chargeAttackReleasePos unchanged.
	/// </summary>
	public void OnChargeAttackBD()
	{
		attackCancelCount = 0;

		if ( statusEffectManager.IsDown() || statusEffectManager.IsStun() )
		{
			statusEffectManager.ReduceDownTime();
		}

		if ( statusEffectManager.AbleAttack() == false )
		{
			return;
		}

		base.OnAttack( CurrentRotation );

		this.View.OnChargeAttack();

		statusEffectManager.ApplyStatus( PlayerStatus.Attacking, 1f );
		statusEffectManager.SetChargeAttack();

		OnComboFire( 2, CurrentRotation );
		if ( onChargeAttackDelegate != null )
		{
			onChargeAttackDelegate();
		}
	}

	/// <summary>
	/// 공격 캔슬
	/// </summary>
	public override void OnAttackCancel()
    {
        // Counts cancel requests while attacking. The fifth in a row makes the view cancel and
        // resets the count. A call while not attacking resets it to 0, and every attack resets it
        // too.
        base.OnAttackCancel();
        if(!statusEffectManager.IsAttacking())
        {
            attackCancelCount = 0;
            return;
        }
        attackCancelCount++;
        if (attackCancelCount >= 5)
        {
            attackCancelCount = 0;
            this.View.OnAttackCancel();
        }
    }

    /// <summary>
    /// 스킬 사용
    /// </summary>
    /// <param name="id"></param>
    public override void OnSkillUse(int id)
    {
		// The skill must be usable for this race. Only a successful UseSkill broadcasts with -1
		// for the local player, plays the view and drops the flag.
		if ( statusEffectManager.AbleUseSkill( raceName ) == false )
		{
			return;
		}

        if (this.skill && this.skill.UseSkill())
        {
            if (IsMine)
            {
                Singleton<LFNetworkManager>.Instance.SendPlayerOnUseSkill((this.photonView.viewID), -1);
            }

            View.OnSkillUse(id);
            DropTeamBattleFlag();
        }
    }
    #endregion

    #region [ logic ]
    /// <summary>
    /// Key shortcuts react only for the current test player.
    /// </summary>
    private void Update()
    {
        // 이벤트 시작시간 앞당길 수 있음.
        if (LFGameManager.GetCurTestPlayer() != this)
        {
            return;
        }

        // F starts the first global time event that passes CheckEvent with a very large time and
        // then stops. D, H, J and K apply Air, Stun, Exhaust and Die for 1 s. W applies Winning
        // only for the listed races.
        if (Input.GetKeyDown(KeyCode.F))
        {
            List<LFGameRuleTimeEventData> globalEventList = LFGameManager.Instance.Rule.GetGlobalTimeEvents();
            if (globalEventList == null)
            {
                return;
            }
            for (int i=0; i<globalEventList.Count; i++)
            {
                if (globalEventList[i].CheckEvent(10000000f))
                {
                    LFGameManager.Instance.Rule.TimeEventStart(globalEventList[i]);
                    return;
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            statusEffectManager.ApplyStatus(PlayerStatus.Air, 1f);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            statusEffectManager.ApplyStatus(PlayerStatus.Stun, 1f);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            statusEffectManager.ApplyStatus(PlayerStatus.Exhaust, 1f);
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            statusEffectManager.ApplyStatus(PlayerStatus.Die, 1f);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            if (raceName == "cg" || raceName == "lk" || raceName == "pl" || raceName == "gi" || raceName == "lu")
            {
                statusEffectManager.ApplyStatus(PlayerStatus.Winning, 1f);
            }
        }
    }

    /// <summary>
    /// Drops the flag, then lets the status effect manager apply death.
    /// </summary>
    public override void Die()
    {
        DropTeamBattleFlag();
        statusEffectManager.ApplayDie();
    }

    /// <summary>
    /// CheckDie calls this; it logs and returns unless the player is dead.
    /// </summary>
    public override void Revive()
    {
        if (statusEffectManager.CurrentDie() == false)
        {
            Debug.LogError("Send Revive Error");
            return;
        }

        // The owner sends the revive and plugin messages before OnRevive runs locally. The local
        // player also hides the card that SendShowId showed.
        if (IsProcessIsMine())
        {
            Singleton<LFNetworkManager>.Instance.SendReviveMessage(this.photonView.viewID);
            Singleton<LFNetworkManager>.Instance.SendServerPluginRevive(this.uuid);
        }

        this.OnRevive();

        if( this.IsMine)
        {
            LFGameManager.Instance.SendMsgToCurrentScene("HideCard", null);
        }
    }

    /// <summary>
    /// 내가 죽었을때 부활
    /// </summary>
    public override void OnRevive()
    {
        //강제로 Gray Filter 걸어줌
        LFGameManager.Instance.SetCameraGray(false);

        // HP is refilled and weapons are rebuilt before base.OnRevive, because OnDie destroyed the
        // weapon components.
        this.SetHp(this.MaxHp);
        SetWeapon();

        base.OnRevive();

        this.View.PlayRevive();
        this.View.OnStop();

        // 룰별 부활시 처리
        LFGameManager.Instance.Rule.RevivePlayer(this);

        // 스폰
        this.SetSpawn(true);

        // By this point SetSpawn(true) has moved the player and added the 2 s Revive effect. The
        // name gauge is reset, and a config-driven Immutability window is granted after
        // ApplayRevive.
        this.GetView<LFActor3DView>().nameView.SetGauge(0f);
        this.GetView<LFActor3DView>().nameView.Revive();

        statusEffectManager.ApplayRevive();


        // 부활 시 무적 타임을 컨피그에 설정한 대로 부여해줌
        statusEffectManager.GetEffect(PlayerEffect.Immutability, LFMasterData.Instance.GetConfigDataToFloat("RESUR_INVIN_REMAIN_TIME"));
		// The transparency block is cleared; CheckSemiAuto2 skips actors in a block, so a revived
		// player becomes targetable again.
		statusEffectManager.inTransparencyBlock = false;
	}

    /// <summary>
    /// 팀이 변경됨
    /// </summary>
    /// <param name="playerAndUpdatedProps"></param>
    public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        // Only changes for the Photon player whose ID equals playerID pass the check below.
        base.OnPhotonPlayerPropertiesChanged(playerAndUpdatedProps);
        PhotonPlayer targetPlayer = playerAndUpdatedProps[0] as PhotonPlayer;
        if (targetPlayer.ID != this.playerID)
        {
            return;
        }

        ExitGames.Client.Photon.Hashtable changedProps = playerAndUpdatedProps[1] as ExitGames.Client.Photon.Hashtable;

        if (IsMine)
        {
            return;
        }
    }

    /// <summary>
    /// 아이템 획득
    /// </summary>
    /// <param name="item"></param>
    public void GetItem(LFMapItem item)
    {
        // Only the owner can pick up an item, and only while alive and with a non-null item.
        if (IsProcessIsMine() == false)
        {
            return;
        }

        if (item == null)
        {
            return;
        }

        if (statusEffectManager.CurrentDie()) {
            return;
        }

        // In the tutorial, the rule takes the item and the local effects follow. In a room, the
        // pickup is sent to the server plugin and nothing else happens here. Offline, the effects
        // apply directly.
        if (LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Tutorial) {
            LFTutorialRule tutorial = LFGameManager.Instance.Rule as LFTutorialRule;
            tutorial.GetItem(item);
        }
        else if (PhotonNetwork.inRoom) {
            Singleton<LFNetworkManager>.Instance.SendServerPluginPickItem(this.ID, item.uniqueServerID, isAI ? 1 : 0);
            return;
        }

        OnGetItemOnlyMe(item.itemType);
        OnGetItem(item.viewID, item.itemType);
    }

    /// <summary>
    /// 차지어택 열릴때
    /// </summary>
    public void OnChargeAttackStart()
    {
        if (IsProcessIsMine() == false)
        {
            return;
        }

        if (statusEffectManager.HasEffect(PlayerEffect.Charging))
        {
            return;
        }

        statusEffectManager.GetEffect(PlayerEffect.Charging, 100f);
    }

    /// <summary>
    /// 차지모드 끝나
    /// </summary>
    public void OnChargeAttackEnd()
    {
        statusEffectManager.RemoveEffect(PlayerEffect.Charging);
    }
    /// <summary>
    /// 차지 공격 완료
    /// </summary>
    public void OnChargeAttackFull()
    {
        if (IsProcessIsMine() == false)
        {
            return;
        }

        if (statusEffectManager.HasEffect(PlayerEffect.ChargeOn))
        {
            return;
        }

        statusEffectManager.GetEffect(PlayerEffect.ChargeOn, 100f);
    }
    /// <summary>
    /// 차지 공격 완료 끝남. 다른 공격 진행시에
    /// </summary>
    public void OnChargeAttackFullEnd()
    {
        statusEffectManager.RemoveEffect(PlayerEffect.ChargeOn);
    }
    /// <summary>
    /// mode랑 status 날림
    /// </summary>
    public void ClearState()
    {
        // AI 캐릭터에 적용하려면 controller를 idle로 바꿔줘야함
        ForceIdle();
        statusEffectManager.AllEffectRemove();

        OnChargeAttackEnd();
        OnChargeAttackFullEnd();

        if (IsMine)
        {
            this.Controller.OnEndCharge();
        }
    }

    /// <summary>
    /// Owner-side item effects. HP items and skill resets apply here, while attack and speed items
    /// only show their effect; their buffs come from OnGetItem.
    /// </summary>
    public void OnGetItemOnlyMe(LFMapItem.TYPE type)
    {
        bool didGet = false;
        string eftName = null;
        switch (type)
        {
            case LFMapItem.TYPE.HPRECOVER:
                // The heal is a config percentage of MaxHp, truncated to an integer. MaxHp 1000
                // with a config value of 30 gives 300.
                IncreaseHp((int)(MaxHp * LFMasterData.Instance.GetConfigDataToFloat("PT_HEAL_HPRATIO_RECOV") * 0.01f));
                didGet = true;
                eftName = "COMMON/eft_ingame_item_hp_get";
                break;
            case LFMapItem.TYPE.HPRECOVERPLUS:
                IncreaseHp((int)(MaxHp * LFMasterData.Instance.GetConfigDataToFloat("PT_HEAL2_HPRATIO_RECOV") * 0.01f));
                didGet = true;
                eftName = "COMMON/eft_ingame_item_hpplus_get";
                break;
            case LFMapItem.TYPE.SKILLRECOVER:
                if (skill != null)
                {
                    skill.SkillReset();
                }
                didGet = true;
                eftName = "COMMON/eft_ingame_item_skill_get";
                break;
            case LFMapItem.TYPE.ATTACKUP:
                didGet = true;
                eftName = "COMMON/eft_ingame_item_attack_get";
                break;

            case LFMapItem.TYPE.SPEEDUP:
                didGet = true;
                eftName = "COMMON/eft_ingame_item_speed_get";
                break;
        }

        if (eftName != null) {
            LFEffectResourceRoot eft = LFGameManager.EffectPrefabs.CreateEffectRes(eftName, this.transform.position, Vector3.zero, -1, 1.0f, true);

            if (eft != null) {
                eft.CheckFollow(this);
                eft.gameObject.transform.parent = this.transform;
            }
        }
    }

    /// <summary>
    /// Visual feedback for a pickup, plus buffs for attack and speed items; the map item with this
    /// viewid is removed at the end.
    /// </summary>
    public void OnGetItem(int viewid, LFMapItem.TYPE itemtype)
    {
        switch (itemtype)
        {
            case LFMapItem.TYPE.HPRECOVER:
                this.View.ChangeColorRepeat(Color.white, 0.5f, 0.1f);
                this.GetView<LFActor3DView>().nameView.ShowPotion(true, false, false);
                break;
            case LFMapItem.TYPE.HPRECOVERPLUS:
                this.View.ChangeColorRepeat(Color.white, 0.5f, 0.1f);
                this.GetView<LFActor3DView>().nameView.ShowPotion(false, true, false);
                break;
            case LFMapItem.TYPE.SKILLRECOVER:
                this.View.StopChangeColor();
                this.View.ChangeColorRepeat(Color.white, 0.5f, 0.1f);
                this.GetView<LFActor3DView>().nameView.ShowPotion(false, false, true);
                break;
            case LFMapItem.TYPE.ATTACKUP:
                // Attack and speed items call AllEffectRemove(false) before granting their timed
                // buff, so one replaces the other.
                statusEffectManager.AllEffectRemove(false);
                statusEffectManager.GetEffect(PlayerEffect.Offence, LFMasterData.Instance.GetConfigDataToFloat("BF_ATKUP_REMAIN_TIME"));
                this.GetView<LFActor3DView>().nameView.ShowAttackPotion();
                break;

            case LFMapItem.TYPE.SPEEDUP:
                statusEffectManager.AllEffectRemove(false);
                statusEffectManager.GetEffect(PlayerEffect.RunningMan, LFMasterData.Instance.GetConfigDataToFloat("BF_ALRUN_REMAIN_TIME"));
                this.GetView<LFActor3DView>().nameView.ShowSpeedPotion();
                break;
        }
        LFMapItemManager.instance.RemoveItem(viewid);
    }

    /// <summary>
    /// 아이템 획득
    /// </summary>
    /// <param name="uniqueId"></param>
    /// <param name="itemtype"></param>
    public void OnGetItemByServerUinqueId(string uniqueId, LFMapItem.TYPE itemtype)
    {
        // Gives the same feedback as OnGetItem, but buffs are granted only on the owning process,
        // and this method does not remove the map item.
        LFMapItem targetItem = LFMapItemManager.instance.GetItemByServerUniqueID(uniqueId);

        switch (itemtype) {
            case LFMapItem.TYPE.HPRECOVER:
                this.View.ChangeColorRepeat(Color.white, 0.5f, 0.1f);
                this.GetView<LFActor3DView>().nameView.ShowPotion(true, false, false);
                break;
            case LFMapItem.TYPE.HPRECOVERPLUS:
                this.View.ChangeColorRepeat(Color.white, 0.5f, 0.1f);
                this.GetView<LFActor3DView>().nameView.ShowPotion(false, true, false);
                break;
            case LFMapItem.TYPE.SKILLRECOVER:
                this.View.StopChangeColor();
                this.View.ChangeColorRepeat(Color.white, 0.5f, 0.1f);
                this.GetView<LFActor3DView>().nameView.ShowPotion(false, false, true);
                break;
            case LFMapItem.TYPE.ATTACKUP:
                statusEffectManager.AllEffectRemove(false);
                if ( IsProcessIsMine() )
                {
                	statusEffectManager.GetEffect(PlayerEffect.Offence, LFMasterData.Instance.GetConfigDataToFloat("BF_ATKUP_REMAIN_TIME"));
				}
                this.GetView<LFActor3DView>().nameView.ShowAttackPotion();
                break;

            case LFMapItem.TYPE.SPEEDUP:
                statusEffectManager.AllEffectRemove(false);
                if ( IsProcessIsMine() )
				{
                	statusEffectManager.GetEffect(PlayerEffect.RunningMan, LFMasterData.Instance.GetConfigDataToFloat("BF_ALRUN_REMAIN_TIME"));
				}
                this.GetView<LFActor3DView>().nameView.ShowSpeedPotion();
                break;
        }
    }

    /// <summary>
    /// ta 모드에 깃발 드롭
    /// </summary>
    public void DropTeamBattleFlag()
    {
        // Only the owning process asks the rule to drop the flag.
        if (IsProcessIsMine() == false)
        {
            return;
        }

        LFGameManager.Instance.Rule.DropTeamBattleFlag(this);
    }



    /// <summary>
    /// 공격처리랑 => view로
    /// </summary>
    /// <param name="oldStatus"></param>
    /// <param name="newStatus"></param>
    protected override void OnChangeStatus(PlayerStatus oldStatus, PlayerStatus newStatus)
    {
        // Any status other than Idle, Move or Run drops the team battle flag. The view then plays
        // the matching animation, and Idle plays nothing.
        if( newStatus != PlayerStatus.Idle && newStatus != PlayerStatus.Move && newStatus != PlayerStatus.Run )
        {
            DropTeamBattleFlag();
        }
        
        switch (newStatus)
        {
            case PlayerStatus.Idle:
                {
                    break;
                }
            case PlayerStatus.Move:
                {
                    this.View.OnMove();
                    break;
                }
            case PlayerStatus.Run:
                {
                    this.View.OnRun();
                    break;
                }
            //AI 가상패드 다운 시 계속 호출되는 문제 수정
            case PlayerStatus.Down:
                {
                    // Entering Down from Air or from Down does not replay the down animation.
                    if ( oldStatus != PlayerStatus.Air && oldStatus != PlayerStatus.Down )
                    {
                        this.View.OnDown();
                    }
                    break;
                }
            case PlayerStatus.Stiffening:
                {
                    this.View.OnKnockBack();
                    break;
                }
            // 강제 공격 상태
            case PlayerStatus.FireMove:
                {
                    this.View.OnFireMove();
                    break;
                }
            case PlayerStatus.Rush:
                {
                    this.View.OnRush();
                    break;
                }
            case PlayerStatus.Winning:
                {
                    this.View.OnWinning();
                    break;
                }
            case PlayerStatus.Aya:
                {
                    this.View.OnAya();
                    break;
                }
            case PlayerStatus.Stun:
                {
                    this.View.OnStun();
                    break;
                }
            case PlayerStatus.Air:
                {
                    this.View.OnAir();
                    break;
                }
            case PlayerStatus.Exhaust:
                {
                    this.View.OnExhaust();
                    break;
                }
            case PlayerStatus.BossEnd:
                {
                    this.View.OnBossEnd();
                    break;
                }


        }
    }

    /// <summary>
    /// Returns true, and uses a shield, only on the owner when the damage would take hp to zero or
    /// below (hp ≤ damage) and a shield item is usable. UseInGameItem then grants 5 s of
    /// Immutability.
    /// </summary>
    protected override bool CheckShieldItem(int damage)
    {
        if (IsProcessIsMine() == false)
            return false;

        if (this.hp > damage)
            return false;

        if (Singleton<LFUserData>.Instance.IsUseableInGameItem("bst_shield") == false)
            return false;

        UseInGameItem("bst_shield");

        return true;
    }

    /// <summary>
    /// Hp 감소
    /// </summary>
    /// <param name="value"></param>
    /// <param name="actor"></param>
    public override void ReduceHp(int value, LFActor actor)
    {
        // The DAMAGEOFF test flag or a dead player skips the reduction entirely.
        if (LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.DAMAGEOFF))
        {
            return;
        }

        if (statusEffectManager.CurrentDie())
        {
            return;
        }

        base.ReduceHp(value, actor);

        // A kill is credited only when a known actor caused it. An offline kill by a local actor
        // gets the rule's kill bonus. Otherwise the victim's or killer's owning process reports
        // it: players by team and uuid, bosses by an option string. NPC kills are not reported.
        if (actor != null && statusEffectManager.CurrentDie())
        {
            // Single 모드에서 플레이어를 죽인 경우에만 킬 보너스 체크
            if (PhotonNetwork.inRoom == false && actor.IsMine)
            {
                LFGameManager.Instance.Rule.SetKillBonus(actor as LFPlayer, this);
            }
            else if (IsProcessIsMine() == true || actor.IsProcessIsMine() == true)
            {
                switch (actor.type)
                {
                    case ActorType.Player:
                        {
                            LFPlayer attackPlayer = actor as LFPlayer;
                            Singleton<LFNetworkManager>.Instance.SendServerPluginKill(attackPlayer.team.ToString(), attackPlayer.uuid, this.uuid, 0, string.Empty);
                            break;
                        }
                    case ActorType.Npc:
                        {
                            break;
                        }
                    case ActorType.Boss:
                        {
                            LFBossPlayer boss = actor as LFBossPlayer;
                            // For example, a boss with userName B and costume code x gives
                            // boss;B;x.
                            string opt = "boss;" + actor.userName + ";" + actor.actorCostumeCode;
                            Singleton<LFNetworkManager>.Instance.SendServerPluginKill(boss.team.ToString(), opt, this.uuid, 0, string.Empty);
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Kill Log 추가
    /// </summary>
    public void AddKillCount()
    {
        LFGameManager.Instance.Rule.AddKillCount(this);
    }

    public override void AttackDash(int comboCount)
    {
        base.AttackDash(comboCount);
    }

    /// <summary>
    /// The slow effect replaces the speed with a fixed config value and ignores all percentages.
    /// </summary>
    public override float GetSpeed()
    {
        if (statusEffectManager.HasEffect<LFPlayerEffectSlow>() )
        {
            return LFMasterData.Instance.GetConfigDataToFloat("BF_SLOW_SPD");
        }

        float baseSpeed = base.GetSpeed();
        if (statusEffectManager.IsMove())
        {
            if (statusEffectManager.totalEffectData.moveSpeedIncreasingPercentage > 0)
            {
                // Percentages apply one after another on the running value: base 5 with 20 up then
                // 10 down gives 6, then 5.4. Move bonuses apply only while moving and run bonuses
                // only while running.
                baseSpeed += baseSpeed * statusEffectManager.totalEffectData.moveSpeedIncreasingPercentage * 0.01f;
            }
            if (statusEffectManager.totalEffectData.moveSpeedDecreasingPercentage > 0)
            {
                baseSpeed -= baseSpeed * statusEffectManager.totalEffectData.moveSpeedDecreasingPercentage * 0.01f;
            }
        }

        if (statusEffectManager.IsRun())
        {
            if (statusEffectManager.totalEffectData.runSpeedIncreasingPercentage > 0)
            {
                baseSpeed += baseSpeed * statusEffectManager.totalEffectData.runSpeedIncreasingPercentage * 0.01f;
            }
            if (statusEffectManager.totalEffectData.runSpeedDecreasingPercentage > 0)
            {
                baseSpeed -= baseSpeed * statusEffectManager.totalEffectData.runSpeedDecreasingPercentage * 0.01f;
            }
        }

        return baseSpeed;
    }

    public override float GetChargeMoveSpeed()
    {
        // 차지 스피드
        return chargeMove;
    }

    /// <summary>
    /// 무빙샷 체크
    /// </summary>
    /// <returns></returns>
    public override bool IsMovingShot()
    {
        return true;
    }

    public override float GetChargeMaxTime()
    {
        return chargeTime;
    }

    public bool IsInversePlayer()
    {
        // AI players follow the master client. Offline, on the master itself, or when the master's
        // player is not found, the local inverse view is used; otherwise the AI is inverse when
        // the master's player is not on the local team.
        if (isAI)
        {
            if (PhotonNetwork.inRoom == false)
            {
                // 리스트가 생성되지 않았으므로
                return LFGameManager.Instance.isInverseView;
            }
            if (PhotonNetwork.isMasterClient)
            {
                return LFGameManager.Instance.isInverseView;
            }

            LFPlayer master = LFGameManager.Instance.ActorManager.GetPlayerByPhotonID(PhotonNetwork.masterClient.ID);
            if (master == null)
            {
                return LFGameManager.Instance.isInverseView;
            }

            return LFGameManager.Instance.Rule.IsMyTeam(master) ? false : true;
        }

        // A human player is inverse exactly when the rule says it is not on the local team.
        return LFGameManager.Instance.Rule.IsMyTeam(this) ? false : true ;
    }

    public bool IsMyTeam()
    {
        return LFGameManager.Instance.Rule.IsMyTeam(this);
    }

    /// <summary>
    /// cg, my and kg get or add their rush effect component on this transform; every other race
    /// returns null.
    /// </summary>
    public override LFPlayerStatusEffectBase GetRushEffect()
    {
        if (raceName == "cg")
        {
            return Util.GetOrAddComponent<LFPlayerStatusEffectRushCharmingStep>(this.transform);
        }
        if (raceName == "my")
        {
            return Util.GetOrAddComponent<LFPlayerStatusEffectRushDynamiteKick>(this.transform);
        }
        if (raceName == "kg")
        {
            return Util.GetOrAddComponent<LFPlayerStatusEffectRushChargeRush>(this.transform);

        }

        return null;
    }

    /// <summary>
    /// The attack distance comes from the first weapon's combo 0, and is 0 when no weapons exist.
    /// </summary>
    public override float GetAttackDistance()
    {
        if(this.weaponComponent == null || this.weaponComponent[0] == null)
        {
            return 0;
        }
        return this.weaponComponent[0].GetAttackDistance(0);
    }

    /// <summary>
    /// Any controller that is neither input nor AI counts as a network player controller.
    /// </summary>
    public LFActorController.TYPE GetControllerType()
    {
        if( this.Controller as LFInputController != null )
        {
            return LFActorController.TYPE.INPUT;
        }
        else if( this.Controller as LFAIController != null )
        {
            return LFActorController.TYPE.AI;
        }

        return LFActorController.TYPE.NETWORK_PLAYER;
    }

    /// <summary>
    /// Nothing happens when the type already matches. The new controller is fetched or added on
    /// this GameObject.
    /// </summary>
    public void ChangeControllerByType( LFActorController.TYPE type )
    {
        LFActorController newController = null;
        bool forceAll = true;
        if( this.GetControllerType() == type )
        {
            return;
        }

        switch( type )
        {
            case LFActorController.TYPE.INPUT:
                {
                    newController = Util.GetOrAddComponent<LFInputController>(this.gameObject);
                    break;
                }
            case LFActorController.TYPE.AI:
                {
                    newController = Util.GetOrAddComponent<LFAIController>(this.gameObject);
                    break;
                }
            case LFActorController.TYPE.NETWORK_PLAYER:
                {
                    newController = Util.GetOrAddComponent<LFNetworkPlayerController>(this.gameObject);
                    forceAll = false;
                    break;
                }
        }

        // Switching to input or AI clears effects and forces idle first; switching to a network
        // controller keeps the current state.
        if( forceAll )
        {
            this.statusEffectManager.AllEffectRemove(false);
            this.ForceIdle();
        }
        this.ChangeController(newController);
    }

    public override Vector3 GetWeaponFirePosition()
    {
		// lu and pl fire from a deep child named fire_position when it exists; every other case
		// uses the player's own position.
		if ( raceName == "lu" || raceName == "pl" )
		{
			Transform firePos = Util.FindDeepChild( this.transform, "fire_position" );
			if ( firePos != null )
			{
				return firePos.position;
			}

		}
		return this.transform.position;
	}

    /// <summary>
    /// 슬립모드 관리
    /// </summary>
    /// <param name="propertiesThatChanged"></param>
    public void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
	{
		// A sleepmode change is only written to the test log.
		if ( propertiesThatChanged.ContainsKey( "sleepmode" ) )
		{
			LFGameManager.Instance.AddTestLog( "OnPhotonCustomRoomPropertiesChanged :" + this.name + ":" + propertiesThatChanged["sleepmode"].ToString() );
		}
	}

	/// <summary>
	/// A dead player cannot use items.
	/// </summary>
	public void UseInGameItem(string itemcode)
    {
        if (statusEffectManager.CurrentDie())
            return;

        // Usage is recorded before the switch, so an unknown code is still recorded and then
        // returns without any effect.
        Singleton<LFUserData>.Instance.UsedInGameItem(itemcode);

        string eftName = null;
        switch (itemcode)
        {
            case "pt_skill":
                if (skill != null)
                {
                    skill.SkillReset();
                }
                eftName = "COMMON/eft_ingame_item_skill_get";
                break;
            case "pt_run":
                statusEffectManager.GetEffect(PlayerEffect.RunningMan, 5.0f);
                eftName = "COMMON/eft_ingame_item_speed_get";
                break;
            case "pt_heal":
                IncreaseHp((int)(MaxHp * LFMasterData.Instance.GetConfigDataToFloat("PT_HEAL_HPRATIO_RECOV") * 0.01f));
                eftName = "COMMON/eft_ingame_item_hp_get";
                break;
            case "bst_shield":
                // The shield and cross items clear their Photon player property; the shield also
                // grants 5 s of Immutability.
                PhotonNetwork.player.SetProperty<bool>("shielditem", false);
                statusEffectManager.GetEffect(PlayerEffect.Immutability, 5.0f);
                break;
            case "bst_cross":
                PhotonNetwork.player.SetProperty<bool>("lifeitem", false);
                break;
            default:
                return;
        }
        if (eftName != null) {
            LFEffectResourceRoot eft = LFGameManager.EffectPrefabs.CreateEffectRes(eftName, this.transform.position, Vector3.zero, -1, 1.0f, true);

            if (eft != null) {
                eft.gameObject.transform.parent = this.transform;
            }
        }
    }
    

    /// <summary>
    /// Totals live in the local Photon player's custom properties. Only the local player in a room
    /// reads them; everyone else gets 0.
    /// </summary>
    public override float GetTotalValue(LFActor.TOTALVALUETYPE type)
	{
        if (PhotonNetwork.inRoom == false || !IsMine)
        {
            return 0f;
        }

        return PhotonNetwork.player.GetProperty< float>(GetKeyFromTotalValueType(type));
    }

    public override void AddTotalValue(LFActor.TOTALVALUETYPE type, float value)
    {
		
        if (PhotonNetwork.inRoom == false || !IsMine ) {
            return;
        }

        // Read, add and write: a stored 120 plus 30 writes 150. Non-local players and offline play
        // ignore adds.
        float hasValue = GetTotalValue(type);
        hasValue += value;
        PhotonNetwork.player.SetProperty<float>(GetKeyFromTotalValueType(type), hasValue);
    }
    /// <summary>
    /// Maps each total type to its property key; any other type falls back to none.
    /// </summary>
    private string GetKeyFromTotalValueType(LFActor.TOTALVALUETYPE type) {
        switch (type) {
            case LFActor.TOTALVALUETYPE.ATTACK:
                return "totalattack";
            case LFActor.TOTALVALUETYPE.HEAL:
                return "totaldheal";
            case LFActor.TOTALVALUETYPE.DAMAGE:
                return "totaldamage";
            case LFActor.TOTALVALUETYPE.RUN:
                return "totalrun";
        }

        return "none";
    }

    /// <summary>
    /// Turning sleep on forces Idle and resets the animation when a view exists; turning it off
    /// only clears the flag.
    /// </summary>
    public void SetSleepModeFlag( bool flag )
	{
		this.sleepModeFlag = flag;
		if ( flag && this.View != null )
		{
			statusEffectManager.ApplyStatus( PlayerStatus.Idle, 1f );
			this.View.ResetAnimation();
		}
	}

	public override bool GetSleepModeFlag()
	{
		return this.sleepModeFlag;
	}

    public override void OnEnterBackground()
    {
    }
    /// <summary>
    /// The skill is cleared before the base foreground handling runs.
    /// </summary>
    public override void OnEnterForeground()
    {
        if (this.skill != null)
        {
            this.skill.OnClearSkill();
        }

        base.OnEnterForeground();
    }
    #endregion
}
