/*
 * Sets up and runs a monster from an enemy data row. InitNpc takes the spawn trigger that placed
 * it, or the one found from instantiation data: it registers the NPC, assigns ids, loads the row,
 * then sets team, view, status, aggro, stats, controller, position and agent in that order.
 * Ownership (master client, or offline) decides whether the AI or the network controller drives
 * it, whether its nav agent is on, and whether shots are broadcast. Hits go through OnHit, which
 * turns the attacker's modifiers, avoidance, criticals and crowd control into a final damage, then
 * OnDamage, which lowers HP and builds aggro.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Monster placed by a monster spawn trigger; its stats come from the enemy master data and
/// LFNpcAIController runs its idle/chase/attack states on the process that owns it.
/// </summary>
public class LFNpc : LFActor
{
    /// <summary>
    /// The NPC's states; the values are the FSM ids of FSMSTATE, so one id means one state.
    /// </summary>
    public enum ENPCFSMSTATE
    {
        /// <summary>
        /// Cast from FSMSTATE so a state value converts straight to its FSM id.
        /// </summary>
        IDLE = FSMSTATE.FSMSTATE_IDLE,
        CHASE = FSMSTATE.FSMSTATE_CHASE,
        ATTACK = FSMSTATE.FSMSTATE_ATTACK,
    }

    // Master Data //
    public LFDBenemydata npcData;

    /// <summary>
    /// Source of the enemy code, spawn position and starting facing in InitNpc.
    /// </summary>
    public LFMonsterSpawnTrigger spawnTrigger;
    /// <summary>
    /// Filled by OnDamage with damage taken per attacker.
    /// </summary>
    public LFAggroManager aggroManager;

    /// <summary>
    /// Sight range squared, compared against squared ground distances.
    /// </summary>
    public float sightSqr;

    public override int Hp
    {
        get { return base.Hp; }
    }

    //------------ Init Function ------------//
    public void InitNpc(LFMonsterSpawnTrigger trigger)
    {
        // Registered first: the rule's team lists are rebuilt from the actor manager in SetTeam.
        LFGameManager.Instance.ActorManager.AddNpc(this);

        type = ActorType.Npc;
        isAI = true;
        isBoss = false;
        IsMine = false;
        spawnTrigger = trigger;

        if (PhotonNetwork.inRoom)
        {
            // In a room every client uses the same Photon view id, so they refer to the NPC by one
            // id.
            playerID = photonView.viewID;
        }
        else
        {
            playerID = curglobalid++;
            curglobalid++;
            photonView.viewID = ID;
        }

        string code = trigger.enemyCode;
        // An unknown code stops here, after AddNpc and the id assignment but before stats,
        // controller or view are set.
        if (!LFMasterData.Instance.enemydata.ContainsKey(code))
        {
            Debug.LogError("Create Npc Error, code error " + code);
            return;
        }
        npcData = LFMasterData.Instance.enemydata[code];

        // Team is set before the view is built, and view.SetName later shows it.
        LFGameManager.Instance.Rule.SetTeam(this, true);

        // The view picks the model from npcData, so the data is set before the view.
        base.Init(code);
        lastAttackTime = 0;

        statusEffectManager = Util.GetOrAddComponent<LFPlayerStatusEffectManager>(transform);
        statusEffectManager.Init(this);
        // Status changes reach OnChangeStatus, which plays the matching view animation.
        statusEffectManager.RegistOnChangedPlayerStatusDelegate(OnChangeStatus);

        aggroManager = Util.GetOrAddComponent<LFAggroManager>(transform);
        // Cleared because GetOrAdd may return an existing component that still holds entries.
        aggroManager.aggroDic.Clear();

        // Ranges and sizes in data are thousandths of a unit, e.g. a sight range of 8000 is 8.
        float sight = npcData.sight_range * 0.001f;
        sightSqr = sight * sight;

        if (navMeshAgent == null)
        {
            navMeshAgent = GetComponent<NavMeshAgent>();
        }
        // Sized only the first time. For example, colider_width 1500 and colider_height 2000 give
        // a 1.5 by 2 box centred 0.7 forward.
        if (hitCollider == null)
        {
            hitCollider = GetComponent<BoxCollider>();
            float x = npcData.colider_width * 0.001f;
            float z = npcData.colider_height * 0.001f;
            hitCollider.size = new Vector3(x, 1000, z);
            hitCollider.center = new Vector3(0, 0, z * 0.35f);
        }

        // SetNavAgent reads Speed from SetData and the controller added by SetGameObject, so it
        // runs after both.
        SetData();
        SetGameObject();
        SetSpawn(trigger.transform.position);
        SetNavAgent();

        LFActor3DView view = GetView<LFActor3DView>();
        view.SetName(false, userName, team);

        // Facing comes from the trigger's Y rotation and is set after the object is placed.
        CurrentRotation = trigger.transform.eulerAngles.y;
    }

    void SetData()
    {
        MaxHp = npcData.stat_hp;
        // Every NPC starts at full HP.
        SetHp(MaxHp);

        // For example, stat_mov 3500 gives a speed of 3.5 and atk_1_delay 1200 gives 1.2.
        Speed = npcData.stat_mov * 0.001f;
        attackDelay = npcData.atk_1_delay * 0.001f;
        userName = npcData.name;

        SetWeapon();
    }

    protected void SetGameObject()
    {
        gameObject.tag = "Npc";
        gameObject.name = "Npc_" + npcData.enemycode;

        // Only the process that owns the NPC thinks for it; the others follow the network.
        if (IsProcessIsMine())
        {
            SetController(gameObject.AddComponent<LFNpcAIController>());
        }
        else
        {
            SetController(gameObject.AddComponent<LFNetworkPlayerController>());
        }
    }

    protected void SetSpawn(Vector3 pos)
    {
        // The agent is off while the object is placed, so it does not pull it back.
        if (navMeshAgent != null)
        {
            navMeshAgent.enabled = false;
        }
        // Y is set to 0, so the NPC stands at ground height whatever the trigger's height.
        transform.position = new Vector3(pos.x, 0, pos.z);

        // Only the owner turns the agent back on; other clients leave it off and follow the
        // network.
        if (IsProcessIsMine() && navMeshAgent != null)
        {
            navMeshAgent.enabled = true;
        }
    }

    protected void SetNavAgent()
    {
        // This is the agent held by the controller that SetGameObject added.
        NavMeshAgent agent = GetController<LFActorController>().agent;
        if (agent == null)
        {
            return;
        }

        agent.enabled = IsProcessIsMine();
        // Facing is set through CurrentRotation, so the agent is kept from turning the object.
        agent.updateRotation = false;
        agent.speed = Speed;
        agent.acceleration = 100;
    }

    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        base.OnPhotonInstantiate(info);

        PhotonView pv = GetComponent<PhotonView>();
        if (pv == null)
        {
            return;
        }

        // Instantiation data: NPC unique id, spawn trigger id, enemy code.
        object[] datas = pv.instantiationData;
        // Only the trigger id at index 1 is read; the enemy code is taken from the trigger itself.
        int triggerID = (int)datas[1];

        LFMonsterSpawnTrigger trigger = LFGameManager.Instance.TriggerManager.GetTrigger<LFMonsterSpawnTrigger>(triggerID);
        if (trigger == null)
        {
            Debug.LogError("Create Npc Error, no spawn trigger " + triggerID);
            return;
        }

        // Every client that instantiates the view runs InitNpc with the same trigger.
        InitNpc(trigger);
    }

    public override void UpdateLogic(float delta)
    {
        if (Controller != null && Controller.enabled)
        {
            Controller.UpdateLogic(delta);
        }
        if (View != null)
        {
            View.UpdateLogic(delta);
        }

        // Status effects advance even while the controller is disabled.
        statusEffectManager.UpdateLogic(delta);
    }

    //------------ Data ------------//
    /// <summary>
    /// Traits are listed in trait_array separated by ';', e.g. "pass_wall;boss_guard".
    /// </summary>
    public bool IsTraitProperty(string trait)
    {
        if (npcData == null || string.IsNullOrEmpty(npcData.trait_array))
        {
            return false;
        }

        // Each entry is trimmed and compared exactly, so "a; pass_wall" matches "pass_wall" but
        // "Pass_Wall" does not.
        string[] traits = npcData.trait_array.Split(';');
        for (int i = 0; i < traits.Length; i++)
        {
            if (traits[i].Trim() == trait)
            {
                return true;
            }
        }

        return false;
    }

    public override float GetAttackDistance()
    {
        // For example, atk_1_range_max 6000 gives an attack distance of 6.
        return npcData.atk_1_range_max * 0.001f;
    }

    public float GetMinAttackDistance()
    {
        return npcData.atk_1_range_min * 0.001f;
    }

    /// <summary>
    /// atk_1_dmg is a ratio in thousandths of a percent of stat_atk: 100000 deals stat_atk.
    /// </summary>
    public override int GetDamage()
    {
        // For example, stat_atk 200 with atk_1_dmg 150000 gives 200 × 1.5 = 300.
        return Mathf.RoundToInt(npcData.stat_atk * (npcData.atk_1_dmg * 0.001f * 0.01f));
    }

    public override int GetDamage(int comboCount)
    {
        // An NPC has one attack, so the combo number does not change damage.
        return GetDamage();
    }

    public override float GetStiffeningTime(int comboCount)
    {
        // The same stiffening time applies to every combo.
        return 0.5f;
    }

    public override float GetBulletSpeed(int comboCount)
    {
        return npcData.atk_1_bullet_spd * 0.001f;
    }

    public override void SetWeapon()
    {
        // Destroy takes effect at the end of the frame, so old weapon components linger briefly
        // beside the new one.
        LFWeaponBase[] weapons = gameObject.GetComponents<LFWeaponBase>();
        for (int i = 0; i < weapons.Length; ++i)
        {
            Destroy(weapons[i]);
        }

        // One attack; the enemy code's prefix names the weapon family.
        weaponComponent = new LFWeaponBase[1];
        if (npcData.enemycode.StartsWith("ab_"))
        {
            weaponComponent[0] = gameObject.AddComponent<LFWeaponAB>();
        }
        else
        {
            weaponComponent[0] = gameObject.AddComponent<LFWeaponPU>();
        }

        // Slot 0 is the projectile attack; Fire and OnFireWeapon reach it as combo 1.
        weaponComponent[0].SetWeapon(LFWeaponBase.WeaponType.Projectile, this, 0);
    }

    public override LFPlayerStatusEffectBase GetRushEffect()
    {
        // Before the data is set (the status manager is built in Init) there is no rush.
        if (npcData != null && npcData.enemycode.Contains("ab_large_guard"))
        {
            return Util.GetOrAddComponent<LFNPCStatusEffectRushLargeGuard>(transform);
        }

        return null;
    }

    //------------ Attack ------------//
    public override void OnAttack(float angle)
    {
        // An NPC that is down or stunned has its down time shortened, and the AbleAttack check
        // decides whether it still attacks.
        if (statusEffectManager.IsDown() || statusEffectManager.IsStun())
        {
            statusEffectManager.ReduceDownTime();
        }

        if (!statusEffectManager.AbleAttack())
        {
            return;
        }

        CurrentRotation = angle;

        base.OnAttack(angle);
        View.OnAttack();

        statusEffectManager.ApplyStatus(PlayerStatus.Attacking, 1);
        OnComboFire(0, angle);

        if (onAttackDelegate != null)
            onAttackDelegate();
    }

    public override void Fire(int combo)
    {
        base.Fire(combo);

        // Combos are 1-based: with one weapon only 1 passes. After OnDie destroys the weapon,
        // Unity's null check also rejects the slot.
        if (combo <= 0 || combo > weaponComponent.Length || weaponComponent[combo - 1] == null)
        {
            return;
        }

        weaponComponent[combo - 1].AttackStart(combo);
    }

    public override void OnFireWeapon(int param)
    {
        if (param <= 0 || param > weaponComponent.Length || weaponComponent[param - 1] == null)
        {
            return;
        }

        // The owner broadcasts the shot's facing and starts the attack-cancel window; other
        // clients only play the shot.
        if (IsProcessIsMine())
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerShootRotation(photonView.viewID, param, CurrentRotation);
            statusEffectManager.SetAttackCancel(weaponComponent[param - 1].GetAttackCancelDelay(0));
        }

        weaponComponent[param - 1].Shoot(param);
    }

    /// <summary>
    /// This overload applies a facing that was already given and shoots without sending anything.
    /// </summary>
    public override void OnFireWeapon(int combo, float angle)
    {
        if (combo <= 0 || combo > weaponComponent.Length || weaponComponent[combo - 1] == null)
        {
            return;
        }

        CurrentRotation = angle;
        weaponComponent[combo - 1].Shoot(combo);
    }

    //------------ Damage ------------//
    public override void OnHit(LFActor other, LFWeaponData weaponData, bool trueDamage = false)
    {
        base.OnHit(other, weaponData, false);
        // Forwards the weapon's base damage, crowd-control type and duration.
        OnHit(other, weaponData.baseDamage, weaponData.ccType, weaponData.ccDuring, null, trueDamage);
    }

    public override void OnHit(LFActor other, int damage, PlayerStatus cc, float during, string opt = null, bool trueDamage = false, bool absorb = false)
    {
        // Invincible NPCs take no damage and send no events.
        if (statusEffectManager.totalEffectData.invinclible || statusEffectManager.totalEffectData.invinclibleAndNonTarget)
        {
            return;
        }

        // Kept so true damage can ignore every change made below.
        int original = damage;

        base.OnHit(other, damage, cc, during);

        // The attacker's own status effects adjust the damage through ref.
        other.statusEffectManager.GetAttackerDamage(ref damage);

        bool isAvoid = Avoid(other);
        bool isCritical = Critical(other);
        // Aya crowd control cannot be avoided.
        if (cc == PlayerStatus.Aya)
        {
            isAvoid = false;
        }

        // An avoided hit deals 0 and applies no crowd control or option, but is still sent and
        // shown.
        if (isAvoid)
        {
            damage = 0;
        }
        else
        {
            ProcessDamage(ref damage, isCritical);
            ProcessCC(other, cc, during);
            ProcessOpt(opt);
        }

        // True damage restores the incoming amount even after an avoid, dropping attacker bonuses
        // and criticals.
        if (trueDamage)
        {
            damage = original;
        }

        OnSendDamage(other, damage, cc, during, opt, false, isAvoid, isCritical);
        OnDamage(other, damage, isCritical, isAvoid, false);

        // The attacker's totals are counted only on the attacker's own client.
        if (other.IsMine)
        {
            other.AddTotalValue(LFActor.TOTALVALUETYPE.ATTACK, damage);
        }
    }

    /// <summary>
    /// An NPC whose data says it cannot be stiffened ignores stiffening.
    /// </summary>
    protected override void ProcessCC(LFActor other, PlayerStatus cc, float duration)
    {
        // stiffable 0 means stiffening is ignored; other crowd control still applies.
        if (cc == PlayerStatus.Stiffening && npcData.stiffable == 0)
        {
            return;
        }

        base.ProcessCC(other, cc, duration);
    }

    /// <summary>
    /// Damage taken turns into aggro on the attacker, which the idle and attack states follow.
    /// </summary>
    public override void OnDamage(LFActor attacker, int damage, bool isCritical, bool isAvoid, bool isDashAttack)
    {
        ReduceHp(damage, attacker);

        // HP drops first, and a dead NPC gains no aggro.
        if (attacker != null && !statusEffectManager.CurrentDie())
        {
            aggroManager.AddAggro(attacker, damage);
        }

        if (attacker != null && attacker.IsMine)
        {
            // Damage numbers are shown only on the attacker's own client.
            GetView<LFActor3DView>().nameView.Damage(damage, isCritical, isAvoid, isDashAttack);
        }
    }

    public override void OnHealing(int value, LFActor other = null)
    {
        IncreaseHp(value, other);
    }

    public override void OnDie()
    {
        // Guards against running the death steps twice.
        if (statusEffectManager.CurrentDie())
        {
            return;
        }

        View.OnDie();
        statusEffectManager.AllEffectRemove(true);
        statusEffectManager.ApplyStatus(PlayerStatus.Die, 1);

        if (Controller != null)
        {
            Controller.StopForceMove();
        }

        // Weapons are removed, so later Fire or OnFireWeapon calls find no slot and return.
        LFWeaponBase[] weapons = gameObject.GetComponents<LFWeaponBase>();
        for (int i = 0; i < weapons.Length; ++i)
        {
            Destroy(weapons[i]);
        }

        currentFireTarget = null;
        isActive = false;
    }

    protected override void OnChangeStatus(PlayerStatus oldStatus, PlayerStatus newStatus)
    {
        switch (newStatus)
        {
            case PlayerStatus.Move:
                View.OnMove();
                break;
            case PlayerStatus.Run:
                View.OnRun();
                break;
            case PlayerStatus.Down:
                // Going down from Air or from Down again does not replay the down animation.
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
            case PlayerStatus.Aya:
                View.OnAya();
                break;
            case PlayerStatus.Stun:
                View.OnStun();
                break;
            case PlayerStatus.Air:
                View.OnAir();
                break;
        }
    }

    //------------ Network ------------//
    /// <summary>
    /// Offline, or as master client, this process owns the NPC.
    /// </summary>
    public override bool IsProcessIsMine()
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
        {
            return false;
        }

        return true;
    }

    public override bool IsSendNetwork()
    {
        // Offline nothing is sent, though IsProcessIsMine still returns true there.
        if (!PhotonNetwork.inRoom)
        {
            return false;
        }

        return PhotonNetwork.isMasterClient;
    }
}
