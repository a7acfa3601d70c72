/*
 * Sets up and runs a scripted actor placed from a prefab path. Init derives names from the path,
 * creates status and HP state, places the NavMeshAgent at the given position and attaches a plain
 * LFActorController. Status changes are mirrored to view animations, hits pass through an immunity
 * check, and HP reaching zero applies the Die status. DirectEpisode runs a per-prefab scripted
 * sequence, but does nothing unless the game's rule is an LFStoryRule; the prefab name also
 * selects the idle effect on load.
 */
using System.Collections;
using UnityEngine;

public class LFDirectActor : LFActor
{
	public string prefabFileName;
	public string raceCode;

	private LFEffectResourceRoot idleEffect;

	
	public override int Hp { get { return base.Hp; } }

	public void Init(string filePathName, Vector3 pos, float angle, float scale = 1)
	{
		type = ActorType.Direct;
		// The shared counter advances by two per actor: with curglobalid at 5, this actor gets ID
		// 5 and the counter ends at 7.
		playerID = LFActor.curglobalid++;
		curglobalid++;
		

		actorCostumeCode = filePathName;
		// The prefab name is the text after the last slash, or the whole path if there is none, so
		// "Characters/BOSS/bh_hand" gives "bh_hand".
		int nIndex = actorCostumeCode.LastIndexOf("/");
		prefabFileName = actorCostumeCode.Substring(nIndex + 1, actorCostumeCode.Length - 1 - nIndex);
		
		// The race code is the text before the first underscore, so "bh_hand" gives "bh". The name
		// must contain an underscore; otherwise Substring receives a negative length and throws.
		raceCode = prefabFileName.Substring(0, prefabFileName.IndexOf("_"));

		SetView(GetComponent<LFActorView>());
		
		isGameOver = false;
		centerTransform = null;

		lastAttackTime = 0f;

		statusEffectManager = Util.GetOrAddComponent<LFPlayerStatusEffectManager>(transform);
		statusEffectManager.Init(this);
		statusEffectManager.RegistOnChangedPlayerStatusDelegate(OnChangeStatus);

		MaxHp = 100;
		SetHp(MaxHp);
		
		

		// The object stays inactive while the agent is disabled and the transform is moved, then
		// both are re-enabled at pos, and baseOffset keeps the model at pos.y. Without an agent,
		// Init stops here, leaving the object inactive and without a controller.
		this.gameObject.SetActive(false);

		navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		if (navMeshAgent == null)
		{
			Debug.LogError("navMeshAgent == null");
			return;
		}
		navMeshAgent.enabled = false;
		transform.position = pos;
		this.gameObject.SetActive(true);
		navMeshAgent.enabled = true;
		
		navMeshAgent.updateRotation = false;
		navMeshAgent.baseOffset = pos.y;

		SetController(gameObject.AddComponent<LFActorController>());

		gameObject.tag = "DirectActor";
		gameObject.name = "DirectActor";

		CurrentRotation = angle;
		
		transform.localScale = new Vector3(scale, scale, scale);
	}

	public override void OnDie()
	{
		// Calls made after death are ignored.
		if (statusEffectManager.CurrentDie())
		{
			return;
		}

		statusEffectManager.AllEffectRemove(true);

		View.OnDie();
		
		// Every LFSkillBase on the object is destroyed, then the object itself, with Destroy
		// taking effect at the end of the frame.
		var components = GetComponents<LFSkillBase>();
		for(int i = 0; i < components.Length; i++)
		{
			Destroy(components[i]);
		}
		GetView<LFActor3DView>().nameView.ShowDie();
		Destroy(this.gameObject);
		isActive = false;
	}

	public override void OnLoadComplete()
	{
		base.OnLoadComplete();
		
		switch (prefabFileName)
		{
			case "bh_hand":
				// The idle effect is created only once and parented to the view's rttObj at its
				// origin, so it moves with the view.
				if (idleEffect == null)
				{
					idleEffect = LFGameManager.EffectPrefabs.CreateCommonEffect("Characters/BOSS/BlackHand/eft_boss_bh_idle", new Vector3(), new Vector3());
					idleEffect.transform.parent = GetView<LFActor3DView>().rttObj.transform;
					idleEffect.transform.localPosition = Vector3.zero;
				}
				break;				
			
		}

		
	}

	

