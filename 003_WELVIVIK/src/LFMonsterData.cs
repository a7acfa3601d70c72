/*
 * Serializable record extending LFBaseData. attacktype defaults to 1, and the other fields keep
 * their type defaults.
 */
using System;

[Serializable]
public class LFMonsterData : LFBaseData
{
	public string type;

	public float speed;

	public int hp;

	public int damage;

	public int attackrange;

	public float attackcooltime;

	public int attacktype = 1;
}
