/*
 * Drives a character's Animator from game code and passes animation callbacks back to the owning
 * actor. Start caches the Animator and its trigger names, and the SetTrigger and ResetTrigger
 * wrappers skip any name the controller lacks. Most play methods act only on the locally owned
 * actor. In test or capture scenes the ownership checks are bypassed and Update polls the
 * keyboard. Each frame CheckMove copies the move and run flags into Animator bools, and state
 * enter and exit callbacks push matching statuses into the actor's status effect manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using AnimatorParam = System.Collections.Generic.Dictionary<string, UnityEngine.AnimatorControllerParameter>;

[ExecuteInEditMode]
public class LFPlayerAnimatorController : Photon.PunBehaviour
{
    public int                      ownerid;
    private Animator                animator;

    public LFActor                       owner;

    private bool                    attacking = false;

    private bool                    IsAnimationTest = false;

    /// <summary>
    /// Trigger parameters of the Animator keyed by name, filled once in Start; it stays null until
    /// then, so HasTrigger reports false before Start runs.
    /// </summary>
    protected AnimatorParam         triggerLists;

    /// <summary>
    /// Requested locomotion flags; they reach the Animator only through CheckMove on the next
    /// Update, not when they are set.
    /// </summary>
    bool                            move = false;
    bool                            run = false;

    public delegate void OnStateExitDelegate(AnimatorStateInfo info);
    protected OnStateExitDelegate   stateExitDelegate;

    public delegate void OnStateEnterDelegate(AnimatorStateInfo info);
    public OnStateEnterDelegate     stateEnterDelegate;

    public delegate void OnStartDelegate();
    public OnStartDelegate          onMoveStartDelegate;
    public OnStartDelegate          onRunStartDelegate;

    public OnStartDelegate          onFireStartDelegate;

    public bool isInGameUse = true;
    void Awake()
    {
        isInGameUse = true;

        // Test and capture scenes switch off the ownership checks in the play methods and turn on
        // keyboard control in Update.
        IsAnimationTest = SceneManagerHelper.ActiveSceneName == "AnimationTestScene" || SceneManagerHelper.ActiveSceneName == "CharCaptureScene";
    }

    protected bool HasTrigger(string name)
    {
        // Also covers calls made before Start has cached the Animator.
        if (animator == null || triggerLists == null)
            return false;

        return triggerLists.ContainsKey(name);
    }

    public void SetTrigger(string name)
    {
        if (!HasTrigger(name))
            return;

        animator.SetTrigger(name);
    }

    public void ResetTrigger(string name)
    {
        if (!HasTrigger(name))
            return;

        animator.ResetTrigger(name);
    }

    public void SetFloat(string name, float value)
    {
        // Unlike the trigger wrappers, float and state-name calls go straight to the Animator, so
        // Start must have run first.
        animator.SetFloat(name, value);
    }

    public void SetPlay(string name)
    {
        animator.Play(name);
    }

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();

        if (animator)
        {
            triggerLists = new AnimatorParam();

            // Only trigger parameters are cached; bool and float parameters are set by name
            // without a lookup.
            for (int i = 0; i < animator.parameterCount; i++)
            {
                if (animator.parameters[i].type == AnimatorControllerParameterType.Trigger)
                {
                    triggerLists.Add(animator.parameters[i].name, animator.parameters[i]);
                }
            }
        }

        if (!isInGameUse)
            return;
    }

    public void Init(LFActor actor)
    {
        // Test scenes skip setup, which leaves owner unset.
        if (IsAnimationTest)
            return;

        this.owner = actor;

        // Resets the local transform so the model sits exactly on its parent before the owner is
        // told that loading has finished.
        this.transform.localPosition = new Vector3(0, 0, 0);
        this.transform.localScale    = new Vector3(1, 1, 1);
        this.transform.localRotation = Quaternion.identity;

        this.owner.OnLoadComplete();
    }

    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        base.OnPhotonInstantiate(info);

        var view = this.GetComponent<PhotonView>();
        if (view == null)
            return;
        object[] data = view.instantiationData;
        // Without instantiation data the owner id comes from the PhotonView; otherwise the first
        // data element must hold the owning actor's id as an int.
        if (data == null)
            ownerid = photonView.ownerId;
        else
            ownerid = (int)data[0];

        SetPlayerViewByNetwork();

        if (PhotonNetwork.SendMonoMessageTargets != null)
        {
            // Registering lets Photon's SendMonoMessage callbacks reach this object; OnDestroy
            // removes it again.
            PhotonNetwork.SendMonoMessageTargets.Add(this.gameObject);
        }
    }

    void OnDestroy()
    {
        if (PhotonNetwork.SendMonoMessageTargets != null
                && PhotonNetwork.SendMonoMessageTargets.Contains(this.gameObject))
        {
            PhotonNetwork.SendMonoMessageTargets.Remove(this.gameObject);
        }
    }

    // network와 연결되고나서 통신하기 전까지 time이 있는것 같음.
    void SetPlayerViewByNetwork()
    {
        // Skipped only on the master client when IsCreateObjectWithSync is false.
        if (LFGameManager.IsCreateObjectWithSync() || PhotonNetwork.isMasterClient == false)
        {
            var actor = LFGameManager.Instance.ActorManager.GetActor(ownerid);
            if (actor != null)
            {
                actor.GetView<LFActor3DView>().SetRotationObject(this.gameObject);
                switch(actor.type)
                {
                    case ActorType.Player:
                        break;
                    case ActorType.Npc:
                        break;
                    case ActorType.Boss:
                        break;
                }
            }
            else
            {
                // The actor may not exist yet, so the lookup is retried every second until
                // GetActor returns it.
                Invoke("SetPlayerViewByNetwork", 1f);
            }
        }
    }

    public void AttackStart(int combo)
    {
        // Attack events are handled only on the locally owned instance or in a test scene, so
        // remote copies neither fire nor dash.
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        // 애니메이션 속도에 따라서 prefab의 애니매이션 바뀌므로 코스튬에 있는
        // 오브젝트로 이벤트 처리.
        if (owner)
        {
            // Fire and AttackDash both receive the combo index supplied by the animation event.
            owner.Fire(combo);
            owner.AttackDash(combo);
        }

        // 다음콤보
        animator.SetBool("attack_cancel", true);
    }

    public void AnimEvent(string eventparam)
    {
        
        // Splits at the first underscore only: "sound_hit_01" gives type "sound" and param
        // "hit_01", while "shake" gives type "shake" and an empty param.
        int splitpos = eventparam.IndexOf("_");
        string type = string.Empty;
        string param = string.Empty;
        if (splitpos < 0) 
        {
            type = eventparam;
            param = string.Empty;
        }
        else
        {
            type = eventparam.Substring(0, splitpos);
            param = eventparam.Substring(splitpos + 1);
        }
        

        if (owner)
            owner.OnAnimEvent(type, param);
    }
    public void PlayAttack(int comboCount)
    {
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        // Attacks are ignored while the Animator's down bool is set.
        if (animator.GetBool("down"))
            return;

        // Marks an attack in progress so that AttackCancel is allowed to act.
        attacking = true;
        // The trigger name is built from the count, e.g. comboCount 2 fires "attack2"; a count
        // with no matching trigger does nothing.
        SetTrigger("attack" + comboCount);
    }

    public void PlayAttack1()
    {
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        if (animator.GetBool("down"))
            return;

        attacking = true;
        SetTrigger("attack1");
    }

    public void PlayAttack3()
    {
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        if (animator.GetBool("down"))
            return;

        attacking = true;
        
        // Clears pending idle and rush triggers so neither can take the transition ahead of the
        // third attack.
        ResetTrigger("idle");
        ResetTrigger("rush");
        SetTrigger("attack3");
    }

    public void AttackCancel()
    {
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        // Cancelling applies only after an attack has been started here.
        if (!attacking)
            return;

        animator.SetBool("attack_cancel", true);
    }

    public void ForceIdle()
    {
        if(animator != null)
        {
            // Pending fire and rush triggers are cleared first so idle is the only queued action.
            ResetTrigger ("fire");
            ResetTrigger ("rush");
            SetTrigger ("idle");
        }
        attacking = false;
    }

    public void RealForceIdle()
    {
        if(animator != null)
        {
            ResetTrigger ("fire");
            ResetTrigger ("rush");
            SetTrigger ("idle");
        }
        attacking = false;
    }

    public void KnockBack()
    {
        // Does not retrigger while the base layer already plays behit, or while the down bool is
        // set.
        if (IsCurAnimation("behit"))
            return;

        if (animator.GetBool("down"))
            return;

        ResetTrigger ("idle");
        SetTrigger("behit");

        // Clearing the flags makes the next CheckMove write move and run as false.
        move = false;
        run = false;
    }

    public void Aya()
    {
        if (IsCurAnimation("aya"))
            return;

        if (animator.GetBool("down"))
            return;

        SetTrigger("aya");
    }

    public void Skill()
    {

        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        if (animator.GetBool("down"))
            return;

        SetTrigger("skill");
    }

    public void Die()
    {
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        move = false;
        run = false;

        animator.SetBool ("move", false);
        animator.SetBool ("smove", false);
        animator.SetBool ("run", false);

        // Every pending action trigger is cleared so that down is the only one left set.
        ResetTrigger("behit");
        ResetTrigger("aya");
        ResetTrigger("stun");
        ResetTrigger("attack1");
        ResetTrigger("attack2");
        ResetTrigger("attack3");
        ResetTrigger("skill");
        ResetTrigger("air");
        ResetTrigger("fire");
        ResetTrigger("idle");

        SetTrigger("down");
    }

    public bool IsCurAnimation(string animname)
    {
        if (animator == null)
            return false;

        // Only the base layer's current state is checked; during a transition this is still the
        // source state.
        var anim = animator.GetCurrentAnimatorStateInfo(0);
        if (anim.IsName(animname))
        {
            return true;
        }

        return false;
    }

    public void Down()
    {
        // Down is not requested again while the air or down state plays; unlike Air, it does not
        // check the down bool.
        if (IsCurAnimation("air") || IsCurAnimation("down"))
            return;

        SetTrigger("down");
    }

    public void Air()
    {
        if (IsCurAnimation("air") || IsCurAnimation("down"))
            return;

        if (animator.GetBool("down"))
            return;

        SetTrigger("air");
    }

    public void FireMove()
    {
        if (IsCurAnimation("fire"))
            return;

        if (animator.GetBool("down"))
            return;

        SetTrigger("fire");
    }

    public void Rush()
    {
        if (IsCurAnimation("rush"))
            return;

        SetTrigger("rush");
    }

    public void Winning()
    {
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        SetTrigger("winning");
    }

    public void Exhaust()
    {
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        SetTrigger("exhaust");
    }

    public void BossEnd()
    {
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        SetTrigger("bossend");
    }

    public void StunAction()
    {
        if (IsCurAnimation("stun"))
            return;

        if (animator.GetBool("down"))
            return;

        // A pending rush is cleared so it cannot override the stun.
        ResetTrigger("rush");

        SetTrigger("stun");
    }

    public bool IsIdle()
    {
        // Needs the Animator cached by Start, since there is no null check here.
        var anim = animator.GetCurrentAnimatorStateInfo(0);

        return anim.IsName("idle");
    }

    public int GetCurAttackComboValue()
    {
        var anim = animator.GetCurrentAnimatorStateInfo(0);
        // Maps states named attr1 to attr5 to the values 1 to 5; any other state, idle included,
        // gives 0.
        if (anim.IsName("attr1"))
        {
            return 1;
        }
        else if (anim.IsName("attr2"))
        {
            return 2;
        }
        else if (anim.IsName("attr3"))
        {
            return 3;
        }
        else if (anim.IsName("attr4"))
        {
            return 4;
        }
        else if (anim.IsName("attr5"))
        {
            return 5;
        }
        return 0;
    }

    void Update()
    {
        // Keyboard input is read before CheckMove, so the flags it sets reach the Animator in the
        // same frame.
        if (IsAnimationTest)
            CheckKey();

        CheckMove();
    }

    void CheckKey()
    {
        // attck
        if (Input.GetKeyDown(KeyCode.A)) { PlayAttack1(); }
        // knockback
        if (Input.GetKeyDown(KeyCode.S)) { KnockBack(); }
        // aya
        if (Input.GetKeyDown(KeyCode.D)) { Aya(); }
        // skill
        if (Input.GetKeyDown(KeyCode.F)) { Skill(); }
        // down
        if (Input.GetKeyDown(KeyCode.G)) { Down(); }
        // air
        if (Input.GetKeyDown(KeyCode.H)) { Air(); }

        if (Input.GetKeyDown(KeyCode.J)) { FireMove(); }
        if (Input.GetKeyDown(KeyCode.K)) { StunAction(); }

        // Both flags are cleared every frame and raised again only while an arrow key is held with
        // a shift key: Left Shift runs, Right Shift walks, and an arrow alone leaves the character
        // idle.
        SetMove(false);
        SetRun(false);
        if (Input.GetKey(KeyCode.UpArrow))
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                SetRun(true);
                Move();
            }
            if (Input.GetKey(KeyCode.RightShift))
            {
                Move();
            }
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                SetRun(true);
                Move();
            }
            if (Input.GetKey(KeyCode.RightShift))
            {
                Move();
            }
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                SetRun(true);
                Move();
            }
            if (Input.GetKey(KeyCode.RightShift))
            {
                Move();
            }
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                SetRun(true);
                Move();
            }
            if (Input.GetKey(KeyCode.RightShift))
            {
                Move();
            }
        }
    }

    public void SetRun(bool tf)
    {
        run = tf;
    }

    public void Move()
    {
        SetMove(true);
    }

    public void ForceMove()
    {
        // Bypasses the move flag; on the local or test instance, the next CheckMove overwrites
        // this bool with the flag's value.
        animator.SetBool("move", true);
    }

    public void SetMove(bool tf)
    {
        if (move == tf) return;
        move = tf;
    }

    void CheckMove()
    {
        // Actor를 생성하기 전에 호출이 될 수 있다.
        if (owner == null)
            return;

        // Remote copies are left alone, so only the locally owned or test instance writes these
        // bools.
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        // smove follows whether the owner's status effects report a heal aura.
        animator.SetBool("smove", owner.statusEffectManager.IsHealAure());

        animator.SetBool("move", move);
        animator.SetBool("run", run);

    }

    public void OnFireWeapon(int param)
    {
        // Weapon events are forwarded to the actor only on the local or test instance.
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        if(owner) owner.OnFireWeapon(param);
    }

    public void OnFireWeaponFinish(int param)
    { 
        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        if (owner) owner.OnFireWeaponFinish(param);
    }

    public void OnMoveAnimationStart()
    {
        // Optional hooks; nothing happens when no handler is assigned.
        if (onMoveStartDelegate != null)
            onMoveStartDelegate();
    }

    public void OnRunAnimationStart()
    {
        if (onRunStartDelegate != null)
            onRunStartDelegate();
    }

    public void OnFireAnimationStart()
    {
        if (onFireStartDelegate != null)
            onFireStartDelegate();
    }

    public void OnStateEnter(AnimatorStateInfo stateInfo)
    {
        if (owner == null)
            return;

        // The enter hook runs on every instance that has an owner, before the ownership check that
        // limits the status updates below.
        if (stateEnterDelegate != null)
            stateEnterDelegate(stateInfo);

        if (!IsAnimationTest && !owner.IsProcessIsMine())
            return;

        if (stateInfo.IsName("idle"))
        {
            // Entering idle applies the idle status and clears the requested locomotion flags, so
            // CheckMove stops asking for movement.
            owner.statusEffectManager.ApplyStatusIdle();
            SetMove(false);
            SetRun(false);
        }
        else if (stateInfo.IsName("move") || stateInfo.IsName("smove"))
        {
            owner.statusEffectManager.ApplyStatus(PlayerStatus.Move, 1.0f);
            // Reaching a move or run state ends any attack, so AttackCancel does nothing until the
            // next attack starts.
            attacking = false;
        }
        else if (stateInfo.IsName("run"))
        {
            owner.statusEffectManager.ApplyStatus(PlayerStatus.Run, 1.0f);
            attacking = false;
        }
        else if (stateInfo.IsName("att1") || stateInfo.IsName("att2") || stateInfo.IsName("att3"))
        {
            // Stores on the owner the clip length, in seconds, of the attack state being entered.
            owner.curAttackAniTimeLength = stateInfo.length;
        }
    }

    public void OnStateExit(AnimatorStateInfo stateInfo)
    {
        // The exit hook fires before the owner check, so it runs even when no owner is set.
        if (stateExitDelegate != null)
            stateExitDelegate(stateInfo);

        if (owner == null)
            return;

        if (stateInfo.IsName("air"))
        {
            // Leaving air applies the down status on every instance, local or remote.
            owner.statusEffectManager.ApplyStatus(PlayerStatus.Down, 1.0f);
        }

        if (stateInfo.IsName("att1") || stateInfo.IsName("att2"))
        {
            // Only remote copies outside test mode take this path: when an att1 or att2 exit lands
            // in idle, they reset their own idle status.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("idle") &&
                !IsAnimationTest && !owner.IsProcessIsMine())
            {
                owner.statusEffectManager.ApplyStatusIdle();
                attacking = false;
            }
        }
    }

    public void SetStateExitDelegate(OnStateExitDelegate exitdelegate)
    {
        // A new call replaces the previous handler rather than adding to it.
        stateExitDelegate = exitdelegate;
    }

    public void ChangeAnimationForCapture(int index)
    {
        IsAnimationTest = true;
        // The capture tool calls this right after instantiating the character, before its Start.
        if (animator == null)
            animator = GetComponent<Animator>();
        animator.SetBool("move", false);
        animator.SetBool("run", false);
        // Index 0 idles, 1 walks, 2 runs and 3 starts the first attack; 4 to 10 call Skill, Air,
        // Down, FireMove, StunAction, KnockBack and Aya, and any other index only clears move and
        // run.
        switch (index)
        {
            case 0: RealForceIdle(); break;
            case 1:
                animator.SetBool("run", false);
                animator.SetBool("move", true);
                break;
            case 2:
                animator.SetBool("run", true);
                animator.SetBool("move", true);
                break;

            case 3:
                // Same as PlayAttack1 but without its ownership and down checks.
                attacking = true;
                SetTrigger("attack1");
                break;
            case 4: Skill();  break;
            case 5: Air();  break;
            case 6: Down();  break;
            case 7: FireMove();  break;
            case 8: StunAction();  break;
            case 9: KnockBack(); break;
            case 10: Aya(); break;
        }

    }


    public int GetCharAnimationCount()
    {
        // Matches the seven indexes, 0 to 6, handled by ChangeCharAnimationByIndex.
        return 7;
    }

    public void ChangeCharAnimationByIndex(int index)
    {
        // Turning on test mode lets the ownership-gated calls below act on any instance.
        IsAnimationTest = true;
        switch (index)
        {
            case 0: RealForceIdle(); break;

            case 1:
                attacking = true;
                SetTrigger("attack1");
                break;
            case 2: Skill(); break;
            case 3: FireMove(); break;
            case 4: StunAction(); break;
            case 5: KnockBack(); break;
            case 6: Aya(); break;
        }
    }

    public float GetAnimSpeed()
    {
        if (animator != null)

        {
            return animator.speed;
        }
            // Falls back to normal speed 1 before an Animator is cached.
            return 1f;
    }

    public void SetAnimSpeed(float speed)
    {
        if (animator != null)
            
        {
            animator.speed = speed;
        }
    }

    public void ResetTriggerAndBool()
    {
        if (animator == null)
            return;
        // Resets every trigger and sets every bool to false; float and int parameters keep their
        // values.
        for (var i = 0; i < animator.parameterCount; ++i)
        {
            if (animator.parameters[i].type == AnimatorControllerParameterType.Trigger)
            {
                animator.ResetTrigger(animator.parameters[i].name); 
            }
            else if (animator.parameters[i].type == AnimatorControllerParameterType.Bool)
            {
                animator.SetBool(animator.parameters[i].name, false);
            }
        }
        SetTrigger("idle");//초기화가 끝나면 idle로 
    }
    
}
