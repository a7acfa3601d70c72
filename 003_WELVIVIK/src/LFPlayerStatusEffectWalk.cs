/*
 * Shows a movement visual under an actor while its walk status is active. Activation spawns the
 * visual at the owner's position and heading, and each status update keeps it aligned.
 * Deactivation stops the visual and destroys it after a short delay.
 */
using UnityEngine;

public class LFPlayerStatusEffectWalk : LFPlayerStatusEffectBase
{
	private LFEffectResourceRoot walkEffect;

	protected Vector3 lastPosition = Vector3.zero;

	public LFPlayerStatusEffectWalk()
	{
	}

	public override void InitStatusEffect(LFActor owner)
	{
		base.InitStatusEffect(owner);
		this.walkEffect = null;
		this.lastPosition = Vector3.zero;
	}

	public override void UpdateStatusEffect()
	{
		base.UpdateStatusEffect();
		if (this.mActiveStatusEffect && this.walkEffect != null)
		{
			this.walkEffect.ChangePosition(this.mOwner.transform.position);
			// Yaw is the owner's rotation minus 90 degrees, so a rotation of 90 gives a visual yaw
			// of 0.
			this.walkEffect.transform.eulerAngles = (this.mOwner.CurrentRotation - 90f) * Vector3.up;
		}
	}

	public override void ActiveStatusEffect(float duration)
	{
		if (this.mActiveStatusEffect)
		{
			return;
		}
		base.ActiveStatusEffect(duration);
		// A remote actor flagged invisible stays active but gets no visual, and lastPosition is
		// left unset.
		if (this.mOwner.statusEffectManager.invisibleFlag && !this.mOwner.IsProcessIsMine())
		{
			return;
		}
		GameObject gameObject = LFGameManager.EffectPrefabs.CreateGameObject("COMMON/eft_character_common_move", default(Vector3), default(Vector3), 0f);
		if (gameObject != null)
		{
			this.walkEffect = gameObject.GetComponent<LFEffectResourceRoot>();
			if (this.walkEffect != null)
			{
				this.walkEffect.SetSelfDelete(100f);
				this.walkEffect.ChangePosition(this.mOwner.transform.position);
				this.walkEffect.transform.eulerAngles = (this.mOwner.CurrentRotation - 90f) * Vector3.up;
				this.walkEffect.transform.parent = this.mOwner.transform;
			}
		}
		this.lastPosition = this.mOwner.transform.position;
	}

	public override void DeactiveStatusEffect()
	{
		base.DeactiveStatusEffect();
		if (this.walkEffect != null)
		{
			this.walkEffect.StopParticle();
			// Destroys the visual half a second after its particles are stopped.
			LFGameManager.EffectPrefabs.DestoryGameObject(this.walkEffect.gameObject, 0.5f);
			this.walkEffect = null;
		}
		this.lastPosition = Vector3.zero;
	}
}
