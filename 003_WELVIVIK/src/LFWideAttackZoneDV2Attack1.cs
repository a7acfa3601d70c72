/*
 * Damage zone for the boss punch. StartEffect stores the given status, duration and damage on the
 * zone, starts the base with neutral values, then turns the zone to the owner's facing. When the
 * zone hits an actor, the owner's process sends a push along the owner's rotation if the rule
 * allows the attack. A networked hit effect is then created. Hits on blocks get a local hit
 * effect.
 */
using UnityEngine;

public class LFWideAttackZoneDV2Attack1 : LFWideAttackZone
{
    public int comboValue = 0;

    public override void StartEffect( LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0 ) 
    {
        // Once the zone is running, repeated starts are ignored.
        if( isStart ) return;

        lifeTime = 1f;
        logicDuration = 0.1f;

        ccStatus = cc;
        ccDuration = ccduration;
        blockDamage = damage;
        actorDamage = damage;

        // The base receives None, 0 and 0, while the real status, duration and damage are already
        // on the fields.
        base.StartEffect( actor, pos, selfdelete, PlayerStatus.None, 0f, 0 );

        // The same minus-90 conversion the weapons use for effect rotation.
        transform.eulerAngles = ( mOwner.CurrentRotation - 90 ) * Vector3.up;
    }

    protected override void OnHitBlock(LFTileSet target)
    {
        base.OnHitBlock(target);

        LFEffectResourceRoot hitEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true );
    }

    protected override void OnHitActor( LFActor target )
    {
        base.OnHitActor( target );
        
        // Only the owner's process sends the push, and only to targets the rule says it may
        // attack.
        if( mOwner.IsProcessIsMine() && LFGameManager.Instance.Rule.IsAttackableTarget( target, mOwner ) )
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerPush( mOwner.photonView.viewID, target.photonView.viewID, mOwner.CurrentRotation );
        }
        
        // Made through CreateGameObjectWithPhoton rather than CreateEffectRes, so its self delete
        // and position are set by hand below.
        GameObject hitEffect = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton( "COMMON/eft_character_common_behit" , target.transform.position );
        
        if( hitEffect != null )
        {
            LFEffectResourceRoot hitEffectResource = hitEffect.GetComponent<LFEffectResourceRoot>();
            
            if( hitEffectResource != null )
            {
                hitEffectResource.SetSelfDelete( 2f );
                hitEffectResource.ChangePosition( target.transform.position );
            }
        }
    }
}
