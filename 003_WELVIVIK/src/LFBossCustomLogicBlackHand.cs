/*
 * Runs one boss in three parts. A think step picks a target and a pattern, a process step fires
 * it, and the custom logic turns pattern numbers into attacks, indicators, the attack 4 chase,
 * phase changes and the DieDirectCo sequence. The think step writes the pattern number into
 * customLogic and the target and ATTACK status into mAIData, and the process reads both on its
 * next update. When an attack ends, aiPatternCheck is set to true again, which lets the think step
 * count its delay before the next pick. With the boss attack test flag on, the process is not
 * registered and a key-driven test think replaces the normal one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;

public class LFBossAIProcessBlackHandFactory
{
	public static void RegistProcess(LFBossPlayer bossPlayer)
    {
        LFBossController bc = bossPlayer.Controller as LFBossController;

        if (bc == null)
            return;

		// The test think calls the attack methods directly, so no process is added while the test
		// flag is set.
		if(!LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.BOSSATTACKTEST))
		{
			bc.RegistAIProcess(new LFBossAIProcessBlackHand());
		}
    }
}

public class LFBossAIProcessBlackHand : LFBossAIProcessBase
{
	public LFBossAIProcessBlackHand()
    {
	}

    public override bool UpdateLogic(float delta)
    {
		if(mAIData.status != AIPlayerStatus.ATTACK)
		{
			return false;
		}

		// A dead, invisible or unattackable target triggers an immediate rethink and reopens
		// pattern checking instead of an attack.
		if ((null == mAIData.targetPlayer)
			|| mAIData.targetPlayer.statusEffectManager.CurrentDie()
			|| mAIData.targetPlayer.statusEffectManager.IsInvisible()
			|| (LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, mAIData.targetPlayer) == false)
			)
		{
			mAIData.immediateThink = true;
			bossPlayer.aiPatternCheck = true;
			return true;
		}

		float degree = Util.GetDegreeFromVectors(bossPlayer.transform.position, mAIData.targetPlayer.transform.position);
		bossPlayer.CurrentRotation = degree;

		bossPlayer.currentFireTarget = mAIData.targetPlayer;

		bossPlayer.OnAttackByTarget(bossPlayer.customLogic.bossPatternNumber, mAIData.targetPlayer);
		return true;
	}

}

public class LFBossAIThinkBlackHandFactory
{
	public static void RegistThink(LFBossPlayer bossPlayer)
	{
		LFBossController bc = bossPlayer.Controller as LFBossController;

		if(null == bc)
			return;

		if(LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.BOSSATTACKTEST))
		{
			bc.RegistAIThink(new LFBossAIThinkBlackHand_Test());

		}
		else
		{
			bc.RegistAIThink(new LFBossAIThinkBlackHand());
		}
	}
}


/// <summary>
/// Picks a random living opponent and an attack pattern chosen by distance, then hands both to the
/// process step. prevAttackPlayer records the last target chosen.
/// </summary>
public class LFBossAIThinkBlackHand : LFBossAIThinkBase
{
	private LFActor prevAttackPlayer;

	public LFBossAIThinkBlackHand()
	{
	}

	public override bool UpdateLogic(float delta)
	{
		LFBossController bc = bossPlayer.Controller as LFBossController;

		if (bc == null)
            return false;

		// No thinking happens while a sequence holds the boss in Direct mode or while a status
		// effect stops it from attacking.
		if(bossPlayer.customLogic.bossPhase == BossPhaseMode.Direct || bossPlayer.statusEffectManager.AbleAttack() == false)
		{
			return false;
		}

		// Rebuilds the ally and opponent lists; with no living opponent there is nothing to
		// target.
		if(CheckTeamList() == false)
		{
			return false;
		}
		
		// The delay clock advances only while aiPatternCheck is true, which is set when an attack
		// ends or its target is lost. Each think call adds bc.aiThinkTime. With aiThinkTime 0.5
		// and attackdelay 2.5, checktime reaches 2.5 on the fifth call, and that call passes the
		// check.
		if (bossPlayer.aiPatternCheck)
		{
			checktime += bc.aiThinkTime;
		}
		
		if (attackdelay > checktime)
		{
			return false;
		}
		
		// Resetting both values here means the next pattern waits for its own delay and for the
		// next end-of-attack signal.
		checktime = 0;
		bossPlayer.aiPatternCheck = false;

        LFActor targetPlayer = null;

		int patternNum = 0;
		// The phase enum value minus one indexes the per-phase arrays, so a phase with value 2
		// reads index 1.
		int phase = (int)bossPlayer.customLogic.bossPhase - 1;
			
		// targetPlayer starts as null, so a random opponent is drawn. CheckTeamList has already
		// made sure the opponent list is not empty.
		if (targetPlayer == null)
		{
            targetPlayer = GetRandTargetPlayer();

            if (targetPlayer == null)
            {
                Debug.LogError("LFBossAIThinkBlackHand::Update - null == targetPlayer");
                return false;
            }
		}

		if (patternNum == 0)
		{
            // Walks the current pattern table in enumeration order and takes the first entry whose
            // per-phase range, stored in thousandths, is larger than the distance. A value of 5000
            // admits targets closer than 5 units. That entry's condition group then gives the
            // actual pattern number; if no entry is in range, patternNum stays 0.
            float distance = getOtherPlayerDist(targetPlayer);
            var bossPatternInfoEnu = bossPlayer.customLogic.curbossPatternDataDic.GetEnumerator();
            // The loop is bounded by Count and advances the enumerator once per pass, so each
            // entry is visited at most once.
            for (int i = 0; i < bossPlayer.customLogic.curbossPatternDataDic.Count; i++)
			{
                bossPatternInfoEnu.MoveNext();
                
                 LFBossPatternInfo bossPattern = bossPatternInfoEnu.Current.Value;

                 if (distance < 0.001f * bossPattern.value1ByPhase[phase])
				{
                    patternNum = bossPlayer.customLogic.JudgeCurPatternData(bossPattern.conditionGroup).patternData.patternnumber;
                    break;
				}
			}
		}

		// PatternDecide returns false when GetPatternData finds nothing for patternNum, and the
		// think call then returns false as well.
		if (PatternDecide(patternNum, targetPlayer))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Rebuilds both team lists from the full player list on every call, skipping the boss itself
	/// and dead players. Returns false when no opponent is left.
	/// </summary>
	private bool CheckTeamList()
	{
		mAIData.ourteams.Clear();
		mAIData.otherteams.Clear();

		List<LFPlayer> playerList = LFGameManager.Instance.ActorManager.GetPlayerList();

		for(int i = 0; i < playerList.Count ; ++i)
		{
			//나와 죽었으면 제외
			if (playerList[i] == mOwner || playerList[i].statusEffectManager.CurrentDie())
			{
				continue;
			}

			//우리팀을 포함함.
			if (LFGameManager.Instance.Rule.IsMyTeam(mOwner, playerList[i]))
			{
				mAIData.ourteams.Add(playerList[i]);
			}
			else 
			{
				mAIData.otherteams.Add(playerList[i]);
			}
		}

		
		if(mAIData.otherteams.Count == 0)
		{
			return false;	
		}

		return true;
	}


	private LFActor GetRandTargetPlayer()
	{
		// Random.Range with int bounds excludes the upper bound, so with three opponents the index
		// is 0, 1 or 2. The list must not be empty here.
		int randIdx = Random.Range(0,mAIData.otherteams.Count);
        LFActor randPlayer = mAIData.otherteams[randIdx];

        if (randPlayer == null)
        {
            return null;
        }

		return randPlayer;
	}

	/// <summary>
	/// Commits a chosen pattern. It stores the pattern number and any follow-up pattern on
	/// customLogic, switches the AI to ATTACK on the target, and sets the delay before the next
	/// pick.
	/// </summary>
	private bool PatternDecide(int curPatternNum, LFActor targetPlayer)
	{
		int phase = (int)bossPlayer.customLogic.bossPhase - 1;

        LFBossPatternInfo patternInfo = bossPlayer.customLogic.GetPatternData(curPatternNum);
        if (patternInfo != null)
        {
            bossPlayer.customLogic.bossPatternNumber = patternInfo.patternData.patternnumber;

            // A follow-up pattern is taken only when continuityPattern has a length above 1 and is
            // a key in the current pattern table. Otherwise the follow-up number is cleared to 0,
            // except for pattern number 5, which keeps the previous one.
            if (1 < patternInfo.continuityPattern.Length && bossPlayer.customLogic.curbossPatternDataDic.ContainsKey(patternInfo.continuityPattern))
            {
                bossPlayer.customLogic.bosscontinuityPatternNumber = bossPlayer.customLogic.curbossPatternDataDic[patternInfo.continuityPattern].patternData.patternnumber;
            }
            else if (patternInfo.patternData.patternnumber != 5)
            {
                bossPlayer.customLogic.bosscontinuityPatternNumber = 0;
            }

            mAIData.status = AIPlayerStatus.ATTACK;
            mAIData.targetPlayer = targetPlayer;
            // The position target and attack path finding are cleared; the process step aims only
            // at targetPlayer.
            mAIData.targetPosition = Vector3.zero;
            mAIData.isAttackPathFinding = false;
            
            prevAttackPlayer = targetPlayer;

            // atk_delay is stored per phase in thousandths of a second, so 3000 becomes a 3 second
            // attackdelay that checktime must reach before the next pick.
            attackdelay = patternInfo.atk_delay[phase] * 0.001f;

            return true;
        }

		return false;
	}
}

/// <summary>
/// Key-driven think used when the boss attack test flag is on. Each key fires one attack type at
/// the local player, forces a phase change or sets boss-end status, skipping pattern selection and
/// delays.
/// </summary>
public class LFBossAIThinkBlackHand_Test : LFBossAIThinkBase
{
	public LFBossAIThinkBlackHand_Test()
	{
	}

	public override void UpdateLogicFrame(float delta)
	{
		// Type 1 goes through OnAttackByTarget so that the target point used by indicator 1 gets
		// recorded; the other keys pass only an angle.
		if (Input.GetKeyDown(KeyCode.Z))
		{
			LFPlayer target = LFGameManager.Instance.ActorManager.GetMyPlayer();
	        bossPlayer.OnAttackByTarget(1, target);
	    }

		if (Input.GetKeyDown(KeyCode.X))
    	{
    		LFPlayer target = LFGameManager.Instance.ActorManager.GetMyPlayer();
    		float degree = Util.GetDegreeFromVectors(bossPlayer.transform.position, target.transform.position);
    		bossPlayer.OnAttackByAngle(2, degree);
    	}

		if (Input.GetKeyDown(KeyCode.C))
		{
			LFPlayer target = LFGameManager.Instance.ActorManager.GetMyPlayer();
			float degree = Util.GetDegreeFromVectors(bossPlayer.transform.position, target.transform.position);
			bossPlayer.OnAttackByAngle(3, degree);
		}

		if (Input.GetKeyDown(KeyCode.V))
		{
			LFPlayer target = LFGameManager.Instance.ActorManager.GetMyPlayer();
			float degree = Util.GetDegreeFromVectors(bossPlayer.transform.position, target.transform.position);
			bossPlayer.OnAttackByAngle(4, degree);
		}

        if (Input.GetKeyDown(KeyCode.B))
        {
            LFPlayer target = LFGameManager.Instance.ActorManager.GetMyPlayer();
            float degree = Util.GetDegreeFromVectors(bossPlayer.transform.position, target.transform.position);
            bossPlayer.OnAttackByAngle(5, degree);
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            bossPlayer.statusEffectManager.SetPlayerStatus(PlayerStatus.BossEnd, 6f);
        }

		if (Input.GetKeyDown(KeyCode.Home))
		{
			bossPlayer.customLogic.ChangePhase("BOSS_BlackHand_MASKOFF");
		}

		if (Input.GetKeyDown(KeyCode.End))
		{
			bossPlayer.customLogic.ChangePhase("BOSS_BlackHand_BERSERKER");
		}
    }
}


/// <summary>
/// Custom logic for this boss: turns attack types into OnAttack calls, adds four weapon components,
/// runs the attack 4 chase, shows and hides indicators, and plays the entry and DieDirectCo
/// sequences. bossAttack4Co holds the running chase, so a second chase is refused and DieDirectCo
/// can stop it.
/// </summary>
public class LFBossCustomLogicBlackHand : LFBossCustomLogicBase
{
    Coroutine bossAttack4Co;

    public GameObject fireIndicator;

    public LFBossCustomLogicBlackHand()
	{
	}

	public override void Init(LFBossPlayer player)
	{
		base.Init(player);
    }

	public override void RegistBossLogic()
    {
		LFBossAIThinkBlackHandFactory.RegistThink(bossPlayer);
		LFBossAIProcessBlackHandFactory.RegistProcess(bossPlayer);
    }

    #region Attack

    public override void OnAttackByTarget(int type, LFActor target)
    {
        // With a null target, pattern checking is reopened so the think step can pick again.
        if (target == null)
        {
            bossPlayer.aiPatternCheck = true;
            Debug.Log("LFBossCustomLogicBlackHand::OnAttackByTarget - target == nullr");
            return;
        }


		// The angle comes from the direction to the target on the ground plane, with the height
		// difference removed.
		Vector3 diff = target.transform.position - bossPlayer.transform.position;
		diff.y = 0;
        float angle = Util.Vector2ToDegree((new Vector2(diff.x, diff.z)).normalized);


        // Only type 1 stores the target point, levelled to the boss's height, together with its
        // angle; OnShowIndicator places indicator 1 at that point.
        if (type == 1)
        {
            bossPlayer.attackTargetPosition = target.transform.position;
            bossPlayer.attackTargetPosition.y = bossPlayer.transform.position.y;
			bossPlayer.attackTargetAngle = angle;
        }

        OnAttackByAngle(type, angle);
    }

    public override void OnAttackByAngle(int type, float angle)
    {
        if (type == 1)
        {
            bossPlayer.OnAttack(type, angle);
        }
        else if (type == 2)
        {
            bossPlayer.OnAttack(type, angle);
        }
		else if (type == 3)
		{
			bossPlayer.OnAttack(type, angle);
			
			// The animator's degree parameter takes a value from 0 to 360, so -90 becomes 270.
			if(angle < 0)
			{
				angle += 360;
			}

			bossPlayer.GetView<LFActor3DView>().animatorContoller.SetFloat("degree", angle);
		}
        else if (type == 4)
        {
            bossPlayer.OnAttack(type, angle);
            // OnCustomEvent below turns the attack4 key into the chase.
            bossPlayer.SendCustomEvent("attack4", 0);
        }		
    }

    #endregion Attack

    #region Weapon

    public override void SetWeapon()
    {
    	bossPlayer.weaponComponent = new LFWeaponBase[4];
		
    	bossPlayer.weaponComponent[0] = bossPlayer.gameObject.AddComponent<LFWeaponBossBlackHandAttack1>();
    	bossPlayer.weaponComponent[1] = bossPlayer.gameObject.AddComponent<LFWeaponBossBlackHandAttack2>();
    	bossPlayer.weaponComponent[2] = bossPlayer.gameObject.AddComponent<LFWeaponBossBlackHandAttack3>();
    	bossPlayer.weaponComponent[3] = bossPlayer.gameObject.AddComponent<LFWeaponBossBlackHandAttack4>();
    	
    	// Weapon slot i is set up with index i, so slots 0 to 3 hold attacks 1 to 4.
    	for (int i = 0; i < bossPlayer.weaponComponent.Length; i++)
    	{
    		bossPlayer.weaponComponent[i].SetWeapon(LFWeaponBase.WeaponType.Projectile, bossPlayer, i);
    	}
    }

    public override void OnCustomEvent(string type, int param)
    {
        switch (type)
        {
            case "attack4":
                PlayAttack4();
                break;
        }
    }

    private void PlayAttack4()
    {
        // Starts the chase only when none is running and a fire target exists. The coroutine
        // clears bossAttack4Co when it finishes.
        if (bossAttack4Co != null || bossPlayer.currentFireTarget == null)
        {
            return;
        }

        bossAttack4Co = bossPlayer.StartCoroutine(Attack4Co());
    }

    IEnumerator Attack4Co()
    {
        // Only the owning process runs the chase; anywhere else it reopens pattern checking,
        // clears its handle and exits.
        if (bossPlayer.IsProcessIsMine() == false)
        {
            bossPlayer.aiPatternCheck = true;
            bossAttack4Co = null;
            yield break;
        }
        LFActor3DView view = bossPlayer.View as LFActor3DView;

        yield return new WaitForSeconds(1.5f);

        // Config values are in thousandths. An initial 3000 and an increment of 2000 give 3 units
        // per second, rising by 2 each second, so the speed is 5 after one second.
        float speed = LFMasterData.Instance.GetBossConfigData("BlackHand_seize_SPD_INITIAL") * 0.001f;
        float accel = LFMasterData.Instance.GetBossConfigData("BlackHand_seize_SPD_INCREMENT") * 0.001f;

        bossPlayer.GetController<LFActorController>().agent.speed = speed;

        Vector3 targetPos = bossPlayer.currentFireTarget.transform.position;
        bossPlayer.Controller.ForceMove(targetPos, false);

        // One frame passes before remainingDistance is read, because the agent may not have its
        // new path on the frame the destination was set.
        yield return null;

        float timeCheck = 0f;
        // The loop runs until the boss is within 0.1 of the destination or 2 seconds have passed.
        // For the first 1.5 seconds the destination follows the target's current position; after
        // that the boss keeps heading to the last one.
        while (bossPlayer.navMeshAgent.remainingDistance > 0.1f)
        {
            timeCheck += Time.smoothDeltaTime;
            float finalSpeed = speed + (accel*timeCheck);

            bossPlayer.GetController<LFActorController>().agent.speed = finalSpeed;

            if (timeCheck < 1.5f)
            {
                targetPos = bossPlayer.currentFireTarget.transform.position;
                bossPlayer.Controller.ForceMove(targetPos, false);
            }

            if (timeCheck > 2f)
            {
                break;
            }

            yield return null;
        }
        bossPlayer.Controller.StopForceMove();
        // Speed goes back to the boss's own move stat, which is also stored in thousandths.
        bossPlayer.GetController<LFActorController>().agent.speed = bossPlayer.bossData.stat_mov * 0.001f;

        // The indicator uses the boss's facing at the end of the chase. The wait equals its
        // anticipation time and comes before the landing animation.
        float anticipation_time = OnShowIndicator(4, bossPlayer.CurrentRotation);

        yield return new WaitForSeconds(anticipation_time);

        bossPlayer.PlayAnimation("jumpend", false);

        // Clearing the handle and reopening pattern checking lets PlayAttack4 start again and lets
        // the think step count its next delay.
        bossPlayer.aiPatternCheck = true;
        bossAttack4Co = null;
    }

    public override LFPlayerStatusEffectBase GetRushEffect()
	{
        return Util.GetOrAddComponent<LFPlayerStatusEffectRushDV2Attack4>(bossPlayer.transform);
	}

    /// <summary>
    /// Only the owning process shows indicators and gets a nonzero time; elsewhere it returns 0.
    /// Any existing indicator is removed first, so only one is shown at a time. Type 1 is placed at
    /// the stored target point and turns the boss to the given angle; other types appear at the
    /// boss.
    /// </summary>
    public override float OnShowIndicator(int param, float angle)
    {
        if (!bossPlayer.IsProcessIsMine())
        {
            return 0;
        }

        OnHideIndicator();

        Vector3 targetPos = bossPlayer.transform.position;
		if(param == 1)
		{
			targetPos = bossPlayer.attackTargetPosition;
			bossPlayer.CurrentRotation = angle;
		}

        // Anticipation time defaults to 1 second; otherwise it is the pattern's value in
        // thousandths, so 1200 gives 1.2 seconds. The effect lives 2 seconds longer, and the hide
        // call is scheduled after the anticipation time.
        float anticipation_time = 1f;

		LFBossPatternInfo patterninfo = bossPlayer.customLogic.GetPatternData(param);
		if(null != patterninfo)
		{
			anticipation_time = patterninfo.patternData.Anticipation_time * 0.001f;
		}

        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("BOSS/BlackHand/INDICATOR/" + GetIndicatorName(param), targetPos, Util.AngleToEulerAngles(angle), bossPlayer.photonView.viewID, anticipation_time + 2f, true);

        if (effect != null)
        {
            fireIndicator = effect.gameObject;
        }

        bossPlayer.Invoke("OnHideIndicator", anticipation_time);

        return anticipation_time;
    }

    private string GetIndicatorName(int param)
    {
        switch (param)
        {
            case 1:
                return "eft_ari_boss_bh_stomp";
            case 2:
                return "eft_ari_boss_bh_lurker";
            case 3:
                return "eft_ari_boss_bh_snatch";
            case 4:
                return "eft_ari_boss_bh_seize";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The field is set to null after destroying the indicator, so repeated calls, including the
    /// delayed one, do nothing.
    /// </summary>
    public override void OnHideIndicator()
    {
        if (fireIndicator != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(fireIndicator, 0f);
            fireIndicator = null;
        }
    }

    #endregion Weapon

    #region Animation

    public override void OnAnimEvent(string key, string param)
    {
        switch (key)
        {
            case "showindicator":
                // The animation event carries the indicator type as text; int.Parse throws if the
                // param is not a number.
                OnShowIndicator(int.Parse(param), bossPlayer.CurrentRotation);
                break;
        }
	}

    #endregion Animation

    #region Phase Change

    public override void ChangePhase(string phasetype)
    {
        base.ChangePhase(phasetype);

        // Only the owning process applies the change locally and, when in a room, sends it to the
        // other clients.
        if (bossPlayer.IsProcessIsMine())
        {
			if(PhotonNetwork.inRoom)
			{
            	Singleton<LFNetworkManager>.Instance.SendBossChangePhase(phasetype);
			}
            OnChangePhase(phasetype);
        }
    }

    public override void OnChangePhase(string phasekey)
    {
        LFGameManager.Instance.Rule.OnChangePhase(phasekey);
    }

    private void OnJumpEnd(int phase)
    {
        Vector3 effectpos = bossPlayer.transform.position;
        LFGameManager.EffectPrefabs.CreateGameObject("BOSS/BlackHand/eft_boss_kg_jump", effectpos, Vector3.zero, 3f);

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        if (mainCamera != null)
            mainCamera.OnShakeCamera(0.5f, 0f, 0.5f, 0.5f);
    }

    private void OnPhaseChangeAnim(int phase, bool isstart)
    {
    }

    #endregion Phase

    #region Direct

    /// <summary>
    /// Entry sequence. The boss is held in Direct mode, which the think step skips, while the model
    /// object is shown. After 4 seconds its renderers are enabled, it turns to 180, returns to
    /// FirstPhase and plays att4.
    /// </summary>
    public override IEnumerator StartDirectCo()
    {
        bossPhase = BossPhaseMode.Direct;
        LFActor3DView view = bossPlayer.View as LFActor3DView;

        GameObject rotationobj = view.rttObj;
        rotationobj.SetActive(true);

        yield return new WaitForSeconds(4f);

        SkinnedMeshRenderer[] renderers = rotationobj.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < renderers.Length; ++i)
        {
            renderers[i].enabled = true;
        }

        bossPlayer.CurrentRotation = 180f;

        bossPhase = BossPhaseMode.FirstPhase;
        bossPlayer.PlayAnimation("att4", true);
    }

    public override IEnumerator DieDirectCo()
    {
        // A running chase is stopped first so it cannot move the boss during this sequence.
        if (bossAttack4Co != null)
        {
            bossPlayer.StopCoroutine(bossAttack4Co);
            bossAttack4Co = null;
        }

        bossPlayer.PlayAnimation("phase1", true);
        // Direct mode stops the think step for the rest of the sequence.
        bossPlayer.customLogic.bossPhase = BossPhaseMode.Direct;

        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        // Waits frame by frame until the local player exists.
        while (player == null)
        {
            yield return null;
            player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }
        player.ClearState();
        yield return new WaitForSeconds(1.5f);

        float speed = LFMasterData.Instance.GetBossConfigData("BlackHand_seize_SPD_INITIAL") * 0.001f;
        float accel = LFMasterData.Instance.GetBossConfigData("BlackHand_seize_SPD_INCREMENT") * 0.001f;

        bossPlayer.GetController<LFActorController>().agent.speed = speed;

        // The boss is driven to the world origin while the camera pans there over 2 seconds.
        Vector3 targetPos = Vector3.zero;
        bossPlayer.Controller.ForceMove(targetPos, false);

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        if (mainCamera != null)
        {
            mainCamera.StartCoroutine(mainCamera.CameraMoveDirectCo(mainCamera.transform.position, targetPos, 2f, false));
        }
        
        // The player is pushed to the point 4 units from the origin along the origin-to-player
        // direction. A player at (3,0,4) gets the direction (0.6,0,0.8) and goes to (2.4,0,3.2).
        Vector3 dir = player.transform.position - targetPos;
        dir.y = 0.0f;
        dir.Normalize();

        Vector3 forceGoalPos = dir * 4.0f;
        player.Controller.ForceMove(forceGoalPos, true);

        yield return null;

        float timeCheck = 0f;
        // The loop ends when the boss arrives or after 2 seconds, and stops the player once the
        // player arrives. The following wait of 2 minus timeCheck keeps the whole step near 2
        // seconds: arriving at 0.7 seconds means waiting 1.3 more.
        while (bossPlayer.navMeshAgent.remainingDistance > 0.1f)
        {
            timeCheck += Time.smoothDeltaTime;
            if (timeCheck > 2f)
            {
                break;
            }

            if (player.navMeshAgent.remainingDistance < 0.1f)
            {
                player.Controller.StopForceMove();
            }

            yield return null;
        }
        yield return new WaitForSeconds(2f - timeCheck);
        bossPlayer.Controller.StopForceMove();
        bossPlayer.GetController<LFActorController>().agent.speed = bossPlayer.bossData.stat_mov * 0.001f;

        bossPlayer.CurrentRotation = 180f;

        player.Controller.StopForceMove();
        // Turns the player to face the origin over 0.15 seconds.
        dir = targetPos - player.transform.position;
        dir.y = 0.0f;
        dir.Normalize();

        float angle = Util.Vector2ToDegree(new Vector2(dir.x, dir.z));

        StartCoroutine(player.SetRotationCo(angle, 0.15f));
        
        yield return new WaitForSeconds(2f);

        Vector3 effectpos = Vector3.zero;
        LFGameManager.EffectPrefabs.CreateGameObject("BOSS/BlackHand/eft_boss_bh_changephase", effectpos, Vector3.zero, 2f);

        LFSoundManager.Instance.Play(SoundName.Episode1Event3);

        yield return new WaitForSeconds(0.5f);
        GameObject playerObj = null;
        // The Player_Direct object comes from a preloaded asset bundle or from Resources,
        // depending on the asset bundle setting.
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            string name = "Player_Direct";
            playerObj = LFGameManager.Resource.GetAssetPreLoad<GameObject>(name.ToLower(), name.ToLower());
        }
        else
        {
            playerObj = Instantiate(Resources.Load("AssetBundle/Character/Player_Direct")) as GameObject;
        }
        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
        storyRule.directBossPlayer = playerObj.GetComponent<LFDirectActor>();
        string filePathName = "Boss/kg_dv2_1";
        Vector3 startPos = new Vector3(0f, 1f, 0f);
        storyRule.directBossPlayer.Init(filePathName, startPos, 180f, 2.5f);
        storyRule.directBossPlayer.DirectEpisode();
        yield return new WaitForSeconds(3f);
    }

    #endregion

}
