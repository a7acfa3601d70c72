/*
 * Pushes the owner along its current facing for a short, fixed time and stops early if the NavMesh
 * reports the next step as blocked. ActiveStatusEffect ignores the requested duration and uses 0.1
 * s, with a speed of 60 units per second, so the full push covers about 6 units. The owning client
 * also gets a looping visual that carries an attack zone built from weapon slot 1, and every
 * client spawns a short fire visual. UpdateStatusEffect adds up elapsed time and ends through
 * EndStatusEffrect, or through a plain deactivate if the owner is dead. DeactiveStatusEffect fades
 * out the loop visual and destroys it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 대형 가드 NPC가 캐릭터를 밀어내는 효과.
/// </summary>
public class LFNPCStatusEffectRushLargeGuard : LFPlayerStatusEffectBase
{
    /// <summary>
    /// Speed in units per second; InitStatusEffect sets it to 7.5 and ActiveStatusEffect sets it
    /// again from the duration.
    /// </summary>
    private float                   moveSpeed = 9.0f;
    private float                   moveAngle = 0.0f;

    /// <summary>
    /// Stays null when the owner has no NavMeshAgent, and then the push moves nothing.
    /// </summary>
    private UnityEngine.AI.NavMeshAgent             moveAgent = null;
    
    /// <summary>
    /// Kept so that a second activation or a deactivation can remove the loop visual.
    /// </summary>
    private LFEffectResourceRoot    rushEffect = null;
    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    InitStatusEffect(LFActor owner)
    {
        base.InitStatusEffect(owner);
        
        rushEffect = null;

        moveAgent = owner.GetComponent<UnityEngine.AI.NavMeshAgent>();

        moveSpeed = 7.5f;
    }

    //---------------------------------------------------------------
    public override void    UpdateStatusEffect()
    {
        base.UpdateStatusEffect();

        if (mActiveStatusEffect == false || mStatusEffectDuration <= 0f)
            return;

        curStatusEffectDuration += Time.deltaTime;
        // With mStatusEffectDuration at 0.1 and frames of about 0.016 s, the effect ends on the
        // seventh frame.
        if (curStatusEffectDuration >= mStatusEffectDuration)
        {
            // A dead owner is only deactivated, so the idle status is never applied over death.
            if (mOwner != null && mOwner.statusEffectManager.CurrentDie() == false)
            {
                EndStatusEffrect();
            }
            else
            {
                DeactiveStatusEffect();
            }
            return;
        }
        else
        {
            // Only the owning process moves the actor.
            if (mOwner.IsProcessIsMine() == true && moveAgent != null)
            {
                Vector2 playerMoveDir = Util.DegreeToVector2(mOwner.CurrentRotation);
                playerMoveDir.Normalize();
                // The 2D direction maps to world space as (y, 0, x); at 60 units per second and
                // 0.016 s this frame moves about 0.96 units.
                Vector3 playerMove = new Vector3 (playerMoveDir.y, 0.0f, playerMoveDir.x) * Time.deltaTime * moveSpeed;

                UnityEngine.AI.NavMeshHit hit;
                // A NavMesh raycast toward the next position that reports a hit means the path is
                // blocked, so the push ends at once and the owner goes idle.
                if (moveAgent.Raycast(mOwner.transform.position + playerMove, out hit))
                {
                    EndStatusEffrect();
                    return;
                }
                moveAgent.Move(playerMove);
                
                // The rotation is rewritten from the move direction; when inverse view is enabled
                // and active, 180 degrees is subtracted.
                if (LFDataManager.systemInfo.enableInverse == true && LFGameManager.Instance.isInverseView == true)
                {
                    mOwner.CurrentRotation = (Mathf.Atan2(playerMoveDir.y, playerMoveDir.x) * Mathf.Rad2Deg) - 180;
                }
                else
                {
                    mOwner.CurrentRotation = Mathf.Atan2(playerMoveDir.y, playerMoveDir.x) * Mathf.Rad2Deg;
                }
            }
        }
    }

    /// <summary>
    /// Deactivates first and then applies the idle status through the status manager.
    /// </summary>
    private void            EndStatusEffrect()
    {
        DeactiveStatusEffect();
        mOwner.statusEffectManager.ApplyStatusIdle();
    }

    //---------------------------------------------------------------
    //cc.
    protected void  OnTriggerEnter(Collider other)
    {
        if (mActiveStatusEffect == false)
            return;

        if (mOwner.IsProcessIsMine() == false)
        {
            return;
        }
    }
    //---------------------------------------------------------------
    public override void    ActiveStatusEffect(float duration)
    {
        base.ActiveStatusEffect(duration);

        // The duration passed in is replaced, so every rush lasts 0.1 s.
        mStatusEffectDuration = 0.1f;
        // 6 / 0.1 gives 60 units per second.
        moveSpeed = 6.0f / mStatusEffectDuration;
        moveAngle = mOwner.CurrentRotation;

        // Removes any loop visual left from an earlier activation so visuals do not pile up.
        if (rushEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(rushEffect.gameObject, 0.0f);
        }

        if (mOwner.IsProcessIsMine() == true)
        {
            GameObject effectObj = LFGameManager.EffectPrefabs.CreateGameObject ("NPC/eft_character_ab_large_attack_loop");
            if (effectObj != null)
            {
                Vector3 pos = mOwner.transform.position;
                
                rushEffect = effectObj.GetComponent<LFEffectResourceRoot>();
                if (rushEffect != null)
                {
                    // The 100 s self-delete acts only as a backstop; DeactiveStatusEffect normally
                    // removes the visual long before then.
                    rushEffect.SetSelfDelete(100.0f);
                    rushEffect.ChangePosition(pos);
                    // Parenting to the owner keeps the visual and its attack zone moving with the
                    // pushed actor.
                    rushEffect.transform.parent = mOwner.transform;
                }

                LFWideAttackZoneALL ZoneAll = Util.GetOrAddComponent<LFWideAttackZoneALL>(effectObj);
                if (ZoneAll != null)
                {
                    // The crowd-control type, its duration and the base damage of the zone all
                    // come from the weapon in slot 1.
                    LFWeaponData data = mOwner.GetWeaponComponent(1).GetWeaponData();
                    ZoneAll.StartEffect(mOwner, pos, true, data.ccType, data.ccDuring, data.baseDamage);
                    ZoneAll.AddCapsuleCollider(1f);
                }
            }
        }

        Vector3 firePos = mOwner.transform.position;
        // Runs on every client and is rotated about Y by CurrentRotation minus 90 degrees.
        GameObject fireObj = LFGameManager.EffectPrefabs.CreateGameObject("NPC/eft_character_ab_large_attack_fire", firePos, (mOwner.CurrentRotation - 90.0f) * Vector3.up, 2.0f);
        if (fireObj != null)
        {
            LFEffectResourceRoot fireEffect = fireObj.GetComponent<LFEffectResourceRoot>();
            if (fireEffect != null)
            {
                fireEffect.SetSelfDelete(2.0f);
            }
        }
    }
    public override void DeactiveStatusEffect()
    {
        base.DeactiveStatusEffect();

        if (rushEffect != null)
        {
            rushEffect.StopParticle();
            // The particles are stopped first and the object is destroyed 0.5 s later, so they
            // fade out instead of vanishing.
            LFGameManager.EffectPrefabs.DestoryGameObject(rushEffect.gameObject, 0.5f);
            rushEffect = null;
        }
    }
}
