/*
 * Damage zone that stiffens actors the rule allows and damages blocking tiles it touches during
 * its first 0.3. Damage is the owner's combo-3 value. OnTriggerStay is overridden to do nothing,
 * so hits come only from OnTriggerEnter. OnHitActor adds a hit effect at the target.
 */
using UnityEngine;

public class LFWideAttackZoneDV2Attack4 : LFWideAttackZone
{
    public override void StartEffect( LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0 )
    {
        if( isStart ) return;

        lifeTime = 2.0f;
        logicDuration = 0.3f;

        ccStatus = PlayerStatus.Stiffening;
        // The stiffening duration comes from the general config, unlike the boss-config entries of
        // the stomp and wrath zones.
        ccDuration = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_KUGARUSH_RIGID_BEHITTED" );

        if(actor != null)
        {
            // Without an actor, damage falls back to 50.
            blockDamage = actor.GetDamage(3);
            actorDamage = actor.GetDamage(3);
        }
        else
        {
            blockDamage = 50;
            actorDamage = 50;
        }

        base.StartEffect( actor, pos, selfdelete, PlayerStatus.None, 0f, 0 );
    }

    protected override void OnTriggerEnter(UnityEngine.Collider other)
    {
        if( curDuration >= logicDuration ) return;
        
        LFTileSet otherTileSet = other.GetComponent<LFTileSet>();
        
        // A blocking tile ends the check, so an actor on the same object is not hit.
        if( otherTileSet && otherTileSet.IsHitBlock( blockPassLevel ) )
        {
            OnAttackBlock( otherTileSet );
            return;
        }

        LFActor otherActor = other.GetComponent<LFActor>();
        
        if( otherActor )
        {
            bool isAttack = LFGameManager.Instance.Rule.IsAttackableTarget( mOwner, otherActor );
            
            if( isAttack )
            {
                OnAttackActor( otherActor );
            }
        }
    }

    protected override void OnTriggerStay(UnityEngine.Collider other)
    {
    }

    protected override void OnHitActor( LFActor target )
    {
        // Returns before the base call when the target or owner is null, so neither the base hit
        // handling nor the effect runs.
        if( target == null || mOwner == null ) return;

        base.OnHitActor( target );

        LFEffectResourceRoot hitEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true );
    }
}
