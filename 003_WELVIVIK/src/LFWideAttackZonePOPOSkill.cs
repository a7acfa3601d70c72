/*
 * Zone that hits attackable actors it touches with FireMove and removes the LFTrapMIYO traps it
 * touches. StartEffect precomputes skillDamage and then starts the base with no crowd control or
 * damage. OnTriggerEnter filters contacts and DeBuff deals the hit, while the empty OnTriggerStay
 * leaves only entry effects.
 */
using UnityEngine;

public class LFWideAttackZonePOPOSkill : LFWideAttackZone
{
	protected int skillDamage;

    public LFWideAttackZonePOPOSkill()
    {
    }

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
		lifeTime = 5f;
		logicDuration = 1f;

		// damage is scaled by 0.00001, so owner damage 200 and damage 50000 give 100. This runs
		// before base setup sets mOwner, so the passed actor is read.
		skillDamage = Mathf.RoundToInt(actor.GetDamage() * damage * 0.001f * 0.01f);

		base.StartEffect (actor, pos, selfdelete, PlayerStatus.None, 0f, 0);
    }

    protected override void OnTriggerEnter(Collider other)
    {
        // Entries after curDuration reaches logicDuration (1 here) are ignored, trap contacts
        // included.
        if (curDuration >= logicDuration) return;
        // 데미지를 입힘
        LFActor actor = other.GetComponent<LFActor>();
        if (actor)
        {
            LFWideAttackTargetInfo tinfo = GetTargetInfo(actor);
            // This early return also skips the trap check below for that collider.
            if (tinfo != null)
                return;
            bool teamcheck = LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, actor);
            if (teamcheck)
            {
                DeBuff(actor);
            }
        }
		
		LFTrapMIYO trap = other.GetComponent<LFTrapMIYO>();
        if(trap)
        {
			LFTrapManager.instance.RemoveTrap(trap.viewID);
		}
    }

	private void DeBuff(LFActor actor)
	{
  		int dmg = skillDamage;

		if(dmg <= 0)
		{
			// A non-positive skillDamage, such as one from a zero damage argument, falls back to a
			// flat 30.
			dmg = 30;
		}

		actor.OnHit(mOwner, dmg, PlayerStatus.FireMove, LFMasterData.Instance.GetConfigDataToFloat("CON_FIRE_REMAIN_TIME"), "all_debuff", false, false);
	}

	protected override void OnTriggerStay(Collider other)
    {
    }

}
