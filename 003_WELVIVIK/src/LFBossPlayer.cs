/*
 * Sets up and runs a networked boss actor. InitBoss reads the boss, phase and pattern rows from
 * master data, attaches a boss-specific custom logic component, and then builds the view, status
 * effects, collider, controller and nav agent from those rows. Most behaviour (phases, weapons,
 * animation events, custom events) is passed on to that custom logic. The process for which
 * IsProcessIsMine is true (offline, or the Photon master client) gets the AI controller and an
 * active nav agent, and other clients get a network controller. Hits and heals go through the
 * OnHit and OnHeal overloads, which apply immunity, avoid, critical and true-damage rules before
 * HP changes.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;
using System;

public class LFBossPlayer : LFActor {
    /// <summary>
    /// Chosen by boss key in InitBoss; most methods below call it directly, so they rely on
    /// InitBoss having assigned it.
    /// </summary>
    public LFBossCustomLogicBase customLogic;

    // Master Data //
    public LFDBbossdata bossData;
    /// <summary>
    /// InitBoss adds every phase row whose BossCode matches the key; the pattern list holds each
    /// pattern code named by those phases once, in first-seen order, and GetDamage indexes it by
    /// combo count.
    /// </summary>
    public List<LFDBbossphasedata> bossPhaseDataList = new List<LFDBbossphasedata>();
    public List<LFDBbosspattern> bossPatternDataList = new List<LFDBbosspattern>();

    protected string curBossKey;

    /// <summary>
    /// Gate for CheckBossPhase in UpdateLogic: Fire clears it, and it is set again when a weapon
    /// finishes or when an attack request is refused.
    /// </summary>
    public bool aiPatternCheck = true;


    public Vector3 attackTargetPosition;
    public float attackTargetAngle;

    public override int Hp {
        get { return base.Hp; }
    }
    /// <summary>
    /// Created once in OnLoadComplete, only for BlackHand bosses.
    /// </summary>
    public LFEffectResourceRoot idleEffect = null;

    //------------ Init Function ------------//
    public void InitBoss(string bosskey, Vector3 pos){
        // Registers this actor as the game's boss and marks it as an AI boss that is not mine,
        // before any master data is read.
        LFGameManager.Instance.ActorManager.BossPlayer = this;
        type = ActorType.Boss;
        isAI = isBoss = true;
        IsMine = false;
        // In a room the Photon view ID becomes the player ID; offline a local counter supplies it
        // and is advanced twice, and the view ID is then set from ID.
        if (PhotonNetwork.inRoom)
        {
            playerID = photonView.viewID;
        }
        else
        {
            playerID = curglobalid++;
            curglobalid++;  // 보스는 2넘버 사용
        }

        if(!PhotonNetwork.inRoom) {
            photonView.viewID = ID;
        }
        LFGameManager.Instance.Rule.SetTeam(this, true);

        // An unknown key logs an error and stops here, leaving the boss without data or custom
        // logic.
        if(!LFMasterData.Instance.bossData.ContainsKey(bosskey)) {
            Debug.LogError("Create Boss Error, code error " + bosskey);
            return;
        }
        bossData = LFMasterData.Instance.bossData[bosskey];

        // 1) Set Phase
        for(int i=0;i<LFMasterData.Instance.bossPhaseData.Count;i++) {
            // Example: a phase whose BossPattern is "P1;P2" adds pattern rows P1 and P2, and a
            // later phase naming "P2;P3" adds only P3. Pattern strings of length 0 or 1 are
            // skipped, and every split code must be a key in bossPatternData or the indexer
            // throws.
            if(LFMasterData.Instance.bossPhaseData[i].BossCode == bosskey) {
                bossPhaseDataList.Add(LFMasterData.Instance.bossPhaseData[i]);

                if(LFMasterData.Instance.bossPhaseData[i].BossPattern.Length > 1) {
                    string[] split = LFMasterData.Instance.bossPhaseData[i].BossPattern.Split(';');
                    for(int j=0;j<split.Length;j++) {
                        bool bExist = false;
                        for(int k=0;k<bossPatternDataList.Count;k++) {
                            if(bossPatternDataList[k].patterncode == split[j]) {
                                bExist = true;
                                break;
                            }
                        }
                        if( bExist ) { continue; }
                        
                        bossPatternDataList.Add( LFMasterData.Instance.bossPatternData[split[j]] );
                    }
                } 
            }
        }

        // view 
        actorCostumeCode = bosskey;
        // Custom logic is picked by substring of the key; any other key leaves customLogic unset
        // and returns before the view, status effects and spawn are set up.
        if (bosskey.Contains("BOSS_DV2"))
        {
            customLogic = Util.GetOrAddComponent<LFBossCustomLogicDV2>(transform);
        }
        else if (bosskey.Contains("BOSS_BlackHand"))
        {
            customLogic = Util.GetOrAddComponent<LFBossCustomLogicBlackHand>(transform);
        }
        if (customLogic == null)
        {
            return;
        }
        customLogic.Init(this);

        SetView(GetComponent<LFActorView>());
        isGameOver = false;
        centerTransform = null;
        lastAttackTime = 0;

        // The status manager's change callback is what drives the animations in OnChangeStatus.
        statusEffectManager = Util.GetOrAddComponent<LFPlayerStatusEffectManager>(transform);
        statusEffectManager.Init(this);
        statusEffectManager.RegistOnChangedPlayerStatusDelegate(OnChangeStatus);

        if (navMeshAgent == null)
        {
            navMeshAgent = GetComponent<NavMeshAgent>();
        }
        if (hitCollider == null)
        {
            hitCollider = GetComponent<BoxCollider>();
            // Collider size is stored in thousandths: colider_width 2000 and colider_height 3000
            // give a box 2 by 1000 by 3, centred 1.05 forward on z.
            float x = bossData.colider_width * 0.001f;
            float z = bossData.colider_height * 0.001f;
            
            hitCollider.size = new Vector3 (x, 1000, z);
            hitCollider.center = new Vector3 (0, 0, z * 0.35f);
        }
        // Order matters: SetData calls SetWeapon, which needs customLogic, and SetGameObject
        // creates the controller that SetNavAgent reads.
        SetData(bosskey);
        SetGameObject(bosskey);
        SetSpawn(pos);
        SetNavAgent();

        
        LFActor3DView view = GetView<LFActor3DView>();
        view.SetName(false, userName, team);

        // modelscale is in hundredths, so 150 gives a uniform scale of 1.5.
        float scale = bossData.modelscale * 0.01f;
        transform.localScale = new Vector3(scale, scale, scale);
        CurrentRotation = 180;
        
        LFGameRule rule = LFGameManager.Instance.Rule;
        if (rule != null)
        {

            // Outside the Testbed scene the render-texture object and HP bar are hidden.
            if (LFGameManager.Instance.currentScene != LFGameManager.CurrentScene.Testbed)
            {
                view.rttObj.SetActive(false);
                view.ShowHpBar(false);
            }
            rule.SetBossPlayer(this);
        }

        curBossKey = bosskey;
    }


    public override void OnLoadComplete()
    {
        base.OnLoadComplete();
        // The idle effect is parented to the view's render-texture object at its origin, and the
        // null check keeps it from being created twice.
        if (bossData.Bosscode.Contains("BOSS_BlackHand") == true)
        {
            if (idleEffect == null)
            {
                idleEffect = LFGameManager.EffectPrefabs.CreateCommonEffect("Characters/BOSS/BlackHand/eft_boss_bh_idle", Vector3.zero);
                idleEffect.transform.parent = this.GetView<LFActor3DView>().rttObj.transform;
                idleEffect.transform.localPosition = Vector3.zero;
            }
        }
    }

    void SetData(string type) {
        // HP starts full at the master-data value, and the display name comes from the same row.
        MaxHp = bossData.stat_hp;
        SetHp(MaxHp);

        userName = bossData.name;

        SetWeapon();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        StopAllCoroutines();
    }


    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient){
        // Only the client that became master takes over: it replaces the old controller through
        // SetGameObject, which now adds the AI controller because IsProcessIsMine is true, and
        // re-enables the nav agent.
        if(PhotonNetwork.player != newMasterClient)
            return;
        Debug.LogWarning("switch Master Is Mine");

        Destroy(Controller);
        Controller = null;
        if(navMeshAgent != null) {
            navMeshAgent.enabled = true;
        }

        SetGameObject(curBossKey);
        SetNavAgent();
        LFGameRule rule = LFGameManager.Instance.Rule;
        if(rule != null) {     
            rule.SetBossPlayer(this);
        }
    }

    //------------ Init Util Function ------------//
    public void ChangeType(string costumecode) {
        // Rebuilds the view and status effects for a new costume while keeping current HP; MaxHp
        // is reset from bossData before the old HP is restored.
        centerTransform = null;
        actorCostumeCode = costumecode;

        View.OnChangeType(this);
        statusEffectManager.Init(this);
        statusEffectManager.RegistOnChangedPlayerStatusDelegate(OnChangeStatus);

        int prevHp = Hp;
        CurrentRotation = 180;

        MaxHp = bossData.stat_hp;
        SetHp(prevHp);
    }

    public override void OnPhotonInstantiate(PhotonMessageInfo info) {
        PhotonView pv = GetComponent<PhotonView>();
        if (pv == null)
        {
            return;
        }

        // Instantiation data must carry the costume code at index 1 and the spawn position at
        // index 2.
        object[] datas = pv.instantiationData;

        string costumecode = (string)datas[1];
        Vector3 pos = (Vector3)datas[2];

        if(PhotonNetwork.SendMonoMessageTargets != null) {
            PhotonNetwork.SendMonoMessageTargets.Add(gameObject);
        }
        // InitBoss has to leave customLogic set, because the start phase named in bossData is
        // entered right after.
        InitBoss(costumecode, pos);

        // pattern
        customLogic.ChangePhase(bossData.startphasename);
    }

    public override void UpdateLogic (float delta) {
        if(Controller != null && Controller.enabled) {
            Controller.UpdateLogic(delta);
        }
        if(View != null) {
            View.UpdateLogic(delta);
        }

        statusEffectManager.UpdateLogic(delta);

        // boss ai pattern
        var rule = LFGameManager.Instance.Rule;
        // Phase checks run only while aiPatternCheck is set, the boss is not stiffened and the
        // game is not finished.
        if(aiPatternCheck && !statusEffectManager.IsStiffening() && rule != null && !rule.IsGameFinish) { 
            customLogic.CheckBossPhase();
        }

        // While Z is held on the owning process, every update reduces HP by 10.
        if (IsProcessIsMine() && Input.GetKey (KeyCode.Z)) {
            ReduceHp (10, null);

        }
    }

    protected void SetGameObject(string key)
    {
        gameObject.tag = "Boss";
        gameObject.name = "Boss_" + key;

        // The owning process gets the AI boss controller, and every other client gets a network
        // player controller.
        if (IsProcessIsMine())
        {
            LFBossController controller = gameObject.AddComponent<LFBossController>();
            SetController(controller);
        }
        else
        {
            LFNetworkPlayerController networkPlayerController = gameObject.AddComponent<LFNetworkPlayerController>();
            SetController(networkPlayerController);
        }
    }

    protected void SetSpawn(Vector3 pos, bool bRevive = false)
    {
        LFMapComponent mapComponent = LFGameManager.Instance.curMap;
        if (!mapComponent)
            return;

        // Position is set while the object is inactive and the nav agent is off, and y is forced
        // to 0.
        gameObject.SetActive(false);

        if(navMeshAgent != null) {
            navMeshAgent.enabled = false;
        }
        transform.position = new Vector3(pos.x, 0, pos.z);

        LFGameRule rule = LFGameManager.Instance.Rule;
        if (rule != null)
        {
            // Only when a rule exists and the scene is not Testbed are the skinned meshes under
            // the render-texture object switched off.
            if (LFGameManager.Instance.currentScene != LFGameManager.CurrentScene.Testbed)
            {
                LFActor3DView view = View as LFActor3DView;
                SkinnedMeshRenderer[] meshes = view.rttObj.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < meshes.Length; ++i)
                {
                    meshes[i].enabled = false;
                }
            }
        }
        gameObject.SetActive(true);
        // After the move, the agent is re-enabled only on the owning process.
        if(IsProcessIsMine() && navMeshAgent != null) { 
            navMeshAgent.enabled = true;
        }
    }

    protected void SetNavAgent() {
        // The agent is first disabled, then enabled only on the owning process; speed is stat_mov
        // in thousandths, so 3500 gives 3.5, with a fixed acceleration of 100 and no rotation from
        // the agent.
        GetController<LFActorController>().agent.enabled = false;

        if(IsProcessIsMine() && GetController<LFActorController>().agent != null) {
            GetController<LFActorController>().agent.enabled = true;
        }

        GetController<LFActorController>().agent.updateRotation = false;
        GetController<LFActorController>().agent.speed = bossData.stat_mov * 0.001f;
        GetController<LFActorController>().agent.acceleration = 100;
    }



    public void OnAttackByTarget(int type, LFActor target) {
        customLogic.OnAttackByTarget(type, target);
    }

    public void OnAttackByAngle(int type, float angle) {
         // A stiffened boss ignores angle attacks and reopens phase checks so the pattern can be
         // tried again.
         if (statusEffectManager.IsStiffening()) {
            aiPatternCheck = true;
            Debug.Log("LFBossPlayer::OnAttackByAngle - statusEffectManager.IsStiffening()");
                return;
            }

        customLogic.OnAttackByAngle(type, angle);
    }

    public override void SetWeapon() {
        LFActor3DView view = View as LFActor3DView;
                
        // Existing weapon components are destroyed before the custom logic sets up its own.
        LFWeaponBase[] weapons = gameObject.GetComponents<LFWeaponBase>();
        for (int i = 0; i < weapons.Length; ++i)
        {
            Destroy(weapons[i]);
        }

        customLogic.SetWeapon();
    }

    public override LFPlayerStatusEffectBase GetRushEffect() {
        return customLogic.GetRushEffect();
    }


    public override void OnFireWeapon(int combo, float angle) {
        base.OnFireWeapon(combo, angle);
    }

    protected override void ProcessCC(LFActor other, PlayerStatus cc, float duration){
        // CC types and player effects that the status manager marks as boss-immune are dropped
        // before the base handling.
        if(statusEffectManager.CheckStatusImmunBoss(cc)) {
            return;
        }

        base.ProcessCC(other, cc, duration);
    }
    public override void SetPlayerEffect(LFActor other, PlayerEffect type, float duration){
        if(statusEffectManager.CheckEffectImmunBoss(type)) {
            return;
        }
        
        base.SetPlayerEffect(other, type, duration);
    }


    //------------ AnimationController ------------//
    public void PlayAnimation(string triggerName, bool force = false) {
        if(View) {
            if(force) {
                View.PlayForceAnimation(triggerName);
            } else {
                View.PlayAnimation(triggerName);
            }
        }
    }

    public override void OnAnimEvent(string key, string param) {
        customLogic.OnAnimEvent(key, param);
    }

    public void OnHideIndicator() {
        customLogic.OnHideIndicator();
    }

    /// <summary>
    /// Damage is stat_atk times the pattern's ATKRATIO_DMG in hundred-thousandths: stat_atk 800
    /// with a ratio of 50000 gives 800 × 0.5 = 400, and a combo count at or past the pattern count
    /// gives 0.
    /// </summary>
    public override int GetDamage(int comboCount) {
        if(comboCount >= bossPatternDataList.Count) {
            return 0;
        }
        return Mathf.RoundToInt(bossData.stat_atk * (bossPatternDataList[comboCount].ATKRATIO_DMG * 0.00001f));
    }

    public virtual void SendCustomEvent(string type, int param) {
        // In a room the owner sends the event to others by RPC, and every caller, online or
        // offline, also runs it locally with a default message info.
        if(PhotonNetwork.inRoom ) {
            if(IsProcessIsMine()) {
                PhotonView pv = GetComponent<PhotonView>();
                if(pv) {
                    pv.RPC("OnCustomEvent", PhotonTargets.Others, type, param);
                }                
            }
        }

        OnCustomEvent(type, param, default(PhotonMessageInfo));
    }

    /// <summary>
    /// RPC target, also called directly by SendCustomEvent, and it hands the event to the custom
    /// logic.
    /// </summary>
    [PunRPC]
    public virtual void OnCustomEvent(string type, int param, PhotonMessageInfo info) {
        customLogic.OnCustomEvent(type, param);
    }

    public void EnableTransformSync(bool enable) {
        // Only the owner toggles these together: nav agent, map order component, Rigidbody
        // kinematic flag, transform view and hit collider; enabling sync makes the Rigidbody
        // kinematic.
        if(IsProcessIsMine() == false) { 
            return;
        }

        if(navMeshAgent != null) {
            navMeshAgent.enabled = enable;
        }

        var mapOrder = GetComponentInChildren<LFMapOrderComponent>();
        if(mapOrder != null) {
            mapOrder.enabled = enable;
        }


        Rigidbody r = GetComponent<Rigidbody>();
        r.isKinematic = enable;
        var transView = GetComponent<PhotonTransformView>();
        if(transView != null) {
            transView.enabled = enable;
        }

        hitCollider.enabled = enable;
    }



    public override void OnDie(){
        // The CurrentDie check makes repeated calls do nothing; weapons are destroyed and custom
        // logic coroutines stopped so no further attacks run after BossEnd is applied.
        if(statusEffectManager.CurrentDie()) {
            return;
        }
        Singleton<LFNetworkManager>.Instance.SendDieMessage (photonView.viewID);

        View.OnDie();
        statusEffectManager.AllEffectRemove(true);
        statusEffectManager.ApplyStatus(PlayerStatus.BossEnd, 60);

        LFWeaponBase[] weapons = gameObject.GetComponents<LFWeaponBase>();
        for (int i = 0; i < weapons.Length; ++i)
        {
            Destroy(weapons[i]);
        }

        isActive = false;

        customLogic.StopAllCoroutines();

        LFGameRule rule = LFGameManager.Instance.Rule;
        if (rule != null)
        {
            rule.OnDieBoss();
        }
    }



    protected override void OnChangeStatus(PlayerStatus oldStatus, PlayerStatus newStatus){
        // Maps status changes to view animations; Down plays only when not already Down or coming
        // from Air, and Idle and Die play nothing here.
        switch (newStatus)
        {
            case PlayerStatus.Idle:
                break;
            case PlayerStatus.Move:
                View.OnMove();
                break;
            case PlayerStatus.Run:
                View.OnRun();
                break;
            case PlayerStatus.Down:
                if (oldStatus != PlayerStatus.Air && oldStatus != PlayerStatus.Down)
                {
                    View.OnDown();
                }
                break;
            case PlayerStatus.Stiffening:
                View.OnKnockBack();
                break;
            case PlayerStatus.FireMove:
                View.OnFireMove();
                break;
           case PlayerStatus.Rush:
                View.OnRush();
                break;
            case PlayerStatus.Winning:
                View.OnWinning();
                break;

            case PlayerStatus.Aya:
                View.OnAya();
                break;
            case PlayerStatus.Stun:
                View.OnStun();
                break;
            case PlayerStatus.Air:
                View.OnAir();
                break;
            case PlayerStatus.Exhaust:
                View.OnExhaust();
                break;
            case PlayerStatus.BossEnd:
                View.OnBossEnd();
                break;
            case PlayerStatus.Die:
                break;
        }
    }

    public override float GetStiffeningTime(int comboCount) {
        // Stiffening time is a fixed 0.5 whatever the combo count.
        return 0.5f;

    }

    //attack(normal or dash)
    public override void OnAttack(LFActor target)
    {
        // The target is kept in attackTargetActor before the attack delegate fires.
        base.OnAttack(target);
        View.OnAttack();

        attackTargetActor = target;
        
        if (onAttackDelegate != null)
            onAttackDelegate();
    }

    public override void OnAttack(float angle)
    {
        // While rushing, angle attacks go to the rush effect; a down or stunned boss shortens its
        // down time; if attacking is not allowed, phase checks reopen and nothing fires. A plain
        // attack fires combo index 0.
        if(statusEffectManager.IsRush()) {
            OnAttackByRush(angle);
            return;
        }

        if(statusEffectManager.IsDown() || statusEffectManager.IsStun()) {
            statusEffectManager.ReduceDownTime();
        }

        if(!statusEffectManager.AbleAttack()) {
            aiPatternCheck = true;
            return;
        }

        base.OnAttack(angle);
        View.OnAttack();

        statusEffectManager.ApplyStatus(PlayerStatus.Attacking, 1);
        OnComboFire(0, angle);
        
        if (onAttackDelegate != null)
            onAttackDelegate();
    }
    public override void OnAttack(int comboCount, float angle){
        if(statusEffectManager.IsRush()) {
            OnAttackByRush(angle);
            return;
        }

        if(statusEffectManager.IsDown() || statusEffectManager.IsStun()) {
            statusEffectManager.ReduceDownTime();
        }
        if(!statusEffectManager.AbleAttack()) {
            aiPatternCheck = true;
            return;
        }

        base.OnAttack(comboCount, angle);
        View.OnAttack(comboCount);

        statusEffectManager.ApplyStatus(PlayerStatus.Attacking, 1);
        // comboCount is 1-based here: combo 1 fires index 0, matching weaponComponent[combo - 1]
        // in Fire.
        OnComboFire(comboCount-1, angle);
        
        if (onAttackDelegate != null)
            onAttackDelegate();
    }

    void OnAttackByRush(float angle) {
        // If the active Rush effect is not the charge-rush kind, phase checks reopen instead.
        var rb = statusEffectManager.GetStatusEffect(PlayerStatus.Rush) as LFPlayerStatusEffectRushChargeRush;
        if(rb == null) {
            aiPatternCheck = true;
            return;
        }

        rb.OnAttackByRush(angle);
    }

    public override bool IsProcessIsMine() {
        // True offline and on the master client, so in a room only the master drives the boss.
        if(PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient) {
            return false;
        }

        return true;
    }

    public override void Fire(int combo){
        base.Fire(combo);

        // Phase checks pause from Fire until OnFireWeaponFinish sets the flag again.
        aiPatternCheck = false;

        if (weaponComponent[combo - 1] == null)
        {
            return;
        }

        LFWeaponBase weaponComponentTemp = weaponComponent[combo - 1];
        weaponComponentTemp.AttackStart(combo);
    }

    public override void OnFireWeapon(int param) {
        if (weaponComponent[param - 1] == null)
        {
            return;
        }

        // Only the owner broadcasts the shot rotation and sets the attack-cancel delay, while
        // every client shoots.
        if(IsProcessIsMine()) {
            Singleton<LFNetworkManager>.Instance.SendPlayerShootRotation(photonView.viewID, param, CurrentRotation);
            statusEffectManager.SetAttackCancel(weaponComponent[param-1].GetAttackCancelDelay(0));
        }

        LFWeaponBase weaponComponentTemp = weaponComponent[param - 1];
        weaponComponentTemp.Shoot(param);
    }

    public override void OnFireWeaponFinish(int param) {
        base.OnFireWeaponFinish(param);
        aiPatternCheck = true;
    }


    public override void OnHit(LFActor other, LFWeaponData weaponData, bool trueDamage = false)
    {
        base.OnHit(other, weaponData, false);
        OnHit(other, weaponData.baseDamage, weaponData.ccType, weaponData.ccDuring, null, trueDamage);
    }
    
    //trueDamasge = ignore defense ratio etc..
    public override void OnHit(LFActor other, int damage, PlayerStatus cc, float during, string opt = null, bool trueDamage = false, bool absorb = false)
    {
        // An immune or invincible boss takes nothing, not even CC or a damage message.
        if(statusEffectManager.HasEffect<LFPlayerEffectImmutability>() 
           || statusEffectManager.HasEffect<LFPlayerEffectImmutabilityPALA>()
           || statusEffectManager.totalEffectData.invinclible 
           || statusEffectManager.totalEffectData.invinclibleAndNonTarget){
            return;
        }

        int original = damage;

         base.OnHit(other, damage, cc, during);
  
        // Damage is adjusted by the attacker's status effects; Aya CC can't be avoided; an avoided
        // hit does 0 and skips CC and options; a critical Stiffening lasts 0.5 longer.
        other.statusEffectManager.GetAttackerDamage(ref damage);
        
        bool isAvoid = Avoid(other);
        bool isCritical = Critical(other);
        
        //디버프 회피기 프로세스 검사
        if(cc == PlayerStatus.Aya)
        {
            isAvoid = false;
        }
        
        if (isAvoid)
        {
            damage = 0;
        }
        else
        {
            ProcessDamage(ref damage, isCritical);
            if (isCritical && cc == PlayerStatus.Stiffening)
            {
                during += 0.5f;
            }

            ProcessCC(other ,cc, during);
            ProcessOpt(opt);
        }
        
        // True damage restores the incoming value, discarding attacker, avoid and ProcessDamage
        // changes; CC was still decided above.
        if(trueDamage)
        {
            damage = original;
        }
        
        OnSendDamage(other, damage, cc, during, opt ,false ,isAvoid, isCritical);
        OnDamage(other, damage, isCritical, isAvoid, false);
        
        if(other.IsProcessIsMine() && absorb)
        {
            // Absorb heals the attacker by damage × value_02 / 100000: 200 damage with value_02
            // 5000 heals 10, capped at the boss's remaining HP and raised to at least 1.
            int absorbHeal = Mathf.RoundToInt(damage * other.skill.skillData.value_02 * 0.001f * 0.01f);
            absorbHeal = Mathf.Max(1, Mathf.Min(absorbHeal, hp));
            other.OnHeal(this, absorbHeal);
        }
    }

    public override void OnHeal(LFActor other, LFWeaponData weaponData){
        base.OnHeal(other,weaponData);
        OnHeal(other, weaponData.baseDamage);
    }

    public override void OnHeal(LFActor other, int recover) {
        base.OnHeal(other, recover);

        // The heal amount is adjusted by the healer's status effects before it is sent and
        // applied.
        other.statusEffectManager.GetAttackerDamage(ref recover);

        LFPlayer player = other as LFPlayer;
        OnSendHeal(player, recover);
        OnHealing(recover, other);
    }

    public virtual void OnSendHeal(LFPlayer other, int recover) {
        // Sent only when the healer reports IsSendNetwork.
        if(other.IsSendNetwork() == false) {
            return;
        }

        Singleton<LFNetworkManager>.Instance.SendPlayerHeal(photonView.viewID, other.photonView.viewID, recover);
    }
    
    public override void OnDamage(LFActor attacker, int damage, bool isCritical, bool isAvoid, bool isDashAttack){
        ReduceHp(damage, attacker);
        // The damage popup shows only on the boss's or the attacker's own client, and InitBoss
        // sets IsMine false for the boss.
        if (IsMine || attacker.IsMine)
            GetView<LFActor3DView>().nameView.Damage(damage, isCritical, isAvoid, isDashAttack);
    }
    public override void OnHealing(int damage, LFActor other = null){
        IncreaseHp(damage, other);
        if (IsMine || (other != null && other.IsMine))
            GetView<LFActor3DView>().nameView.Heal(damage);
    }

    public override void ReduceHp(int value, LFActor actor) {
        // Damage to a dead boss is ignored.
        if (statusEffectManager.CurrentDie()) {
            return;
        }

        AddHp(-(value));
    }


    // Util function
    public override bool IsSendNetwork(){
        // Unlike IsProcessIsMine, this is false offline: only the master client in a room sends.
        if (!PhotonNetwork.inRoom)
        {
            return false;
        }

        if(!PhotonNetwork.isMasterClient) {
            return false;
        }

        return true;
    }
}
