/*
 * Counts a player's melee combo and hands each hit to the fire callback given at construction.
 * OnAttack raises the count when the last hit was under comboChainTime seconds ago and restarts at
 * 1 otherwise. After the third hit it wraps to 0. OnRecvAttack applies a count supplied by the
 * caller instead.
 */
using UnityEngine;

public class ComboAttack
{
    public delegate void Fire(int comboCount, float angle);

    float comboChainTime    = 1f;

    int currentComboCount;
    float[] attackDelay;
    Fire fire       = null;
    float lastAttackTime;

    bool reservedAttack;
    float reservedAttackAngle;

    LFPlayer owner;

    public ComboAttack(LFPlayer actorOwner, float[] attackDelayArray, Fire fireAction)
    {
        attackDelay = attackDelayArray;
        fire        = fireAction;

        owner = actorOwner;
    }

	public void OnAttack(float angle)
    {
        if (ComboGoOn())
        {
            currentComboCount++;            
        }
        else
        {
            currentComboCount = 1;
        }

        if (fire != null)
        {
            fire(currentComboCount, angle);
        }

        lastAttackTime      = Time.time;

        if (currentComboCount >= 3)
        {
            currentComboCount = 0;            
        }
	}

    public void OnRecvAttack(float angle , int combocount)
    {
        currentComboCount = combocount;

        if (fire != null)
        {
            fire(currentComboCount, angle);
        }
    }

    bool ComboGoOn()
    {
        if (currentComboCount >= 3)
            return false;

        // Example: hits at 0.0, 0.5 and 0.9 seconds give counts 1, 2 and 3, then wrap to 0; a hit
        // 1 second or more after the last one restarts at 1.
        if (lastAttackTime + comboChainTime > Time.time) return true;

        return false;
    }

    public void CutCombo()
    {
        currentComboCount = 0;        
    }

    public void Update(float deltaTime)
    {
    }
}
