/*
 * Lingering zone left behind by the BlackHand lurker bullet. StartEffect gives it a 4 s life and
 * damage taken from the owner. Its own trigger handler accepts tiles that block, fences or
 * attackable actors during the first 0.3 s.
 */
using UnityEngine;

public class LFWideAttackZoneBlackHandAttack2 : LFWideAttackZone
{
    public override void StartEffect( LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0, int damage = 0 )
    {
        // A zone that has already started ignores further calls.
        if ( isStart ) return;

        lifeTime = 4.0f;
        logicDuration = 0.3f;

        // Damage comes from the actor's GetDamage(1), ignoring the damage and CC arguments; with
        // no actor it falls back to 50.
        if ( actor != null )
        {
            blockDamage = actor.GetDamage( 1 );
            actorDamage = actor.GetDamage( 1 );
        }
        else
        {
            blockDamage = 50;
            actorDamage = 50;
        }

        base.StartEffect( actor, pos, selfdelete );
    }

    protected override void OnTriggerEnter( Collider other )
    {
        // 로직 체크가 끝났으면 넘어감
        if ( curDuration >= logicDuration ) return;

        // Checks run in the order tile, fence, actor, and the first match ends the handler, so a
        // collider carrying several of these components counts once.
        LFTileSet tile = other.GetComponent<LFTileSet>();
        if ( tile && tile.IsHitBlock( blockPassLevel ) )
        {
            OnAttackBlock( tile );
            return;
        }

        LFMapFenceItem fence = other.GetComponent<LFMapFenceItem>();
        if ( fence )
        {
            OnAttackBlock( fence );
            return;
        }

        LFActor actor = other.GetComponent<LFActor>();
        if ( actor )
        {
            // 강제 테스트할 경우에는 모두 나에게 시전한 것처럼 처리
            if ( bSelfTest )
            {
                OnAttackActor( actor );
                return;
            }

            // Outside self-test, only actors the rule lets the owner attack are hit.
            bool bAttackable = LFGameManager.Instance.Rule.IsAttackableTarget( mOwner, actor );
            if ( bAttackable )
            {
                OnAttackActor( actor );
            }
        }
    }

    protected override void OnHitActor( LFActor target )
    {
        base.OnHitActor( target );

        // Actor and block hits each get an impact effect, and no push is sent from this zone.
        LFEffectResourceRoot effectRoot = LFGameManager.EffectPrefabs.CreateEffectRes( "COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true );
    }

    protected override void OnHitBlock( LFTileSet target )
    {
        base.OnHitBlock( target );

        LFEffectResourceRoot effectRoot = LFGameManager.EffectPrefabs.CreateEffectRes( "COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true );
    }
}
