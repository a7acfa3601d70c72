/*
 * Gives player status effects two separate lifecycles on one component. The timed one starts with
 * Regist, advances only when the owner calls UpdateEffect each frame, and ends through Bye when
 * elapsed time reaches the duration, or through ForcedDestroy; both paths call the finish
 * callback. Subclasses drive a separate flag-based lifecycle through InitStatusEffect,
 * ActiveStatusEffect and DeactiveStatusEffect. Create picks the subclass component for a status.
 */
using System;
using UnityEngine;

public class LFPlayerStatusEffectBase : MonoBehaviour
{
	/// <summary>
	/// Called with the finishing effect when Bye or ForcedDestroy ends the timed lifecycle.
	/// </summary>
	public delegate void OnFinishEffect(LFPlayerStatusEffectBase effectType);

	protected LFActor mOwner;

	public LFPlayerStatusEffectData effectData = new LFPlayerStatusEffectData();

	public PlayerEffect type;

	private LFPlayerStatusEffectBase.OnFinishEffect onFinishEffect;

	protected bool isStartEffect;

	protected float effectDuration;

	protected float curDuration;

	protected float mStatusEffectDuration;

	protected float curStatusEffectDuration;

	protected bool mActiveStatusEffect;

	/// <summary>
	/// Set true when the timed lifecycle ends; Regist clears it so a reused component counts as
	/// live again.
	/// </summary>
	public bool IsDelete
	{
		get;
		private set;
	}

	public LFPlayerStatusEffectBase()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Regist(LFActor owner, LFPlayerStatusEffectBase.OnFinishEffect onFinish, float during)
	{
		this.mOwner = owner;
		this.onFinishEffect = onFinish;
		this.IsDelete = false;
		this.OnStartEffect(during);
	}

	public virtual void ForcedDestroy()
	{
		// Does nothing unless the timed effect is running; because the base OnEndEffect clears the
		// flag, a second call returns here.
		if (!this.isStartEffect)
		{
			return;
		}
		this.OnEndEffect();
		this.IsDelete = true;
		if (this.onFinishEffect != null)
		{
			this.onFinishEffect(this);
		}
		// Unlike Bye, this also removes the component itself after notifying the callback.
		UnityEngine.Object.Destroy(this);
	}

	protected virtual void Bye()
	{
		if (!this.isStartEffect)
		{
			return;
		}
		this.IsDelete = true;
		this.OnEndEffect();
		if (this.onFinishEffect != null)
		{
			this.onFinishEffect(this);
		}
	}

	protected virtual void OnStartEffect(float during)
	{
		// Ends any running effect first, so restarting through Regist runs subclass cleanup before
		// the new timer begins.
		this.OnEndEffect();
		this.isStartEffect = true;
		this.effectDuration = during;
		this.curDuration = 0f;
	}

	public void UpdateEffect()
	{
		if (this.isStartEffect)
		{
			this.OnUpdateEffect();
		}
	}

	protected virtual void OnUpdateEffect()
	{
		if (!this.isStartEffect)
		{
			return;
		}
		this.curDuration += Time.deltaTime;
		// Example: a duration of 2 with 0.5 second frames ends on the fourth update; a duration of
		// 0 or less ends on the first.
		if (this.curDuration >= this.effectDuration)
		{
			this.Bye();
		}
	}

	public virtual void CancelEffect()
	{
	}

	protected virtual void OnEndEffect()
	{
		this.isStartEffect = false;
	}

	public static LFPlayerStatusEffectBase Create(PlayerStatus status, GameObject obj)
	{
		LFPlayerStatusEffectBase result = null;
		// Statuses without a case here, and Rush on an object with no LFActor, return null.
		switch (status)
		{
		case PlayerStatus.FireMove:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectFireMove>(obj.transform);
			break;
		case PlayerStatus.Winning:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectWinning>(obj.transform);
			break;
		case PlayerStatus.Rush:
		{
			LFActor component = obj.GetComponent<LFActor>();
			if (component)
			{
				// Rush is not added as a component here; the actor supplies its own effect
				// instance.
				result = component.GetRushEffect();
			}
			break;
		}
		case PlayerStatus.Stun:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectStun>(obj.transform);
			break;
		case PlayerStatus.Move:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectWalk>(obj.transform);
			break;
		case PlayerStatus.Run:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectRun>(obj.transform);
			break;
		case PlayerStatus.Down:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectDown>(obj.transform);
			break;
		case PlayerStatus.Exhaust:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectExhaust>(obj.transform);
			break;
		case PlayerStatus.BossEnd:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectBossEnd>(obj.transform);
			break;
		case PlayerStatus.Die:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectDie>(obj.transform);
			break;
		case PlayerStatus.Idle:
			result = Util.GetOrAddComponent<LFPlayerStatusEffectIdle>(obj.transform);
			break;
		}
		return result;
	}

	public virtual void InitStatusEffect(LFActor owner)
	{
		this.mOwner = owner;
		this.mStatusEffectDuration = 0f;
		this.curStatusEffectDuration = 0f;
		this.mActiveStatusEffect = false;
	}

	public virtual void UpdateStatusEffect()
	{
		if (!this.mActiveStatusEffect)
		{
			return;
		}
	}

	public virtual void ActiveStatusEffect(float duration)
	{
		// Restarts the elapsed status time on every call; subclasses guard against re-activation
		// themselves.
		this.mStatusEffectDuration = duration;
		this.curStatusEffectDuration = 0f;
		this.mActiveStatusEffect = true;
	}

	public virtual void DeactiveStatusEffect()
	{
		this.mActiveStatusEffect = false;
		this.curStatusEffectDuration = 0f;
	}

	public virtual void OnWakeUp(bool wakeupAttack)
	{
	}

	public virtual bool IsNotRemoveEffect()
	{
		return false;
	}
}
