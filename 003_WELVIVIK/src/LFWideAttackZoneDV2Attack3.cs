/*
 * Damage zone for the wrath attack. It stiffens and slows attackable actors that enter during its
 * first logicDuration, and skips any actor that already has a target record. Unlike the other DV2
 * zones it ignores blocks. StartEffect has no isStart check, so every call sets the values again.
 */
using UnityEngine;

public class LFWideAttackZoneDV2Attack3 : LFWideAttackZone
{
    public override void StartEffect( LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0 )
    {
        // The zone lasts 2 but deals hits only for the first 0.1.
        lifeTime = 2f;
        logicDuration = 0.1f;

        ccStatus = PlayerStatus.Stiffening;
        ccDuration = LFMasterData.Instance.GetBossConfigData("DV2_RUSH_RIGID_BEHITTED");

        if(actor != null)
        {
            // Damage is the owner's combo-2 value, or 50 without an actor.
            blockDamage = actor.GetDamage(2);
            actorDamage = actor.GetDamage(2);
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
        
        LFActor otherActor = other.GetComponent<LFActor>();

        if( otherActor )
        {
            LFWideAttackTargetInfo wideAttackTargetInfo = GetTargetInfo( otherActor );

            // If the actor already has target info, the check ends, so that actor is neither
            // slowed nor hit again.
            if( wideAttackTargetInfo != null ) return;

            bool isAttack = LFGameManager.Instance.Rule.IsAttackableTarget( mOwner, otherActor );
            
            if( isAttack )
            {
                // Here the slow is applied before the attack, the reverse of the stomp zone's
                // order.
                DeBuff( otherActor );
                OnAttackActor( otherActor );
            }
        }
    }

    private void DeBuff( LFActor actor )
    {
        float slowTime = LFMasterData.Instance.GetConfigDataToFloat( "BF_SLOW_REMAIN_TIME" );
        actor.SetPlayerEffect( mOwner, PlayerEffect.Slow, slowTime );
    }

    protected override void OnHitActor( LFActor target )
    {
        base.OnHitActor( target );

        LFEffectResourceRoot hitEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true );
    }
}