	public override void OnAttack(float angle)
	{
		if(!statusEffectManager.AbleAttack())
		{
			return;
		}

		base.OnAttack(angle);
		View.OnAttack();
		CurrentRotation = angle;
		this.statusEffectManager.ApplyStatus(PlayerStatus.Attacking, 1);
		if (onAttackDelegate != null)
		{
			onAttackDelegate();
		}
	}
	
	public override void OnAttack(LFActor target)
	{
		base.OnAttack(target);
		View.OnAttack();
		attackTargetActor = target;
		if (onAttackDelegate != null)
		{
			onAttackDelegate();
		}
	}

	public override void Fire(int combo)
	{
		base.Fire(combo);
		
		// combo is 1-based: combo 1 uses weaponComponent[0].
		if (weaponComponent[combo - 1] == null)
		{
			return;
		}
		
		LFWeaponBase weapon = weaponComponent[combo - 1];
		weapon.AttackStart(combo);
	}

	public override void OnFireWeapon(int param)
	{
		if (weaponComponent[param - 1] == null)
		{
			return;
		}

		var position = transform.position;

		if (currentFireTarget != null)
		{
			// The direction ignores height, so the weapon is aimed in the horizontal plane toward
			// the fire target. Without a target, the current rotation is kept.
			Vector3 dir = new Vector3(currentFireTarget.transform.position.x, 0, currentFireTarget.transform.position.z) - new Vector3(position.x, 0, position.z);
			dir = dir.normalized;
			
			float angle = Util.Vector2ToDegree(new Vector2(dir.x, dir.z));
			CurrentRotation = angle;
			
			weaponComponent[param - 1].SetDirection (angle);
		}
		
		// Only the owning side broadcasts the shot rotation and sets the attack-cancel delay;
		// every side then shoots locally.
		if (IsProcessIsMine ()) {
			Singleton<LFNetworkManager>.Instance.SendPlayerShootRotation(photonView.viewID, param, CurrentRotation);
			statusEffectManager.SetAttackCancel (weaponComponent[param - 1].GetAttackCancelDelay (0));
		}
		LFWeaponBase weapon = weaponComponent[param - 1];
		
		weapon.Shoot(param);
	}
	
	public override void OnFireWeaponFinish (int param)
	{
		base.OnFireWeaponFinish (param);
	}
	
	public override void OnHit(LFActor other, LFWeaponData weaponData, bool trueDamage = false)
	{
		base.OnHit(other, weaponData, false);
		// The base call always gets trueDamage false, while the caller's flag is passed on to the
		// damage overload.
		this.OnHit(other, weaponData.baseDamage, weaponData.ccType, weaponData.ccDuring, null, trueDamage);
	}
	

	public override void OnHit(LFActor other, int damage, PlayerStatus cc, float during, string opt = null, bool trueDamage = false, bool absorb = false)
	{
		// Either immutability effect blocks the whole hit. Otherwise the base runs with trueDamage
		// and absorb both false, whatever was passed in.
		if(statusEffectManager.HasEffect<LFPlayerEffectImmutability>() || statusEffectManager.HasEffect<LFPlayerEffectImmutabilityPALA>())
		{
			return;
		}

		base.OnHit (other, damage, cc, during, null, false, false);
	}
	
	public override void ReduceHp(int value, LFActor actor = null)
	{
		if (statusEffectManager.CurrentDie ()) {
			return;	
		}
		AddHp (-value);
	}


