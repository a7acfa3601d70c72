/*
 * Holds the NPC finite-state machine states. The generic base casts the owner to T, resets the
 * per-state timers on entry, and requests transitions through the owner's LFNpcAIController. The
 * attack state faces its target on entry and waits obstacleAvoidanceTime before the first attack.
 * After that it waits animation length plus delay plus 2 seconds between attacks. When a retarget
 * lands outside the min/max range, it asks for chase, and when the target is lost it asks for
 * idle.
 */
using UnityEngine;


public abstract class LFFSMGenericState<T> : FSMState where T : LFActor
{
    protected T mOwner;
    protected float stateTime;
    protected float updateTime;
    protected float processTime;

    protected bool doneAction;

    protected readonly float m_fUpdateLimitTime = 0.5f;

    public LFFSMGenericState(LFActor owner) : base()
    {
        // The owner becomes null if it is not a T; SetTransition then does nothing.
        mOwner = owner as T;
    }

    public override void DoBeforeEntering()
    {
        stateTime = 0.0f;
        updateTime = 0.0f;
        processTime = 0.0f;

        doneAction = false;
    }

    public override void DoBeforeLeaving()
    {
        
    }

    protected void SetTransition(int transition)
    {
        if (mOwner)
        {
            // This assumes the owner's controller is an LFNpcAIController.
            LFNpcAIController controller = mOwner.Controller as LFNpcAIController;
            controller.fsmSystem.PerformTransition(transition);
        }
    }
}

public class LFFSMNpcAttack : LFFSMGenericState<LFNpc>
{
    private const float obstacleAvoidanceTime = 0.2f;
    bool obstacleAvoidanceCheck = false;
    float maxAttackDistanceSqr;
    float minAttackDistanceSqr;
    bool firstAttack = true;

    public LFFSMNpcAttack(LFNpc owner) : base(owner) 
    {
        m_nStateID = FSMSTATE.FSMSTATE_ATTACK;

        // The squares are computed once at construction, so distances can be compared with
        // sqrMagnitude without a square root. An attack distance of 5 gives 25.
        maxAttackDistanceSqr = mOwner.GetAttackDistance() * mOwner.GetAttackDistance();
        minAttackDistanceSqr = mOwner.GetMinAttackDistance() * mOwner.GetMinAttackDistance();
    }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();

        // Because updateTime starts at 0, the first attack comes 0.2 s after entering the state.
        stateTime = obstacleAvoidanceTime;
        updateTime = 0.0f;

        firstAttack = true;
        obstacleAvoidanceCheck = false;

        if(mOwner.currentFireTarget != null)
        {
            Vector3 dir = mOwner.currentFireTarget.transform.position - mOwner.transform.position;
            dir.y = 0.0f;

            float angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
            if (angle < 0.0f)
                angle += 360.0f;

            mOwner.CurrentRotation = angle;
        }

        // Low-quality avoidance is switched on only for NPCs that can move. Think switches it off
        // after obstacleAvoidanceTime, and DoBeforeLeaving switches it off on exit.
        if (mOwner.navMeshAgent != null && mOwner.npcData.stat_mov > 0.0f)
        {
            mOwner.navMeshAgent.obstacleAvoidanceType = UnityEngine.AI.ObstacleAvoidanceType.LowQualityObstacleAvoidance;
        }
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();

        if (mOwner.navMeshAgent != null && mOwner.npcData.stat_mov > 0.0f)
        {
            mOwner.navMeshAgent.obstacleAvoidanceType = UnityEngine.AI.ObstacleAvoidanceType.NoObstacleAvoidance;
        }
    }

    public override void Think()
    {
        // Time.smoothDeltaTime drives this timer, not the controller's delta.
        updateTime += Time.smoothDeltaTime;

        if (!obstacleAvoidanceCheck && updateTime >= obstacleAvoidanceTime)
        {
            if (mOwner.navMeshAgent != null && mOwner.npcData.stat_mov > 0.0f)
            {
                mOwner.navMeshAgent.obstacleAvoidanceType = UnityEngine.AI.ObstacleAvoidanceType.NoObstacleAvoidance;
            }

            obstacleAvoidanceCheck = true;
        }

        if (!firstAttack)
        {
            // An animation of 1.0 s and a delay of 500 ms give 1.0 + 0.5 + 2.0 = 3.5 s between
            // attacks.
            stateTime = mOwner.curAttackAniTimeLength + (mOwner.npcData.atk_1_time_delay * 0.001f) + 2.0f;
        }

        if(mOwner.currentFireTarget == null || mOwner.currentFireTarget.statusEffectManager.CurrentDie())
        {
            SetTransition(FSMSTATE.FSMSTATE_IDLE);
        }
        else
        {
            // Once an attack is due, a follow-up attack's target switches to the living actor with the
            // most aggro, and the state chases if it is outside the min/max ring.
            if (updateTime >= stateTime)
            {
                LFActor baseActor = firstAttack ? mOwner.currentFireTarget : mOwner.aggroManager.GetMostAggroActor();
                if (baseActor == null)
                {
                    // 쳐다보지도 않은 적은 타겟으로 하지 않는다. 왜냐하면 공격을 보고 추적하는 것이기 때문이다.
                    SetTransition(FSMSTATE.FSMSTATE_IDLE);
                }
                else
                {
                    mOwner.currentFireTarget = baseActor;

                    Vector3 dir = mOwner.currentFireTarget.transform.position - mOwner.transform.position;
                    dir.y = 0.0f;

                    float distance = dir.sqrMagnitude;
                    if (distance > maxAttackDistanceSqr || distance < minAttackDistanceSqr)
                        SetTransition(FSMSTATE.FSMSTATE_CHASE);
                }
            }
        }
    }

    public override void Process()
    {
        // If the attack fails, for example because a wall blocks the line, updateTime stays past
        // stateTime and the attack is retried every frame.
        if (updateTime >= stateTime && mOwner.statusEffectManager.AbleAttack())
        {
            if (AttackToPlayer(mOwner.currentFireTarget))
            {
                // Resetting updateTime makes the next attack wait the full stateTime that Think
                // computes.
                firstAttack = false;
                updateTime = 0.0f;
            }
        }
    }

    protected bool AttackToPlayer(LFActor target)
    {
        if (!mOwner.statusEffectManager.AbleAttack())
            return false;

        if (!LFGameManager.Instance.Rule.IsAttackableTarget(this.mOwner, target))
            return false;

        // 벽을 무시하는 몬스터라면 벽체크를 막아둔다.
        if (!mOwner.IsTraitProperty("pass_wall"))
        {
            UnityEngine.AI.NavMeshHit hit;
            if (UnityEngine.AI.NavMesh.Raycast(mOwner.transform.position, target.transform.position, out hit, -1))
                return false;
        }

        Vector3 pos = target.transform.position - mOwner.transform.position;
        pos.y = 0.0f;


        // The heading uses the same convention as movement: degrees clockwise from +Z, wrapped
        // into 0 to 360.
        float angle = Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg;
        if (angle < 0.0f)
            angle += 360.0f;

        mOwner.OnAttack(angle);
        return true;
    }
}
