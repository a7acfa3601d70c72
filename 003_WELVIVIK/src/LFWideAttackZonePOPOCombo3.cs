/*
 * Sets up a one-off FireMove zone whose damage scales with the owning player's damage, or is a
 * flat 40 for owners that are not players.
 */
using UnityEngine;

public class LFWideAttackZonePOPOCombo3 : LFWideAttackZone 
{	
	public LFWideAttackZonePOPOCombo3()
	{
		
	}

	public override void StartEffect( LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0 )
	{
		if( isStart )
		{
			// 이미 시작함.
			return ;
		}
        
        lifeTime = 1f;
		logicDuration = 1f;
		ccStatus = PlayerStatus.FireMove;
		ccDuration = 0f;

		LFPlayer player = actor as LFPlayer;
		if(player != null)
        {
            // The config ratio is a percentage, so a value of 150 with player damage 80 gives 120
            // for both blocks and actors.
            blockDamage = Mathf.RoundToInt(LFMasterData.Instance.GetConfigDataToFloat("CHARGE_BIGFLAME_ATKRATIO_DMG") * 0.01f * player.GetDamage());
            actorDamage = Mathf.RoundToInt(LFMasterData.Instance.GetConfigDataToFloat("CHARGE_BIGFLAME_ATKRATIO_DMG") * 0.01f * player.GetDamage());
		}
		else
		{
			blockDamage = 40;
			actorDamage = 40;
		}

		base.StartEffect (actor, pos ,selfdelete);
	}
}
