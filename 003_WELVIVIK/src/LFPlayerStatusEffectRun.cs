/*
 * Shows two run trail effects on an actor while its run status is active, and adds the horizontal
 * distance it covers to the actor's RUN total. ActiveStatusEffect spawns both effects, parents
 * them to the owner and records a start position. UpdateStatusEffect keeps the effects placed and
 * turned with the owner each frame and measures distance from that position. DeactiveStatusEffect
 * fades the effects out and clears the state.
 */
using UnityEngine;

/// <summary>
/// 이동 상태이펙트
/// </summary>
public class LFPlayerStatusEffectRun : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot walkEffect;
    private LFEffectResourceRoot walkEffect2;
    /// <summary>
    /// Center transform of the owner, used to place the second effect; it is set only when that
    /// effect is created.
    /// </summary>
    private Transform effectRoot;

    /// <summary>
    /// Horizontal distance is measured from this point, which moves only once a full unit has been
    /// counted.
    /// </summary>
    protected Vector3 lastPosition = Vector3.zero;
    
    public override void InitStatusEffect( LFActor owner )
    {
        base.InitStatusEffect( owner );
        walkEffect = null;
        walkEffect2 = null;
        lastPosition = Vector3.zero;
    }

    // Update is called once per frame
    public override void UpdateStatusEffect()
    {
        base.UpdateStatusEffect();
        if ( mActiveStatusEffect )
        {
            if ( walkEffect != null )
            {
                walkEffect.ChangePosition( mOwner.transform.position );
                // Yaw is the owner's rotation minus 90 degrees about the up axis, the same turn
                // used when the effect is spawned.
                walkEffect.transform.eulerAngles = (mOwner.CurrentRotation - 90) * Vector3.up;
            }
            if ( walkEffect2 != null )
            {
                walkEffect2.ChangePosition( effectRoot.position );
                walkEffect2.transform.eulerAngles = (mOwner.CurrentRotation - 90) * Vector3.up;
            }
        }

        if ( mActiveStatusEffect )
        {
            // Height is dropped, so vertical movement adds nothing. Because lastPosition stays put
            // below one unit, short steps add up: moving 0.4 and then 0.7 more in the same
            // direction gives 1.1, which is added in one go.
            Vector3 p = lastPosition - mOwner.transform.position;
            p.y = 0.0f;
            var len = p.magnitude;
            if ( 1f <= len )            // 1단위 이하는 무시
            {
                mOwner.AddTotalValue( LFActor.TOTALVALUETYPE.RUN, len );
                lastPosition = mOwner.transform.position;
            }
        }
    }

    /// <summary>
    /// 이동 상태 이펙트릴 활성
    /// </summary>
    /// <param name="duration"></param>
    public override void ActiveStatusEffect( float duration )
    {
        // Returns when already active, so a second call does not spawn duplicate effects.
        if ( mActiveStatusEffect )
            return;

        base.ActiveStatusEffect(duration);

        // The base status is already active at this point. For a hidden actor seen from another
        // client, only the effects are skipped.
        if (mOwner.statusEffectManager.invisibleFlag && !mOwner.IsProcessIsMine())
            return;

        GameObject effectObj = LFGameManager.EffectPrefabs.CreateGameObject( "COMMON/eft_character_common_run", Vector3.zero, Vector3.zero );
        if ( effectObj != null )
        {
            walkEffect = effectObj.GetComponent<LFEffectResourceRoot>();
            if ( walkEffect != null )
            {
                walkEffect.SetSelfDelete( 100.0f );
                walkEffect.ChangePosition( mOwner.transform.position );
                walkEffect.transform.eulerAngles = (mOwner.CurrentRotation - 90) * Vector3.up;
                walkEffect.transform.parent = mOwner.transform;
            }
        }

        effectObj = LFGameManager.EffectPrefabs.CreateGameObject("COMMON/eft_character_common_run2", Vector3.zero, Vector3.zero);
        if (effectObj != null)
        {
            walkEffect2 = effectObj.GetComponent<LFEffectResourceRoot>();
            if (walkEffect2 != null)
            {
                walkEffect2.SetSelfDelete(100.0f);
                effectRoot = mOwner.GetCenterTransform();
                walkEffect2.ChangePosition(effectRoot.position);
                walkEffect2.transform.eulerAngles = (mOwner.CurrentRotation - 90) * Vector3.up;
                walkEffect2.transform.parent = mOwner.transform;
            }
        }

        // Starting point for the distance counting in UpdateStatusEffect.
        lastPosition = mOwner.transform.position;
    }

    public override void DeactiveStatusEffect()
    {
        base.DeactiveStatusEffect();
        if ( walkEffect != null )
        {
            walkEffect.StopParticle();
            // Particles are stopped first and the object is removed after a one-second delay.
            // Nulling the field ends the per-frame repositioning.
            LFGameManager.EffectPrefabs.DestoryGameObject( walkEffect.gameObject, 1.0f );
            walkEffect = null;
        }
        if ( walkEffect2 != null )
        {
            walkEffect2.StopParticle();
            LFGameManager.EffectPrefabs.DestoryGameObject( walkEffect2.gameObject, 1.0f);
            walkEffect2 = null;
        }
        lastPosition = Vector3.zero;
    }
}
