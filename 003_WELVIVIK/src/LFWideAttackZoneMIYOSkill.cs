/*
 * Zone that stiffens and then hacks attackable actors it touches; StartEffect fixes the timing and
 * strips damage, OnTriggerEnter filters contacts and DeBuff applies the effects.
 */
using UnityEngine;

public class LFWideAttackZoneMIYOSkill : LFWideAttackZone 
{	
	public LFWideAttackZoneMIYOSkill()
	{
		
	}

	public override void StartEffect( LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0 )
	{
		lifeTime = 5f;
		logicDuration = 0.1f;
		base.StartEffect (actor, pos, selfdelete, PlayerStatus.None, 0f, 0);
	}

	protected override void OnTriggerEnter (Collider other)
	{
		// Contacts count only while curDuration is below logicDuration, which StartEffect sets to
		// 0.1.
		if(curDuration >= logicDuration) return;
		// 데미지를 입힘
		LFActor actor = other.GetComponent<LFActor>();
		if(actor) 
		{
			LFWideAttackTargetInfo tinfo = GetTargetInfo(actor);
			if(tinfo != null ) 
				return;
            bool teamcheck = LFGameManager.Instance.Rule.IsAttackableTarget( mOwner , actor );
            if( teamcheck )
            { 
                DeBuff(actor);
			}
		}
	}

	private void DeBuff(LFActor actor)
	{
        float fRemainTime = LFMasterData.Instance.GetConfigDataToFloat("BF_HACK_REMAIN_TIME");

		// The hit deals zero damage and only applies a 0.5 stiffening before the config-timed
		// hacking effect.
		actor.OnHit(mOwner, 0, PlayerStatus.Stiffening, 0.5f);
		actor.SetPlayerEffect(mOwner, PlayerEffect.Hacking, LFMasterData.Instance.GetConfigDataToFloat("BF_HACK_REMAIN_TIME"));
	}
}
