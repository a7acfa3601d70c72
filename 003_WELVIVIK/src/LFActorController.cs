/*
 * Drives an actor's movement through its NavMeshAgent. Each UpdateLogic lets a subclass fill
 * velocityVector or dashVector in CalculateMoveValue, then moves the agent by that vector times
 * delta. ForceMove sets forceMove and switches the agent to path following, which suspends the
 * per-frame Move until StopForceMove clears the flag and stops the actor. Most other members are
 * virtual hooks that do nothing here, or that check whether the actor is dead before forwarding to
 * the LFActor.
 */
using UnityEngine;

public class LFActorController : MonoBehaviour {
	public UnityEngine.AI.NavMeshAgent agent;
	public LFActor actor;
	private Rigidbody _rigidbody;

	protected float curMoveSpeed;
	protected Vector2 stopDestPos;
	protected bool forceMove;
	public bool moveByAngle = true;

	protected Vector3 velocityVector = Vector3.zero;
	protected Vector3 dashVector = Vector3.zero;

	protected Vector3[] dirVecTops = new Vector3[4] { Vector3.up.normalized, Vector3.left.normalized, Vector3.down.normalized, Vector3.right.normalized };

	public virtual void OnInit(LFActor player)
	{
		this.actor = player;
		// The body is non-kinematic but has no gravity, so vertical position is left to the
		// NavMeshAgent.
		this._rigidbody = Util.GetOrAddComponent<Rigidbody>(gameObject);
		_rigidbody.useGravity = false;
		_rigidbody.isKinematic = false;
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
	}

	public virtual void UpdateLogic (float delta)
	{
		CalculateMoveValue(delta);
		
		if(agent && agent.isOnNavMesh && !forceMove)
		{
			// While an attacking dash is active, the dash vector replaces the walking velocity for
			// this step.
			if(actor.statusEffectManager.AttackingDash && actor.statusEffectManager.IsAttacking())
			{
				agent.Move(dashVector * delta);
			}
			else
				{
				agent.Move(velocityVector * delta);
			}
			
		}
	}

	public virtual void OnSpawnPlayer(Vector2 spawnPos)
	{
		this.OnStopPlayer();
		this.OnForceMovePlayer(spawnPos);
	}

	public virtual void OnStopPlayer()
	{
	}

	public virtual void OnForceMovePlayer(Vector2 pos)
	{
	}



	public virtual void Attack(int damage){}
	public virtual void Attack(int damage, float angle){}
	public virtual void Heal (int heal) { }
	public virtual void Skill (string skillName, int power){}
	public virtual void Die() {}

	public virtual void Turn (int dir) {		
	}

	public virtual void Accel (float angle) {
		if (actor.statusEffectManager.CurrentDie ()) {
			return;
		}
	}
	public virtual void Stop () {
		if (actor.statusEffectManager.CurrentDie ()) {
			return;
		}
		
		StopProcess ();
	}

	

	public virtual void Attack(){
		if (actor.statusEffectManager.CurrentDie ()) {
			return;
		}
		// The cast selects the OnAttack overload that takes an LFActor, passing no target.
		this.actor.OnAttack ((LFActor)null);
	}

	public virtual void OnAttacked(float angle)
	{
		
	}
	
	public virtual void SkillUse (int id) {
		if (actor.statusEffectManager.CurrentDie ()) {
			return;
		}

		this.actor.OnSkillUse (id);
	}

	void FixedUpdate () {
	}
	
	protected virtual void CalculateMoveValue(float delta) {

	}

	public virtual void Dash(float distance){}

	protected virtual void StopProcess(){
		if (actor.statusEffectManager.IsMoveOrRun ()) {
			this.actor.statusEffectManager.ApplyStatusIdle ();
			this.actor.View.ForceIdle ();
		}
		// Resets the values that UpdateLogic feeds to agent.Move, so the actor stops drifting on
		// the next step.
		curMoveSpeed = 0;
		velocityVector = Vector3.zero;
	}
	
	
	public enum TYPE
	{
		INPUT,
		AI,
		NETWORK_PLAYER
	}
	
	
	public virtual void ForceMove(Vector3 target, bool moveAnimation = true)
	{
		if (agent == null || agent.enabled == false)
		{
			return;
		}
		
		forceMove = true;
		agent.isStopped = false;
		agent.SetDestination(target);
		

		// The heading is measured from +z toward +x and folded into 0–360. A target straight along
		// +x gives Atan2(1, 0) = 90, and one along −x gives −90, which becomes 270.
		var direction = target - transform.position;
		var angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
		if (angle < 0f)
		{
			angle += 360f;
		}

		actor.CurrentRotation = angle;
		
		

		if (moveAnimation)
		{
			actor.View.OnMove();
			actor.statusEffectManager.ApplyStatus (PlayerStatus.Move, 1);
		}
	}
	
	public virtual void StopForceMove()
	{
		if (agent == null || agent.enabled == false)
		{
			return;
		}

		forceMove = false;
		agent.isStopped = true;
		// Goes through Stop, so a dead actor keeps its status, while a living one is set idle and
		// its velocity zeroed.
		actor.Controller.Stop();
	}
	
	public virtual void OnPlayerPush (Vector3 offset) {
		// Push offsets are applied even during a forced move, since only the on-NavMesh check
		// gates them.
		if (agent && agent.isOnNavMesh)
		{
			agent.Move (offset);
		}
	}

	public virtual void OnStartCharge()
	{
	}

	public virtual void OnEndCharge()
	{
	}

	public virtual float GetChargePercent()
	{
		return 0;
	}

	public virtual float GetChargeTime()
	{
		return 0;
	}

	public virtual bool IsAttackCharging()
	{
		return false;
	}
}
