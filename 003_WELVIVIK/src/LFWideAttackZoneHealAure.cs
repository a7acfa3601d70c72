/*
 * Runs a long-lived heal aura: a radius-3 capsule heals the owner and any actor the game rule
 * calls healable, once per configured tick interval for each target. The heal amount is fixed at
 * start from the owner's damage times a configured percentage. Process drives the owner's own
 * ticks. Trigger callbacks feed other actors through OnAttackActor, which keeps each target's last
 * heal time in the inherited targets list.
 */
using UnityEngine;

public class LFWideAttackZoneHealAure : LFWideAttackZone
{
	private float LastSelfHealTime;
	private int healDamage;
	private float healDuration;

	public LFWideAttackZoneHealAure()
	{
	}

	public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
	{
		if (this.isStart)
		{
			return;
		}
		// logicDuration equals lifeTime because the trigger handlers stop once curDuration reaches
		// logicDuration.
		this.lifeTime = 1000f;
		this.logicDuration = this.lifeTime;
		this.ccStatus = PlayerStatus.Stiffening;
		this.ccDuration = 1f;
		LFPlayer player = (LFPlayer)actor;
		if (player != null)
		{
			this.blockDamage = 0;
			this.actorDamage = 0;
		}
		else
		{
			this.blockDamage = 0;
			this.actorDamage = 0;
		}
		this.AddCapsuleCollider(3f, Vector3.zero);
		this.healDuration = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_PALADANCE_TICK_INTERVAL");
		// Example: owner damage 200 and a ratio of 15 give RoundToInt(200 * 15 * 0.01) = 30 health
		// per tick.
		this.healDamage = Mathf.RoundToInt((float)player.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat("CHARGE_PALADANCE_ATKRATIO_HEAL") * 0.01f);
		// Backdating the last self-heal by one interval makes the first Process call heal the
		// owner at once.
		this.LastSelfHealTime = Time.time - this.healDuration;
		base.StartEffect(actor, pos, selfdelete, PlayerStatus.None, 0f, 0);
	}

	public override void Process()
	{
		base.Process();
		if (!this.isStart)
		{
			return;
		}
		// The owner is healed here rather than through triggers, and is skipped while dead.
		if (Time.time - this.LastSelfHealTime >= this.healDuration && !this.mOwner.statusEffectManager.CurrentDie())
		{
			this.OnHitActor(this.mOwner);
			this.LastSelfHealTime = Time.time;
		}
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if (this.curDuration >= this.logicDuration)
		{
			return;
		}
		LFActor otherActor = other.GetComponent<LFActor>();
		if (otherActor)
		{
			if (this.bSelfTest)
			{
				this.OnAttackActor(otherActor);
				return;
			}
			bool isHealable = LFGameManager.Instance.Rule.IsHealableTarget(this.mOwner, otherActor);
			if (isHealable)
			{
				this.OnAttackActor(otherActor);
			}
		}
	}

	protected override void OnTriggerStay(Collider other)
	{
		if (this.curDuration >= this.logicDuration)
		{
			return;
		}
		LFActor otherActor = other.GetComponent<LFActor>();
		if (otherActor)
		{
			if (this.bSelfTest)
			{
				this.OnAttackActor(otherActor);
				return;
			}
			bool isHealable = LFGameManager.Instance.Rule.IsHealableTarget(this.mOwner, otherActor);
			if (isHealable)
			{
				this.OnAttackActor(otherActor);
			}
		}
	}

	protected override void OnAttackActor(LFActor actor)
	{
		LFWideAttackTargetInfo targetInfo = this.GetTargetInfo(actor);
		if (targetInfo == null)
		{
			// On first contact the actor is healed at once and the time is recorded, so later
			// heals wait a full interval.
			targetInfo = LFWideAttackTargetInfo.Create(0f, actor, null);
			targetInfo.lastHitTime = Time.time;
			this.targets.Add(targetInfo);
			this.OnHitActor(actor);
		}
		else
		{
			// Contacts inside one interval are ignored; with a 1-second interval, a stay event 0.4
			// seconds after the last heal does nothing.
			if (Time.time - targetInfo.lastHitTime < this.healDuration)
			{
				return;
			}
			this.OnHitActor(actor);
			targetInfo.lastHitTime = Time.time;
		}
	}

	protected override void OnHitActor(LFActor target)
	{
		target.OnHeal(this.mOwner, this.healDamage);
		LFEffectResourceRoot lfeffectResourceRoot = LFGameManager.EffectPrefabs.CreateEffectRes("COMMON/eft_character_common_heal", target.transform.position, Vector3.zero, target.photonView.viewID, 2f, true);
		if (lfeffectResourceRoot && target)
		{
			lfeffectResourceRoot.CheckAndSetEnemyEffect(target);
		}
	}
}
