/*
 * Base view for an actor. It stores the LFActor given in OnInit or OnChangeType and exposes
 * virtual hooks for movement, combat, status and color effects that do nothing until a subclass
 * overrides them. The coroutine-returning effect methods return null here, so callers must allow
 * for a null Coroutine. GenAnimationName is the only method with logic of its own.
 */
using UnityEngine;


public class LFActorView : Photon.PunBehaviour {
	/// <summary>
	/// Set by OnInit and replaced by OnChangeType, so subclasses see the actor the view currently
	/// belongs to.
	/// </summary>
	protected LFActor actorObj;
	
	/// <summary>
	/// The shadow view.
	/// </summary>
	public LFPlayerShadowView shadowView;
	
	protected virtual void Awake () {
	}

	public virtual void UpdateLogic(float delta)
	{
		
	}

	public virtual void OnInit(LFActor actor) {
		this.actorObj = actor;
	}

	public virtual void OnChangeType(LFActor actor)
	{
		this.actorObj = actor;
	}
	
	public virtual void OnChangeAngle (float angle) {
		
	}
	public virtual void OnMove () {
		
	}
	public virtual void OnRun()
	{
		
	}
	public virtual void OnStop () {
		
	}
	
	public virtual void OnAttack () {
		
	}
	
	public virtual void OnAttack (int comboCount) {
		
	}
	
	public virtual void OnChargeAttack()
	{
		
	}
	
	public virtual void OnAttackCancel()
	{
		
	}
	
	public virtual void OnAttackEnd(bool animend)
	{
		
	}
	public virtual void OnSkillUse(int id) {
		
	}
	
	public virtual void OnDie() {
		
	}
	
	public virtual void OnChangedHp(int currentHp, int maxHp, int oldhp)
	{
		
	}

	public virtual void OnKnockBack () {
		
	}

	public virtual void OnDown()
	{
	}

	public virtual void OnFireMove()
	{
	}

	public virtual void OnRush()
	{
	}

	public virtual void OnWinning()
	{
	}

	public virtual void OnAya()
	{
	}

	public virtual void OnStun()
	{
	}

	public virtual void OnAir()
	{
	}

	public virtual void OnExhaust()
	{
	}

	public virtual void OnBossEnd()
	{
	}
	
	public virtual void ForceIdle()
	{
	}

	protected string GenAnimationName(string state)
	{
		// Appends a "down" suffix to the state, so "idle" becomes "idledown". When the system
		// info's inputtest flag is set, "up" is used instead, giving "idleup".
		string result = string.Empty;

		result = state;
		result += "down";

		if (LFDataManager.systemInfo.inputtest)
		{
			return state + "up";
		}
		
		return result;
	}

	public virtual void PlayRevive()
	{
	}
	
	public virtual void OnPhotonInstantiateRtt(PhotonMessageInfo info)
	{
	}
	

	public virtual Coroutine Fade(float delay, float duration)
	{
		return null;
	}
	
	public virtual Coroutine ChangeColor(Color color, float duration, bool transparent = true, bool nooverlap = false)
	{
		return null;
	}

	public virtual Coroutine ChangeColorRepeat(Color color, float duration, float repeat, bool nooverlap = false, float delay = 0)
	{
		return null;
	}

	public virtual Coroutine ChangeColorAnimation(Color startColor, Color endColor, float duration)
	{
		return null;
	}

	/// <summary>
	/// The null default lets callers stop without naming a particular coroutine; subclasses decide
	/// what that does.
	/// </summary>
	public virtual void StopChangeColor(Coroutine stop = null)
	{
	}

	public virtual void OnFireTarget(bool enable)
	{
	}

	public virtual void PlayAnimation(string triggerName)
	{
	}
	
	public virtual void PlayForceAnimation(string stateName)
	{
	}

	
	public virtual void StartGlow(Color glowcolor, float glowintensity = 1.7f)
	{
	}
	
	public virtual void EndGlow()
	{
	}

	public virtual void ResetAnimation()
	{
	}
}
