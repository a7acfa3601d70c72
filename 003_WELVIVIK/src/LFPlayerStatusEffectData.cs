/*
 * Holds one set of status-effect modifiers: whole-number percentage bonuses and penalties,
 * immunity flags and input blocks. Clear sets every field back to zero or false. The + operator
 * merges a second set into the first, so several effects can be folded into one total.
 */
using UnityEngine;

[System.Serializable]
public class LFPlayerStatusEffectData
{
	/// <summary>
	/// Percentage fields are whole numbers; merging keeps the larger value instead of adding.
	/// </summary>
	public int    moveSpeedIncreasingPercentage;
	public int    moveSpeedDecreasingPercentage;
	public int    attackedDamageDecreasingPercentage;
	public bool   stunImmunization;
	public bool   downImmunization;
	public bool   fireImmunization;
	public bool   airImmunization;
	public bool   ayaImmunization;
	public bool   allImunization;
	public int    recoveryHpPercentagePerSecond;
	public int    attackIncreasingPercentage;
	public int    defenceIncreasingPercentage;
	public bool   resetCoolTime;
	public bool	  revive;
	public bool   stiffeningImmunization;
	public bool   alwaysRun;
	public bool   noPotion;
	public bool   invisible;
	public int	  runSpeedIncreasingPercentage;
	public int    runSpeedDecreasingPercentage;
	public bool	  airWhenHit;
	public int	  criticalRateIncreasingPercentage;
	public int	  dodgingRateIncreasingPercentage;
	public bool   canSeeInvisible;
	/// <summary>
	/// maxHpUp is merged by maximum, like the percentages.
	/// </summary>
	public int    maxHpUp;
	public bool	  invinclible;
	public bool   invinclibleAndNonTarget;

	/// <summary>
	/// Input block flags are merged by OR, so an input blocked by any merged effect is blocked in
	/// the total.
	/// </summary>
	public bool   noAttackInput;
	public bool   noSkillInput;
	public bool   noActiveItemInput;

	public LFPlayerStatusEffectData()
	{
	}

	/// <summary>
	/// Resetting lets the same object start a fresh merge.
	/// </summary>
	public void Clear()
	{
		moveSpeedIncreasingPercentage = 0;
		moveSpeedDecreasingPercentage = 0;
		attackedDamageDecreasingPercentage = 0;
		stunImmunization = false;
		downImmunization = false;
		fireImmunization = false;
		airImmunization = false;
		ayaImmunization = false;
		allImunization = false;
		recoveryHpPercentagePerSecond = 0;
		attackIncreasingPercentage = 0;
		defenceIncreasingPercentage = 0;
		resetCoolTime = false;
		revive = false;
		stiffeningImmunization = false;
		alwaysRun = false;
		noPotion = false;
		invisible = false;
		runSpeedIncreasingPercentage = 0;
		runSpeedDecreasingPercentage = 0;
		airWhenHit = false;
		criticalRateIncreasingPercentage = 0;
		dodgingRateIncreasingPercentage = 0;
		canSeeInvisible = false;
		invinclible = false;
		invinclibleAndNonTarget = false;
		noAttackInput = false;
		noSkillInput = false;
		noActiveItemInput = false;
		maxHpUp = 0;
	}
	
	/// <summary>
	/// a + b writes into a and returns a itself, not a new object. Because the class is passed by
	/// reference, keep a separate copy if the first operand must stay unchanged.
	/// </summary>
	public static LFPlayerStatusEffectData operator + (LFPlayerStatusEffectData op1, LFPlayerStatusEffectData op2)
	{
		// Flags combine by OR, so a flag that is true in either set is true in the result.
		op1.airImmunization |= op2.airImmunization;
		op1.airWhenHit |= op2.airWhenHit;
		op1.allImunization |= op2.allImunization;
		op1.alwaysRun |= op2.alwaysRun;
		op1.ayaImmunization |= op2.ayaImmunization;
		op1.downImmunization |= op2.downImmunization;
		op1.fireImmunization |= op2.fireImmunization;
		op1.allImunization |= op2.allImunization;
		op1.invisible |= op2.invisible;
		op1.noPotion |= op2.noPotion;
		op1.resetCoolTime |= op2.resetCoolTime;
		op1.revive |= op2.revive;
		op1.stiffeningImmunization |= op2.stiffeningImmunization;
		op1.stunImmunization |= op2.stunImmunization;

		op1.canSeeInvisible |= op2.canSeeInvisible;

		op1.invinclible |= op2.invinclible;
		op1.invinclibleAndNonTarget |= op2.invinclibleAndNonTarget;

		op1.noAttackInput |= op2.noAttackInput;
		op1.noSkillInput |= op2.noSkillInput;
		op1.noActiveItemInput |= op2.noActiveItemInput;

		// Numbers combine by maximum: 10 and 25 give 25, not 35, so two stacked speed boosts keep
		// only the stronger one. On a tie, op2's equal value is kept.
		op1.attackedDamageDecreasingPercentage = op1.attackedDamageDecreasingPercentage > op2.attackedDamageDecreasingPercentage ? op1.attackedDamageDecreasingPercentage : op2.attackedDamageDecreasingPercentage;
		op1.attackIncreasingPercentage = op1.attackIncreasingPercentage > op2.attackIncreasingPercentage ? op1.attackIncreasingPercentage : op2.attackIncreasingPercentage;
		op1.criticalRateIncreasingPercentage = op1.criticalRateIncreasingPercentage > op2.criticalRateIncreasingPercentage ? op1.criticalRateIncreasingPercentage : op2.criticalRateIncreasingPercentage;
		op1.defenceIncreasingPercentage = op1.defenceIncreasingPercentage > op2.defenceIncreasingPercentage ? op1.defenceIncreasingPercentage : op2.defenceIncreasingPercentage;
		op1.dodgingRateIncreasingPercentage = op1.dodgingRateIncreasingPercentage > op2.dodgingRateIncreasingPercentage ? op1.dodgingRateIncreasingPercentage : op2.dodgingRateIncreasingPercentage;
		op1.moveSpeedIncreasingPercentage = op1.moveSpeedIncreasingPercentage > op2.moveSpeedIncreasingPercentage ? op1.moveSpeedIncreasingPercentage : op2.moveSpeedIncreasingPercentage;
		op1.moveSpeedDecreasingPercentage = op1.moveSpeedDecreasingPercentage > op2.moveSpeedDecreasingPercentage ? op1.moveSpeedDecreasingPercentage : op2.moveSpeedDecreasingPercentage;
		op1.recoveryHpPercentagePerSecond = op1.recoveryHpPercentagePerSecond > op2.recoveryHpPercentagePerSecond ? op1.recoveryHpPercentagePerSecond : op2.recoveryHpPercentagePerSecond;
		op1.runSpeedIncreasingPercentage = op1.runSpeedIncreasingPercentage > op2.runSpeedIncreasingPercentage ? op1.runSpeedIncreasingPercentage : op2.runSpeedIncreasingPercentage;
		op1.runSpeedDecreasingPercentage = op1.runSpeedDecreasingPercentage > op2.runSpeedDecreasingPercentage ? op1.runSpeedDecreasingPercentage : op2.runSpeedDecreasingPercentage;
		op1.maxHpUp = op1.maxHpUp > op2.maxHpUp ? op1.maxHpUp : op2.maxHpUp;

		return op1;
	}
}
