/*
 * Damage zone dropped along the stomp bullet's path. It throws hit actors into the Air status and
 * slows them. StartEffect fixes its own lifetime, status and duration, and uses combo-1 damage,
 * ignoring the status, duration and damage arguments. OnTriggerEnter acts only during the first
 * logicDuration of the zone's time. It hits blocking tiles and fences first, and otherwise hits
 * actors the rule allows.
 */
using UnityEngine;

public class LFWideAttackZoneDV2Attack2 : LFWideAttackZone
{
    public override void StartEffect( LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0 )
    {
        if( isStart ) return;

        // The zone lasts 3 but deals hits only for the first 0.3, through the check in
        // OnTriggerEnter.
        lifeTime = 3.0f;
        logicDuration = 0.3f;

        ccStatus = PlayerStatus.Air;
        ccDuration = LFMasterData.Instance.GetBossConfigData("DV2_RUSH_RIGID_BEHITTED");

        // Without an actor, damage falls back to 50.
        if(actor != null)
        {
            blockDamage = actor.GetDamage(1);
            actorDamage = actor.GetDamage(1);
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
        // For example, with logicDuration at 0.3, a collider entering at 0.35 is ignored.
        if( curDuration >= logicDuration ) return;

        LFTileSet otherTileSet = other.GetComponent<LFTileSet>();
        
        // A tile that blocks at this pass level ends the check, so an actor on the same object is
        // not hit.
        if( otherTileSet && otherTileSet.IsHitBlock( blockPassLevel ) )
        {
            OnAttackBlock( otherTileSet );
            return;
        }

        LFMapFenceItem otherMapFence = other.GetComponent<LFMapFenceItem>();

        if( otherMapFence )
        {
            OnAttackBlock( otherMapFence );
            return;
        }

        LFActor otherActor = other.GetComponent<LFActor>();
        
        if( otherActor )
        {
            // With bSelfTest set, actors are hit without the rule check and get no slow.
            if( bSelfTest )
            {
                OnAttackActor( otherActor );
                return;
            }
            
            bool isAttack = LFGameManager.Instance.Rule.IsAttackableTarget( mOwner, otherActor );
            
            if( isAttack )
            {
                OnAttackActor( otherActor );
                DeBuff( otherActor );
            }
        }
    }
    
    private void DeBuff( LFActor actor )
    {
        // The slow time is read from the general config, not the boss config.
        float slowTime = LFMasterData.Instance.GetConfigDataToFloat( "BF_SLOW_REMAIN_TIME" );
        actor.SetPlayerEffect( mOwner, PlayerEffect.Slow, slowTime );
    }

    protected override void OnHitActor( LFActor target )
    {
        base.OnHitActor( target );

        LFEffectResourceRoot hitEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true );
    }

    protected override void OnHitBlock(LFTileSet target)
    {
        base.OnHitBlock(target);

        LFEffectResourceRoot hitEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true );
    }
}
