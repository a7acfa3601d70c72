/*
 * Base component for networked game actors, holding health, status effects, weapons and the
 * controller and view it drives, and turning hits, heals and crowd control into local state
 * changes plus Photon messages. A game loop calls UpdateLogic, which ticks the controller, then
 * the view, then the skill. Health changes go through AddHp and SetHp, which clamp the value,
 * update the 3D view and the onChangeHp callback, and call OnDie at zero. The lifecycle runs Init
 * (binding the view), then OnLoadComplete (activating), then OnGameFinish (deactivating and
 * stopping the controller); DieAnimationFinish destroys the object across the network. Several
 * sends are gated by IsSendNetwork, which is true only inside a Photon room for a locally owned
 * actor, and many members are empty virtual hooks that derived types may override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Guarantees an LFActorView on the same object, which Init fetches with GetComponent and binds
/// through SetView.
/// </summary>
[RequireComponent(typeof(LFActorView))]
public class LFActor : PunBehaviour
{
    /// <summary>
    /// When true, Awake initializes the actor from actorCostumeCode instead of waiting for an
    /// external Init call.
    /// </summary>
    public bool manualSetting;
    public bool hasStunOnAttack;
    public string uuid;
    /// <summary>
    /// Hp, CC, speed, dash and death logic dereference this without a null check, so it must be
    /// assigned before any of them runs.
    /// </summary>
    public LFPlayerStatusEffectManager statusEffectManager;
    public bool isGameOver;
    public bool isActive; //게임이 시작하기 전에는 false;
    public string actorCostumeCode = string.Empty;
    public ActorType type;
    public bool isAI;
    public bool isBoss;
    public PunTeams.Team team;
    public BoxCollider hitCollider;
    public UnityEngine.AI.NavMeshAgent navMeshAgent;
    /// <summary>
    /// Indexed by combo count minus one in GetWeaponComponent and GetWeaponData.
    /// </summary>
    public LFWeaponBase[] weaponComponent;
    protected LFActor attackTargetActor;
    public LFActor currentFireTarget;
    protected float lastAttackTime;
    public LFSkillBase skill;
    public LFPlayerStatusEffectData playerStatusEffectData;

    /// <summary>
    /// Backing field for IsMine; only derived types can change it through the protected setter, and
    /// it decides IsProcessIsMine and IsSendNetwork.
    /// </summary>
    protected bool isMine = false;

    public float attackDelay = 0f;
    /// <summary>
    /// Cached result of the bone lookup in GetCenterTransform; Init clears it so a rebound view is
    /// searched again.
    /// </summary>
    protected Transform centerTransform = null;

    public delegate void OnActionDelegate();
    /// <summary>
    /// Receives the actor's playerID, the clamped new hp and the change SetHp computed before
    /// clamping.
    /// </summary>
    public delegate void OnChangeHp(int playerId, int curHp, int deltaVal);

    public OnActionDelegate onAttackDelegate;
    public OnActionDelegate onChargeAttackDelegate;
    public OnChangeHp onChangeHp;

    public float curAttackAniTimeLength = 0;

    public int ID
    {
        get
        {
            return playerID;
        }
    }

    public virtual int Hp
    {
        get { return hp; }
    }

    public int Damage
    {
        get
        {
            return damage;
        }

        set
        {
            damage = value;
        }
    }

    public int MaxHp
    {
        get
        {
            return maxHp;
        }

        set
        {
            maxHp = value;
        }
    }

    public float Speed
    {
        get
        {
            return speed;
        }

        set
        {
            speed = value;
        }
    }

    public LFActorController Controller
    {
        get
        {
            return playerController;
        }

        set
        {
            playerController = value;
        }
    }

    public LFActorView View
    {
        get
        {
            return view;
        }

        set
        {
            view = value;
        }
    }

    [SerializeField]
    private float currentRotation
        ;
    /// <summary>
    /// The setter pushes every new angle to the view, so View must be bound through Init or SetView
    /// before rotation is set; SetRotationCo relies on this to turn the view each frame.
    /// </summary>
    public virtual float CurrentRotation
    {
        get { return currentRotation; }
        set
        {
            currentRotation = value;
            View.OnChangeAngle(currentRotation);
        }
    }

    /// <summary>
    /// True only after OnLoadComplete sets isActive and while isGameOver is false; OnGameFinish
    /// clears isActive and Init resets isGameOver.
    /// </summary>
    public virtual bool IsActive
    {
        get
        {
            return !isGameOver && isActive;
        }
    }

    [SerializeField]
    private int maxHp;
    protected static int curglobalid = 1;

    private int damage;
    private float speed;
    public bool attackDashPlayer = false;
    /// <summary>
    /// Stays -1 until something assigns it; ID and onChangeHp report this value.
    /// </summary>
    public int playerID = -1;
    [SerializeField]
    protected int hp;
    protected LFActorController playerController;
    protected LFActorView view;
    public string userName = string.Empty;

    public Vector3 testRotateVec = Vector3.zero;

    /// <summary>
    /// Only manually configured actors with a non-empty costume code initialize themselves here;
    /// all others need an external Init call.
    /// </summary>
    void Awake()
    {
        if (manualSetting == true)
        {
            if (string.IsNullOrEmpty(actorCostumeCode) == false)
                this.Init(actorCostumeCode);
        }
    }

    /// <summary>
    /// Binds the required view and resets game-over and the cached center transform, so a reused
    /// actor starts again from a fresh state.
    /// </summary>
    public virtual void Init(string code)
    {
        actorCostumeCode = code;
        this.SetView(GetComponent<LFActorView>());
        isGameOver = false;
        centerTransform = null;
    }

    public virtual void OnLoadComplete()
    {
        isActive = true;
    }

    public virtual void OnGameFinish()
    {
        isActive = false;
        if (Controller != null)
        {
            Controller.Stop();
        }
    }

    /// <summary>
    /// Passing null clears the controller; otherwise the controller is initialized with this actor
    /// and enabled, so UpdateLogic starts ticking it.
    /// </summary>
    public void SetController(LFActorController controller)
    {
        this.Controller = controller;
        if (this.Controller != null)
        {
            this.Controller.OnInit(this);
            this.Controller.enabled = true;
        }
    }

    /// <summary>
    /// Disables the old controller before binding the new one, so only the new one passes the
    /// enabled check in UpdateLogic.
    /// </summary>
    public void ChangeController(LFActorController controller)
    {
        if (this.Controller != null)
        {
            this.Controller.enabled = false;
        }

        this.SetController( controller );
    }

    public void SetView(LFActorView view)
    {
        this.View = view;
        if (view != null)
        {
            view.OnInit(this);
        }
    }

    /// <summary>
    /// A direct cast: it throws if the bound controller is not a T, and returns null when none is
    /// bound.
    /// </summary>
    public T GetController<T>() where T : LFActorController
    {
        return (T)this.Controller;
    }

    public T GetView<T>() where T : LFActorView
    {
		return (T)this.View;
    }

    /// <summary>
    /// A disabled controller is skipped, but the view and the skill still tick.
    /// </summary>
    public virtual void UpdateLogic(float delta)
    {
        if (Controller != null && Controller.enabled)
        {
            Controller.UpdateLogic(delta);
        }

        if (View != null)
        {
            View.UpdateLogic(delta);
        }

        if (skill != null)
        {
            skill.UpdateLogic(delta);
        }
    }

    public virtual void OnHit(LFActor other, LFWeaponData weaponData, bool trueDamage = false)
    {
    }

    public virtual void OnHeal(LFActor other, LFWeaponData weaponData)
    {
    }

    /// <summary>
    /// Ignores damage to a dead actor and any non-positive value. Hp drops in every other case, but
    /// the damage total and the skill charge are recorded only offline or when this client
    /// processes the actor.
    /// </summary>
    public virtual void ReduceHp(int value, LFActor actor)
    {
        if (statusEffectManager.CurrentDie() == true)
            return;

        if (value <= 0)
            return;

        this.AddHp(-value);

        if (!PhotonNetwork.inRoom || IsProcessIsMine())
        {
            AddTotalValue(TOTALVALUETYPE.DAMAGE, value);

            if (skill != null)
                skill.SkillIncByDamage(value);
        }
    }

    protected virtual bool CheckShieldItem(int damage)
    {
        return false;
    }

    /// <summary>
    /// Heals a living actor by a positive amount. If the healer is not a network-sending actor,
    /// each living NPC of the other team that has this actor within its sight also gains aggro
    /// toward the healer.
    /// </summary>
    public virtual void IncreaseHp(int value, LFActor other = null)
    {
        if (statusEffectManager.CurrentDie() == true)
            return;

        if (value <= 0)
            return;

        int prevHp = Hp;
        AddHp(value);

        //어그로 계산
        if (other != null && !other.IsSendNetwork())
        {
            List<LFActor> list = LFGameManager.Instance.Rule.OtherTeamList;

            for (int i = 0; i < list.Count; i++)
            {
                LFNpc npc = list[i] as LFNpc;
                if (npc == null)
                    continue;

                if (npc.statusEffectManager.CurrentDie() == true)
                    continue;

                // Height is zeroed, so the squared horizontal distance is what is compared with
                // the NPC's squared sight range.
                Vector3 deltaVec = list[i].transform.position - this.transform.position;
                deltaVec.y = 0;
                if (deltaVec.sqrMagnitude < npc.sightSqr)
                {
                    // Aggro counts only the health actually restored: with MaxHp 100, prevHp 90
                    // and value 30, toHealVal is 100 - 90 = 10; at full health it is 0 and no
                    // aggro is added.
                    int toHealVal = MaxHp < prevHp + value ? MaxHp - prevHp : value;
                    if (toHealVal > 0)
                        npc.aggroManager.AddAggro(other, toHealVal);
                }
            }

        }

    }

    /// <summary>
    /// Setting the same value does nothing. The delta is taken before clamping, so hp 30 set to -20
    /// reports -50, stores 0 and calls OnDie before the view and the callback are updated.
    /// </summary>
    public virtual void SetHp(int value)
    {
        if (hp == value)
            return;
        int deltaVal = value - hp;
        hp = value;
        if (hp <= 0)
        {
            hp = 0;
            OnDie();
        }

        // The upper clamp runs after the death check, so overheal is trimmed to MaxHp without
        // notice.
        if (hp > MaxHp)
            hp = MaxHp;

        // The view must be an LFActor3DView, because the cast throws for any other view type.
        GetView<LFActor3DView>().SetHp(this.MaxHp, this.hp);

        if (this.onChangeHp != null)
            this.onChangeHp(this.playerID, this.hp, deltaVal);

    }

    /// <summary>
    /// ReduceHp and IncreaseHp both change hp through here; zero is ignored so that SetHp fires no
    /// callbacks.
    /// </summary>
    public virtual void AddHp(int addvalue)
    {
        if (addvalue == 0)
            return;

        int targetHp = hp + addvalue;
        this.SetHp(targetHp);
    }

    public virtual void OnHit(LFActor other, int damage, PlayerStatus cc, float during, string opt = null, bool trueDamage = false, bool absorb = false)
    {
    }

    public virtual void OnHeal(LFActor other, int recover)
    {

    }



    public virtual void OnDamage(LFActor attacker, int damage, bool isCritical, bool isAvoid, bool isDash)
    {

    }

    public virtual void OnHealing(int value, LFActor other = null)
    {

    }

    public virtual void OnHitNonPlayer(NONPLAYERDAMAGETYPE type, int damage)
    {

    }

    public virtual void OnDamageNonPlayer(NONPLAYERDAMAGETYPE type, int damage)
    {

    }

    public virtual void OnAttack(LFActor target)
    {

    }



    public virtual void OnAttack(float angle)
    {

    }


    public virtual void OnAttack(int comboCount, float angle)
    {

    }

    public virtual void OnChargeAttack(float angle, Vector3 releasePos)
    {

    }

    public virtual void OnAttackCancel()
    {

    }

    public virtual void OnComboFire(int combo, float angle)
    {

    }

    public virtual void OnSkillUse(int id)
    {
    }

    /// <summary>
    /// Skips actors the status manager already marks dead; otherwise plays the view's death and
    /// broadcasts it with this actor's photon view id.
    /// </summary>
    public virtual void OnDie()
    {
        if (statusEffectManager.CurrentDie() == true)
            return;

        View.OnDie();
        Singleton<LFNetworkManager>.Instance.SendDieMessage(this.photonView.viewID);
    }

    /// <summary>
    /// Destroys the object through Photon so that it is removed on every client; OnDestroy then
    /// unregisters it.
    /// </summary>
    public void DieAnimationFinish()
    {
        PhotonNetwork.Destroy(this.gameObject);
    }

    public virtual void Fire(int combo)
    {
    }

    public virtual void OnFireWeapon(int param)
    {
        //걍 무시

    }

    public virtual void OnFireWeapon(int combo, float angle)
    {
        //걍 무시
    }

    public virtual void OnFireWeaponFinish(int param)
    {
        //걍 무시
    }

    /// <summary>
    /// Running multiplies the base speed by 1.5, so a Speed of 4 becomes 6.
    /// </summary>
    public virtual float GetSpeed()
    {
        float speed = 0;
        speed += this.Speed;

        if (this.statusEffectManager.IsRun() == true)
        {
            speed *= 1.5f;
        }

        return speed;
    }

    public virtual float GetChargeMoveSpeed()
    {
        return 0.0f;
    }

    public virtual float GetStiffeningTime(int comboCount)
    {
        return 0.5f;
    }

    public virtual float GetBulletSpeed(int comboCount)
    {
        return 12;
    }

    /// <summary>
    /// Undoes the registrations: removes the actor from the game's actor manager and removes its
    /// object from the Photon mono message targets that OnPhotonInstantiate added it to.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (LFGameManager.Instance != null)
            LFGameManager.Instance.ActorManager.RemoveActor(this);
        if (PhotonNetwork.SendMonoMessageTargets != null)
            if (PhotonNetwork.SendMonoMessageTargets.Contains(this.gameObject))
                PhotonNetwork.SendMonoMessageTargets.Remove(this.gameObject);
    }

    public virtual void Die()
    {

    }

    public virtual void Revive()
    {

    }

    public virtual void OnRevive()
    {

    }

    /// <summary>
    /// Runs only when IsAttackDashPlayer accepts this combo, then resets the status manager's
    /// attack frame counters and flags the dash; the base IsAttackDashPlayer always returns false.
    /// </summary>
    public virtual void AttackDash(int comboCount)
    {
        if (this.IsAttackDashPlayer(comboCount) == true)
        {
            this.statusEffectManager.attackingFrame = 0;
            this.statusEffectManager.AttackingDash = true;
            this.statusEffectManager.attackingFrameDuration = 0;
        }
    }

    public virtual void ForceIdle()
    {
    }

    /// <summary>
    /// Registers the object as a Photon mono message target so that it receives Photon callbacks;
    /// OnDestroy removes it.
    /// </summary>
    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        base.OnPhotonInstantiate(info);
        if (PhotonNetwork.SendMonoMessageTargets != null)
            PhotonNetwork.SendMonoMessageTargets.Add(this.gameObject);
    }

    public virtual bool IsMovingShot()
    {
        return false;
    }

    public virtual float GetChargeMaxTime()
    {
        return 2.0f;
    }

    public virtual bool IsAttackDashPlayer(int comboCount)
    {
        return false;
    }

    public virtual void OnAnimEvent(string key, string param)
    {

    }

    /// <summary>
    /// Unlike IsSendNetwork this does not check the room, so offline it simply reflects IsMine.
    /// </summary>
    public virtual bool IsProcessIsMine()
    {
        return IsMine;
    }

    public virtual bool IsSendNetwork()
    {
        if (!PhotonNetwork.inRoom)
            return false;

        return IsMine;
    }


    public bool IsMine
    {
        get
        {
            return this.isMine;
        }
        protected set
        {
            this.isMine = value;
        }
    }

    /// <summary>
    /// Looks up the "Bip001" bone under the 3D view's rotation object and caches it. For a missing
    /// or non-3D view, or when the bone is not found, it returns the actor's own transform without
    /// caching, so the search repeats on later calls.
    /// </summary>
    public Transform GetCenterTransform()
    {
        if (this.centerTransform != null)
            return this.centerTransform;

        if (this.View == null)
            return this.gameObject.transform;

        LFActor3DView view = this.View as LFActor3DView;
        if (view == null || view.rotationObj == null)
            return this.gameObject.transform;

        this.centerTransform = Util.FindDeepChild(view.rotationObj.transform, "Bip001");
        if (this.centerTransform == null)
            return this.gameObject.transform;

        return this.centerTransform;
    }

    protected virtual void OnChangeStatus(PlayerStatus oldStatus, PlayerStatus newStatus)
    {
    }

    public virtual void SetWeapon()
    {

    }

    /// <summary>
    /// comboCount is 1-based: combo 1 maps to index 0, and anything below 1 or beyond the array
    /// gives null.
    /// </summary>
    public virtual LFWeaponBase GetWeaponComponent(int comboCount)
    {
        if (comboCount <= 0 || comboCount > this.weaponComponent.Length)
            return null;

        return this.weaponComponent[comboCount - 1];
    }

    public virtual LFWeaponData GetWeaponData(int comboCount)
    {
        if (comboCount <= 0 || comboCount > this.weaponComponent.Length)
            return null;

        return this.weaponComponent[comboCount - 1].GetWeaponData();
    }

    public virtual int GetDamage()
    {
        return 0;
    }

    public virtual int GetDamage(int comboCount)
    {
        return 0;
    }

    /// <summary>
    /// Sends a damage message from this actor's view to other's view, but only when other is the
    /// locally owned networked actor and both actors have photon views.
    /// </summary>
    public virtual void OnSendDamage(LFActor other, int damage, PlayerStatus cc, float during, string opt, bool isdashattack, bool isavoid, bool iscritical)
    {
        if (other.IsSendNetwork() == false)
            return;

        if (this.photonView == null || other.photonView == null)
            return;

        Singleton<LFNetworkManager>.Instance.SendPlayerDamage(this.photonView.viewID, other.photonView.viewID, damage, iscritical, isavoid, isdashattack);
    }

    public virtual float GetAttackDistance()
    {
        return 0;
    }

    /// <summary>
    /// Applies the effect locally first, then inside a room broadcasts it with other as the source
    /// and this actor as the target.
    /// </summary>
    public virtual void SetPlayerEffect(LFActor other, PlayerEffect type, float duration)
    {
        this.statusEffectManager.GetEffect(type, duration);

        if (PhotonNetwork.inRoom)
            Singleton<LFNetworkManager>.Instance.SendSetPlayerEffect(other.photonView.viewID, this.photonView.viewID, type, duration);
    }

    /// <summary>
    /// The status manager's defender modifiers adjust the damage first; a critical then multiplies
    /// it by 1.5 and rounds, so 14 becomes 21.
    /// </summary>
    protected virtual void ProcessDamage(ref int rawDamage, bool isCritical)
    {
        this.statusEffectManager.GetDefenderDamage(ref rawDamage);

        float cri = 1.5f;

        if (isCritical == true)
        {
            float criFloat = (float)rawDamage * cri;
            rawDamage = Mathf.RoundToInt(criFloat);
        }
    }

    /// <summary>
    /// Null or empty does nothing; otherwise the option is broadcast with this actor's view id and
    /// then applied locally through OnProcessOpt.
    /// </summary>
    protected void ProcessOpt(string opt)
    {
        if (string.IsNullOrEmpty(opt) == true)
            return;

        Singleton<LFNetworkManager>.Instance.SendPlayerOPT(this.photonView.viewID, opt);

        OnProcessOpt(opt);
    }

    /// <summary>
    /// Only "all_debuff" has an effect, removing effects through the status manager; any other
    /// option is ignored.
    /// </summary>
    public void OnProcessOpt(string opt)
    {
        if (string.IsNullOrEmpty(opt) == true)
            return;

        switch (opt)
        {
            case "all_debuff":
                this.statusEffectManager.AllEffectRemove(false);
                break;
        }
    }

    /// <summary>
    /// Idle and sleep mode cancel the CC. Each listed CC is blocked by blanket immunity
    /// (all-immunization, invincible, or invincible and untargetable) or by its own immunity flag,
    /// and CC types without a case pass straight through.
    /// </summary>
    protected virtual void ProcessCC(LFActor other, PlayerStatus cc, float duration)
    {
        if (cc == PlayerStatus.Idle)
            return;

        if (this.GetSleepModeFlag() == true)
            return;

        switch (cc)
        {
            case PlayerStatus.Stiffening:
                {
                    if (this.statusEffectManager.totalEffectData.allImunization == true ||
                        this.statusEffectManager.totalEffectData.invinclible == true ||
                        this.statusEffectManager.totalEffectData.invinclibleAndNonTarget == true)
                        return;

                    if (this.statusEffectManager.totalEffectData.stiffeningImmunization == true)
                        return;
                }
                break;
            case PlayerStatus.Down:
                {
                    if (this.statusEffectManager.totalEffectData.allImunization == true ||
                        this.statusEffectManager.totalEffectData.invinclible == true ||
                        this.statusEffectManager.totalEffectData.invinclibleAndNonTarget == true)
                        return;

                    if (this.statusEffectManager.totalEffectData.downImmunization == true)
                        return;
                }
                break;
            case PlayerStatus.FireMove:
                {
                    if (this.statusEffectManager.totalEffectData.allImunization == true ||
                        this.statusEffectManager.totalEffectData.invinclible == true ||
                        this.statusEffectManager.totalEffectData.invinclibleAndNonTarget == true)
                        return;

                    if (this.statusEffectManager.totalEffectData.fireImmunization == true)
                        return;
                }
                break;
            case PlayerStatus.Air:
                {
                    if (this.statusEffectManager.totalEffectData.allImunization == true ||
                        this.statusEffectManager.totalEffectData.invinclible == true ||
                        this.statusEffectManager.totalEffectData.invinclibleAndNonTarget == true)
                        return;

                    if (this.statusEffectManager.totalEffectData.airImmunization == true)
                        return;
                }
                break;
            case PlayerStatus.Aya:
                {
                    if (this.statusEffectManager.totalEffectData.allImunization == true ||
                        this.statusEffectManager.totalEffectData.invinclible == true ||
                        this.statusEffectManager.totalEffectData.invinclibleAndNonTarget == true)
                        return;

                    if (this.statusEffectManager.totalEffectData.ayaImmunization == true)
                        return;
                }
                break;
            case PlayerStatus.Stun:
                {
                    if (this.statusEffectManager.totalEffectData.allImunization == true ||
                        this.statusEffectManager.totalEffectData.invinclible == true ||
                        this.statusEffectManager.totalEffectData.invinclibleAndNonTarget == true)
                        return;

                    if (this.statusEffectManager.totalEffectData.stunImmunization == true)
                        return;
                }
                break;
        }

        // The CC is applied locally before anything is sent, and it is sent only when other, the
        // source, is the locally owned networked actor.
        this.OnProcessCC(cc, duration);

        if (other.IsSendNetwork() == true)
            Singleton<LFNetworkManager>.Instance.SendPlayerCC(other.photonView.viewID, photonView.viewID, cc.ToString(), duration);
    }

    /// <summary>
    /// Applies the CC with no immunity checks. A positive Stiffening duration knocks the actor back
    /// for that time, while zero or less only flashes the view white for 0.2 seconds; FireMove uses
    /// the given duration and the remaining types a fixed 1.
    /// </summary>
    public virtual void OnProcessCC(PlayerStatus cc, float duration)
    {
        if (cc == PlayerStatus.Idle)
            return;

        switch (cc)
        {
            case PlayerStatus.Stiffening:
                {
                    if (duration <= 0.0f)
                    {
                        GetView<LFActor3DView>().ChangeColor(Color.white, 0.2f, false, true);
                        return;
                    }

                    KnockBack(duration);
                }
                break;
            case PlayerStatus.Down:
                this.Down();
                break;
            case PlayerStatus.FireMove:
                this.FireMove(duration);
                break;
            case PlayerStatus.Air:
                this.Air();
                break;
            case PlayerStatus.Aya:
                this.Aya();
                break;
            case PlayerStatus.Stun:
                this.Stun();
                break;
        }
    }

    private void Air()
    {
        this.statusEffectManager.ApplyStatus(PlayerStatus.Air, 1);
    }

    private void FireMove(float duration)
    {
        this.statusEffectManager.ApplyStatus(PlayerStatus.FireMove, duration);
    }

    private void Stun()
    {
        this.statusEffectManager.ApplyStatus(PlayerStatus.Stun, 1);
    }

    private void Down()
    {
        this.statusEffectManager.ApplyStatus(PlayerStatus.Down, 1);
    }

    private void KnockBack(float during)
    {
        this.statusEffectManager.ApplyStatusStiffening(during);
    }

    private void Aya()
    {
        this.statusEffectManager.ApplyStatus(PlayerStatus.Aya, 1);
    }

    /// <summary>
    /// Rolls an integer from 0 to 99 against a rate picked by other's type: this actor's
    /// status-manager rate when other is a player, or the boss or NPC data rate scaled by 0.001.
    /// Any other type never crits.
    /// </summary>
    protected virtual bool Critical(LFActor other)
    {
        switch (other.type)
        {
            case ActorType.Player:
                {
                    return UnityEngine.Random.Range(0, 100) < this.statusEffectManager.CirticalRate;
                }
            case ActorType.Boss:
                {
                    var boss = other as LFBossPlayer;
                    return UnityEngine.Random.Range(0, 100) < boss.bossData.stat_cri_rate * 0.001f;
                }
            case ActorType.Npc:
                {
                    var npc = other as LFNpc;
                    return UnityEngine.Random.Range(0, 100) < npc.npcData.stat_cri_rate * 0.001f;
                }
        }

        return false;
    }


    /// <summary>
    /// Evasion is read from this actor and aim from other, both scaled by 0.001, and a type with no
    /// case leaves its rate at 0. The result is true when a 0-99 roll exceeds aim minus evasion;
    /// raw aim 900 and evasion 200 give 0.7, so only a roll of 0 returns false.
    /// </summary>
    protected virtual bool Avoid(LFActor other)
    {
        float evaRate = 0f;
        switch (this.type)
        {
            case ActorType.Player:
                {
                    var player = this as LFPlayer;
                    evaRate = LFMasterData.Instance.GetAvoRate(player.raceData.racecode, player.mCharLevel) * 0.001f;
                    break;
                }
            case ActorType.Boss:
                {
                    var boss = this as LFBossPlayer;
                    evaRate = boss.bossData.stat_avo_rate * 0.001f;
                    break;
                }
            case ActorType.Npc:
                {
                    var npc = this as LFNpc;
                    evaRate = npc.npcData.stat_avo_rate * 0.001f;
                    break;
                }
        }

        float aimRate = 0f;
        switch (other.type)
        {
            case ActorType.Player:
                {
                    var player = other as LFPlayer;
                    aimRate = LFMasterData.Instance.GetAimRate(player.raceData.racecode, player.mCharLevel) * 0.001f;
                    break;
                }
            case ActorType.Boss:
                {
                    var boss = other as LFBossPlayer;
                    aimRate = boss.bossData.stat_aim_rate * 0.001f;
                    break;
                }
            case ActorType.Npc:
                {
                    var npc = other as LFNpc;
                    aimRate = npc.npcData.stat_aim_rate * 0.001f;
                    break;
                }
        }

        return UnityEngine.Random.Range(0, 100) > (aimRate - evaRate);
    }

    public virtual LFPlayerStatusEffectBase GetRushEffect()
    {
        return null;
    }

    public virtual Vector3 GetWeaponFirePosition()
    {
        return this.transform.position;
    }

    public virtual float GetTotalValue(TOTALVALUETYPE type)
    {
        return 0.0f;
    }

    public virtual void AddTotalValue(TOTALVALUETYPE type, float value)
    {

    }

    /// <summary>
    /// Eases CurrentRotation from its current value to goalAngle over duration seconds, one step
    /// per frame, and ends at once if the angle already matches. Each step goes through the setter,
    /// so the view turns with it.
    /// </summary>
    public IEnumerator SetRotationCo(float goalAngle, float duration = 0.15f)
    {
        if (this.CurrentRotation == goalAngle)
        {
            yield break;
        }

        float elapsed = 0.0f;

        AnimationCurve cu = AnimationCurve.EaseInOut(0f, this.CurrentRotation, duration, goalAngle);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

            float value = cu.Evaluate(elapsed);
            this.CurrentRotation = value;

            yield return null;
        }
    }

    public virtual bool GetSleepModeFlag()
    {
        return false;
    }

    public virtual void OnEnterBackground()
    {

    }

    /// <summary>
    /// Resets the view's animation and forces Idle for 1 second, so the actor resumes from a
    /// neutral state after returning to the foreground.
    /// </summary>
    public virtual void OnEnterForeground()
    {
        if (this.View != null)
            this.View.ResetAnimation();

        this.statusEffectManager.ApplyStatus(PlayerStatus.Idle, 1.0f);
    }

    /// <summary>
    /// Keys for the statistics handled by GetTotalValue and AddTotalValue; ReduceHp records damage
    /// received under DAMAGE.
    /// </summary>
    public enum TOTALVALUETYPE
    {
        ATTACK,
        HEAL,
        DAMAGE,
        RUN// 가능한 달린 거리
    }
}
