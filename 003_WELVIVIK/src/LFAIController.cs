/*
 * Drives a locally owned player with AI and turns its heading into movement each frame. OnInit
 * clears and refills two ordered lists of think and process steps. UpdateLogic runs the process
 * steps every frame and a full think pass every aiThinkTime seconds, stopping each pass at the
 * first step that returns true. Accel records the pad angle and sets the facing, and
 * CalculateMoveValue turns that angle into velocityVector. During an attacking dash,
 * CalculateMoveValue uses time-indexed tables to set dashVector instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFAIController : LFActorController
{
    /// <summary>
    /// Set in OnInit only when the actor is an LFPlayer; if the cast fails, OnInit returns before
    /// clearing the lists or registering logic.
    /// </summary>
    private LFPlayer mPlayer;

    // AI Information
	protected List<LFAIThinkBase>   aiThinkLists   = new List<LFAIThinkBase>();
	/// <summary>
	/// Both lists are walked in insertion order, and a step returning true ends the walk, so
	/// entries added earlier take priority.
	/// </summary>
	protected List<LFAIProcessBase> aiProcessLists = new List<LFAIProcessBase>();

    /// <summary>
    /// Last heading in degrees given to Accel; GetDirection turns it into the movement direction,
    /// so 0 moves along +Z and 90 along +X.
    /// </summary>
    private float mPadAngle = 0.0f;

    /// <summary>
    /// Seconds of accumulated delta between full think passes; aiData.immediateThink can force a
    /// pass sooner.
    /// </summary>
    public float aiThinkTime = 0.5f;

    /// <summary>
    /// Reset in OnInit and again at the start of every full think pass.
    /// </summary>
    public LFAIPlayerData aiData = new LFAIPlayerData();
    
    #region SpeedProcess Variable
    private float[] speedFrame  = new float[] { 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 5.0f, 5.0f, 7.0f, 7.0f, 10.0f, 10.0f };
    private float[] speedFrame2 = new float[] { 0.0f, 0.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f };
    
    /// <summary>
    /// Paired by index: once the attack has run for dashFrameTime[i] seconds, the dash distance
    /// becomes dashFrameDist[i], and all dashing stops at dashFrameEnd.
    /// </summary>
    private float[] dashFrameTime = new float[] { 0.167f, 0.2004f, 0.2338f };
    private float[] dashFrameDist = new float[] { 5.0f, 7.0f, 10.0f };
    private float dashFrameEnd = 0.2672f;

    /// <summary>
    /// Single-step tables used instead of the ones above when the actor's costume code is "my".
    /// </summary>
    private float[] dashFrameTime2 = new float[] { 0.0334f };
    private float[] dashFrameDist2 = new float[] { 5.0f };
    private float dashFrameEnd2 = 0.2171f;
    #endregion

    void OnDrawGizmos()
    {
        // Draws a flat 1 x 1 marker at the AI's current target position in the editor Scene view.
        Gizmos.DrawCube(aiData.targetPosition, new Vector3(1,0,1));
	}

    public override void OnInit(LFActor player)
    {
        base.OnInit(player);

        mPlayer = player as LFPlayer;
        if(mPlayer == null)
	        return;

		aiThinkLists  .Clear();
		aiProcessLists.Clear();

		// Cleared before RegistAILogic so that a repeated OnInit starts from empty lists and fresh
		// data.
		aiData.Reset();

        RegistAILogic(mPlayer);
	}

	/// <summary>
	/// Entries are appended in the order they are added, so the call order here sets their priority
	/// in UpdateThink and UpdateProcess.
	/// </summary>
	protected virtual void RegistAILogic(LFPlayer owner)
	{
        LFAIThinkDataFactory        .RegistThink   (owner); // AI Data
        LFAIThinkRuleSurvivalFactory.RegistThink   (owner); // AI Logic.
        LFAIThinkRuleTeamBattleFactory.RegistThink   (owner); // AI Logic.
        LFAIThinkAvoidFactory       .RegistThink   (owner); // Avoid Logic.
        LFAIThinkItemFactory        .RegistThink   (owner); // Item Logic.
        LFAIThinkAttackFactory      .RegistThink   (owner); // Attack Logic.
        LFAIThinkMoveFactory        .RegistThink   (owner); // Move Logic.

        LFAIProcessStatusFactory       .RegistProcess (owner);  // Status Logic.
        LFAIProcessRuleSurvivalFactory .RegistProcess (owner);  // Rule Logic.
        LFAIProcessRuleTeamBattleFactory .RegistProcess (owner);  // Rule Logic.
        LFAIProcessAvoidFactory        .RegistProcess (owner);  // Avoid Logic.
        LFAIProcessItemFactory         .RegistProcess (owner);  // Item Logic.
        LFAIProcessAttackFactory       .RegistProcess (owner);  // Attack Logic.
        LFAIProcessMoveFactory         .RegistProcess (owner);  // Move Logic.
    }
    
    public override void UpdateLogic(float delta)
    {
        // For a dead or inactive player the AI is skipped, but base.UpdateLogic still runs; for a
        // player whose IsProcessIsMine is false, the method returns before base.UpdateLogic as
        // well.
        if (!mPlayer.statusEffectManager.CurrentDie() && mPlayer.IsActive)
        {
            // hackTest
            if(!mPlayer.IsProcessIsMine() )
                return;

            LFGameRule rule = LFGameManager.Instance.Rule;
            // AI also pauses when the AIOFF test flag is set, when no rule exists, or once the
            // game has finished.
            if (!LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.AIOFF) && rule != null && !rule.IsGameFinish)
            {
                UpdateThink(delta);
                UpdateProcess(delta);
            }
        }
        
        base.UpdateLogic(delta);
    }

    private void UpdateThink(float delta)
    {
        for (int i = 0; i < aiThinkLists.Count; i++)
        {
            // Every think gets a per-frame tick with Time.deltaTime, not the delta argument,
            // regardless of whether a full pass runs below.
            aiThinkLists[i].UpdateLogicFrame(Time.deltaTime);
        }

		aiData.thinkElapsedTime += delta;
		// With aiThinkTime 0.5 and frames of 0.2 s, the elapsed time reaches 0.6 on the third
		// frame and triggers a pass.
		if(aiData.thinkElapsedTime >= aiThinkTime || aiData.immediateThink)
		{
	        aiData.Reset();
		    
	        for (int i = 0; i < aiThinkLists.Count; i++)
	        {
	            // The first think returning true claims the pass; the thinks after it are skipped
	            // until the next pass.
	            if (aiThinkLists[i].UpdateLogic(aiData.thinkElapsedTime))
	                break;
	        }
		}
    }

    private void UpdateProcess(float delta)
    {
        for (int i = 0; i < aiProcessLists.Count; i++)
        {
            // Runs every frame; the first process returning true ends the walk for this frame.
            if (aiProcessLists[i].UpdateLogic(delta))
                break;
        }
    }

	public void RegistAIThink(LFAIThinkBase think)
	{
		aiThinkLists.Add(think);
        // Init runs after Add, and it receives null if the controller's actor is not an LFPlayer.
        think.Init(actor as LFPlayer);
	}
	
	public void RemoveAIThink(LFAIThinkBase think)
    {
        // List.Remove removes only the first matching entry and does nothing if the think is
        // absent.
        aiThinkLists.Remove(think);
    }

    public void RegistAIProcess(LFAIProcessBase process)
    {
        aiProcessLists.Add(process);
        process.Init(actor as LFPlayer);
    }

    public void RemoveAIProcess(LFAIProcessBase process)
    {
        aiProcessLists.Remove(process);
    }

    /// <summary>
    /// Order matters: the attack cancel runs before the movement check, so it applies even when the
    /// player cannot move.
    /// </summary>
    public override void Accel(float angle)
    {
        base.Accel(angle);

		LFPlayer player = actor as LFPlayer;
		
        if (player != null)
        {
            if(LFDataManager.systemInfo.enableAttackCancel)
            {
                player.OnAttackCancel();
            }

            // Returning here leaves both the facing and mPadAngle unchanged.
            if (!player.statusEffectManager.AbleMove())
                return;

            // Moving shot during an attack stores the new heading for movement but keeps the
            // current facing.
            if (LFDataManager.systemInfo.movingshotTest && player.IsMovingShot() && player.statusEffectManager.IsAttacking())
            {
                mPadAngle = angle;
                return;
            }
            else
            {
                bool result = player.statusEffectManager.ApplyStatus(PlayerStatus.Move, 1.0f);
            }
        }

        // For an inverse player the facing is flipped while mPadAngle keeps the raw value, so a
        // pad angle of 90 gives rotation -90 while movement still goes along +X.
        if (LFDataManager.systemInfo.enableInverse && player.IsInversePlayer())
        {
            player.CurrentRotation = angle - 180.0f;
        }
        else
        {
            player.CurrentRotation = angle;
        }

        mPadAngle = angle;
    }


	/// <summary>
	/// Sets dashVector for the current moment of an attacking dash from the time tables, or zero
	/// once the dash has not started, has ended, or another player is too close.
	/// </summary>
	private void AttackingDashProcess()
	{
        float[] _dashFrameTime = dashFrameTime;
        float[] _dashFrameDist = dashFrameDist;
        float _dashFrameEnd = dashFrameEnd;

        if(actor.actorCostumeCode == "my")
        {
            _dashFrameTime = dashFrameTime2;
            _dashFrameDist = dashFrameDist2;
            _dashFrameEnd = dashFrameEnd2;
        }

        float dashDist = 0.0f;
        // The last threshold not later than the elapsed attack time wins; at 0.21 s, 0.167 and
        // 0.2004 qualify and 0.2338 does not, so the distance is 7.
        for (int i = 0; i < _dashFrameTime.Length; i++)
        {
            if (_dashFrameTime[i] <= actor.statusEffectManager.attackingFrameDuration)
                dashDist = _dashFrameDist[i];
        }

        // Before the first threshold the distance stays 0, and at or after the end time the dash
        // is over; both give a zero vector.
        if (dashDist <= 0.0f || actor.statusEffectManager.attackingFrameDuration >= _dashFrameEnd)
        {
            dashVector = Vector3.zero;
            return;
        }

        // Enemy 근처에 있으면 대쉬를 취소한다. 적을 붙잡고 있는걸 막음.
        List<LFPlayer> actorList = LFGameManager.Instance.ActorManager.GetPlayerList();
        LFPlayer player = actor as LFPlayer;
        Vector3 monsterPos = player.transform.position;
        monsterPos.y = 0.0f;

        // Every other player in the list is checked, measured on the horizontal plane only.
        for (int i = 0; i < actorList.Count; i++)
        {
            if (player == actorList[i])
                continue;

            Vector3 pos = actorList[i].transform.position;
            pos.y = 0.0f;
            
                // Besides zeroing this frame's dash, clearing AttackingDash ends the dash branch
                // in CalculateMoveValue on later frames.
                if ((monsterPos - pos).magnitude <= 4.0f)
                {
                    // 공격종료..
                    actor.statusEffectManager.AttackingDash = false;

                    dashVector = Vector3.zero;
                    return;
                }
        }

        // The direction comes from the current facing, not from mPadAngle.
        dashVector = GetDirectionForDash() * dashDist;
    }

    /// <summary>
    /// Checks run in priority order: test input mode, death, attacking dash, movement locks, and
    /// only then normal speed; each early return skips base.CalculateMoveValue.
    /// </summary>
    protected override void CalculateMoveValue(float delta)
    {
        // In input-test mode the AI never moves; velocity is zeroed unless the actor is dead, in
        // which case it is stopped instead.
        if (LFDataManager.systemInfo.inputtest)
        {
			if (actor.statusEffectManager.CurrentDie())
			{
 				StopProcess();
				return;
			}
 
            velocityVector = Vector3.zero;
            return;
        }

		if (actor.statusEffectManager.CurrentDie())
		{
 			StopProcess();
			return;
		}

        // StopProcess runs first so that only dashVector carries motion while the attack dash is
        // active.
        if(actor.statusEffectManager.AttackingDash && actor.statusEffectManager.IsAttacking())
		{
            StopProcess();
            AttackingDashProcess();
			return;
		}

		if (actor as LFPlayer)
		{
			LFPlayer player = actor as LFPlayer;
			if (!player.statusEffectManager.AbleMove() || player.statusEffectManager.IsIdle())
			{
 				StopProcess();
				return;
			}

			// Returns without touching velocityVector, so the previous frame's velocity stays in
			// place.
			if (LFDataManager.systemInfo.movingshotTest && player.IsMovingShot() && player.statusEffectManager.IsAttacking() && curMoveSpeed <= 0.0f)
			{
				return;
			}

			if (LFDataManager.systemInfo.attackcancelTest && player.statusEffectManager.IsAttacking())
			{
				StopProcess();
				return;
			}
		}
		else
		{
			if (actor.statusEffectManager.CurrentDie())
			{
				StopProcess();
				return;
			}
		}

		// The later overrides win: moving shot halves the speed, so 6 becomes 3, but attack
		// charging replaces it with GetChargeMoveSpeed whatever came before.
		curMoveSpeed = actor.GetSpeed();

        if (LFDataManager.systemInfo.movingshotTest && actor.IsMovingShot() && actor.statusEffectManager.IsAttacking())
        {
            curMoveSpeed = actor.GetSpeed() / 2.0f;
        }

        if(actor.Controller.IsAttackCharging())
        {
            curMoveSpeed = actor.GetChargeMoveSpeed();
		}

        // GetDirection has length 1, so the vector's length equals curMoveSpeed.
        velocityVector = Vector3.ClampMagnitude(GetDirection() * curMoveSpeed, curMoveSpeed);

        base.CalculateMoveValue(delta);
    }

    public override void Dash(float distance)
    {
        base.Dash(distance);
    }
    
    /// <summary>
    /// Sine feeds x and cosine feeds z, so angles run clockwise from +Z when viewed from above.
    /// </summary>
    private Vector3 GetDirection()
    {
        return new Vector3(Mathf.Sin(mPadAngle * Mathf.Deg2Rad), 0.0f, Mathf.Cos(mPadAngle * Mathf.Deg2Rad));
    }

    /// <summary>
    /// The components from Util.DegreeToVector2 are placed into z and x in swapped order; for a
    /// non-LFPlayer actor the zero vector makes the dash distance have no effect.
    /// </summary>
    private Vector3 GetDirectionForDash()
    {
        LFPlayer player = actor as LFPlayer;
        if (player)
        {
            Vector2 angle = Util.DegreeToVector2(player.CurrentRotation);
            return new Vector3(angle.y, 0.0f, angle.x);
        }

        return Vector3.zero;
    }
}
