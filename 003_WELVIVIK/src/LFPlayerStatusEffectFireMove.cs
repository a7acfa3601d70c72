/*
 * Drives the owner in one of four random axis directions for a duration read from config, with a
 * fire visual on the owner. The owning client moves the actor through the NavMeshAgent each frame.
 * If the next step is blocked, the effect ends and the owner is put in Air for 1 s. When time runs
 * out, a living owner is set idle and forced into the idle view, with a broadcast from the owning
 * client. Deactivation clears the 3D view's gauge and destroys the visual.
 */
using UnityEngine;

public class LFPlayerStatusEffectFireMove : LFPlayerStatusEffectBase
{
    /// <summary>
    /// Units per second; at 8 and a 0.02 s frame, each step moves 0.16 units.
    /// </summary>
    private float                   moveSpeed = 8.0f;
    /// <summary>
    /// Set once per activation to 0, 90, 180 or 270 degrees and kept for the whole run.
    /// </summary>
    private float                   moveAngle = 0.0f;

    private UnityEngine.AI.NavMeshAgent             moveAgent = null;

    private LFEffectResourceRoot    fireMoveEffect = null;

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    InitStatusEffect(LFActor owner)
    {
        base.InitStatusEffect(owner);

        fireMoveEffect = null;

        moveAgent = owner.GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    //---------------------------------------------------------------
    public override void    UpdateStatusEffect()
    {
        base.UpdateStatusEffect();
        
        if (mActiveStatusEffect == false || mStatusEffectDuration <= 0f)
            return;


        curStatusEffectDuration += Time.deltaTime;
        if (curStatusEffectDuration >= mStatusEffectDuration)
        {
            if (mOwner != null && mOwner.statusEffectManager.CurrentDie() == false)
            {
                mOwner.statusEffectManager.ApplyStatusIdle();
                mOwner.View.ForceIdle();

                if (mOwner.IsProcessIsMine() == true)
                {
                    Singleton<LFNetworkManager>.Instance.SendPlayerforceIdle(mOwner.photonView.viewID);
                }
            }
            DeactiveStatusEffect();
            return;
        }
        else if (mOwner.IsProcessIsMine() == true && moveAgent != null)
        {
            // Direction comes from moveAngle, not from the current rotation, so later changes to
            // the rotation do not steer the run.
            Vector2 playerMoveDir = Util.DegreeToVector2(moveAngle).normalized;
            Vector3 playerMove = new Vector3 (playerMoveDir.y, 0.0f, playerMoveDir.x) * Time.deltaTime * moveSpeed;

            UnityEngine.AI.NavMeshHit hit;
            // If a NavMesh raycast to the next position hits, the owner stops and goes airborne
            // for 1 s.
            if (moveAgent.Raycast(transform.position + playerMove, out hit))
            {
                DeactiveStatusEffect();

                mOwner.statusEffectManager.ApplyStatus(PlayerStatus.Air, 1f);
                return;
            }

            moveAgent.Move(new Vector3(playerMoveDir.y, 0.0f, playerMoveDir.x) * Time.deltaTime * moveSpeed);
        }

        
        // Also runs on non-owning clients, which keeps the fire visual on the owner everywhere.
        if(fireMoveEffect != null)
        {
            fireMoveEffect.ChangePosition(mOwner.transform.position);
        }
    }
    //---------------------------------------------------------------
    public override void    ActiveStatusEffect(float duration)
    {
        base.ActiveStatusEffect(duration);

        // The duration passed in is replaced by the configured value.
        mStatusEffectDuration = LFMasterData.Instance.GetConfigDataToFloat("BF_SLOW_REMAIN_TIME");

        // The integer Random.Range excludes its maximum, so the result is 0 to 3, giving 0, 90,
        // 180 or 270 degrees.
        moveAngle = 90.0f * Random.Range(0, 4);

        // With inverse view enabled and active, the displayed rotation is offset by 180 degrees
        // from moveAngle.
        if (LFDataManager.systemInfo.enableInverse == true && LFGameManager.Instance.isInverseView == true)
        {
            mOwner.CurrentRotation = moveAngle - 180;
        }
        else
        {
            mOwner.CurrentRotation = moveAngle;
        }

        // Removes the visual from an earlier activation before making a new one.
        if(fireMoveEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(fireMoveEffect.gameObject, 0.0f);
        }

        GameObject effectObj = LFGameManager.EffectPrefabs.CreateGameObject("COMMON/eft_character_common_fire");
        if (effectObj != null)
        {
            fireMoveEffect = effectObj.GetComponent<LFEffectResourceRoot>();
            if (fireMoveEffect != null)
            {
                // The 100 s self-delete is a backstop; DeactiveStatusEffect normally removes the
                // visual.
                fireMoveEffect.SetSelfDelete(100.0f);
                fireMoveEffect.ChangePosition(Util.FindDeepChild(mOwner.transform, "Shadow").position);
                fireMoveEffect.transform.parent = mOwner.transform;;
            }
        }
    }
    public override void    DeactiveStatusEffect()
    {
        base.DeactiveStatusEffect();

        // Resets the gauge on the 3D view to zero whenever the state ends.
        mOwner.GetView<LFActor3DView>().SetGauge(0.0f);
        
        if(fireMoveEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(fireMoveEffect.gameObject, 0.0f);
            fireMoveEffect = null;
        }
    }
}