	protected override void OnChangeStatus(PlayerStatus oldStatus, PlayerStatus newStatus)
	{
		switch (newStatus)
		{
			case PlayerStatus.Idle:
				break;
			case PlayerStatus.Move:
				this.View.OnMove();
				break;
			case PlayerStatus.Run:
				this.View.OnRun();
				break;
			case PlayerStatus.Down:
				// Landing from Air, or a repeated Down, does not replay the down animation.
				if (oldStatus != PlayerStatus.Air && oldStatus != PlayerStatus.Down)
				{
					this.View.OnDown();
				}
				break;
			case PlayerStatus.Stiffening:
				this.View.OnKnockBack();
				break;
			case PlayerStatus.FireMove:
				this.View.OnFireMove();
				break;
			case PlayerStatus.Rush:
				this.View.OnRush();
				break;
			case PlayerStatus.Winning:
				this.View.OnWinning();
				break;
			case PlayerStatus.Aya:
				this.View.OnAya();
				break;
			case PlayerStatus.Stun:
				this.View.OnStun();
				break;
			case PlayerStatus.Air:
				this.View.OnAir();
				break;
			case PlayerStatus.Exhaust:
				this.View.OnExhaust();
				break;
			case PlayerStatus.BossEnd:
				this.View.OnBossEnd();
				break;
			case PlayerStatus.Die:
				break;
		}
	}

	public override void UpdateLogic(float delta)
	{
		base.UpdateLogic(delta);
		statusEffectManager.UpdateLogic(delta);
	}

	public void DirectEpisode()
	{
		StartCoroutine(DirectEpisodeCo());
	}

	private IEnumerator DirectEpisodeCo()
	{
		LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
		if(storyRule == null)
		{
			yield break;
		}

		switch(prefabFileName)
		{
			case "bh_hand":
				if(this.View)
				{
					this.View.PlayAnimation("phase2");	
				}
				
				yield return new WaitForSeconds(1);
				// The config value is scaled by 0.001, so a stored 3000 gives a speed of 3.
				float speed = LFMasterData.Instance.GetBossConfigData("BlackHand_seize_SPD_INITIAL") * 0.001f;
				Controller.agent.speed = speed;
				
				Vector3 targetPos = new Vector3(0, 0, 15);
				
				Controller.ForceMove(targetPos);
				// Waiting a frame lets the agent compute the path before remainingDistance is
				// read.
				yield return null;
					
				float timeCheck = 0;
				// Stops within 0.1 of the target or after about 2 seconds, whichever comes first,
				// then hides the object.
				while (navMeshAgent.remainingDistance > 0.1f)
				{
					timeCheck += Time.smoothDeltaTime;
					if (timeCheck > 2f)
					{
						break;
					}
					yield return null;
				}
		
				Controller.StopForceMove();
		
				gameObject.SetActive(false);
					
				break;
			case "my_origin" :
				float elapsed = 0.0f;
				float duration = 0.2f;

				// The scale eases from 1 at time 0 down to 0.01 at 0.2 seconds, after which the
				// object is hidden.
				AnimationCurve cu = AnimationCurve.EaseInOut(0.0f, 1.0f, duration, 0.01f);

				while (elapsed < duration) {
					elapsed += Time.deltaTime;
					float value = cu.Evaluate (elapsed);
					transform.localScale = new Vector3 (value, value, value);
					yield return null;
				}
				
				gameObject.SetActive(false);
				
				break;
			case "kg_dv2_1" :
				if(this.View)
				{
					this.View.PlayAnimation("event");
				}
				
				LFGameManager.EffectPrefabs.CreateGameObject("BOSS/DV2/eft_boss_kg_phase_chage01", Vector3.zero, Vector3.zero, 2);
				break;
		}
	}
	
	public override void SetHp(int value)
	{
		// Equal values return early, so a second SetHp(0) does not apply Die again.
		if(hp == value)
			return;
		
		hp = value;
		// Negative values clamp to zero: with hp 10, SetHp(-5) leaves hp at 0 and applies the Die
		// status.
		if (hp <= 0)
		{
			hp = 0;
			
			this.statusEffectManager.ApplyStatus(PlayerStatus.Die, 1);
		}		
	}
}
