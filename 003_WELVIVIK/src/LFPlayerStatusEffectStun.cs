/*
 * Shows a stun on an actor. Activation picks a random stun length from configured bounds and
 * attaches a stun visual to the owner. Waking up forces the owner idle, tells the network when the
 * owner is local, and removes the visual.
 */
using UnityEngine;

public class LFPlayerStatusEffectStun : LFPlayerStatusEffectBase
{
	private LFEffectResourceRoot stunEffect;

	public LFPlayerStatusEffectStun()
	{
	}

	public override void InitStatusEffect(LFActor owner)
	{
		base.InitStatusEffect(owner);
		this.stunEffect = null;
	}

	public override void UpdateStatusEffect()
	{
		base.UpdateStatusEffect();
	}

	public override void ActiveStatusEffect(float duration)
	{
		// Repeated activation while already stunned is ignored, keeping the first random length
		// and visual.
		if (this.mActiveStatusEffect)
		{
			return;
		}
		base.ActiveStatusEffect(duration);
		float minTime = LFMasterData.Instance.GetConfigDataToFloat("CON_STUN_REMAIN_MIN_TIME");
		float maxTime = LFMasterData.Instance.GetConfigDataToFloat("CON_STUN_REMAIN_MAX_TIME");
		// The caller's duration is replaced by a random value between the configured minimum and
		// maximum.
		this.mStatusEffectDuration = UnityEngine.Random.Range(minTime, maxTime);
		string path = "COMMON/eft_character_common_stun";
		if (this.mOwner.isBoss)
		{
			path = "BOSS/DV2/eft_boss_kg_condition_stun";
		}
		GameObject gameObject = LFGameManager.EffectPrefabs.CreateGameObject(path, default(Vector3), default(Vector3), 0f);
		if (gameObject != null)
		{
			this.stunEffect = gameObject.GetComponent<LFEffectResourceRoot>();
			if (this.stunEffect != null)
			{
				this.stunEffect.SetSelfDelete(10f);
				this.stunEffect.ChangePosition(this.mOwner.transform.position);
				// Parenting to the owner makes the visual follow it without per-frame updates.
				this.stunEffect.transform.parent = this.mOwner.transform;
			}
		}
	}

	public override void OnWakeUp(bool wakeupAttack)
	{
		base.OnWakeUp(wakeupAttack);
		this.mOwner.View.ForceIdle();
		if (this.mOwner.IsProcessIsMine())
		{
			Singleton<LFNetworkManager>.Instance.SendPlayerforceIdle(this.mOwner.photonView.viewID);
		}
		this.DeactiveStatusEffect();
	}

	public override void DeactiveStatusEffect()
	{
		base.DeactiveStatusEffect();
		// Resets the owner's gauge to zero whenever the stun ends, whether through waking up or a
		// direct deactivation.
		this.mOwner.GetView<LFActor3DView>().SetGauge(0f);
		if (this.stunEffect != null)
		{
			LFGameManager.EffectPrefabs.DestoryGameObject(this.stunEffect.gameObject, 0f);
			this.stunEffect = null;
		}
	}
}
