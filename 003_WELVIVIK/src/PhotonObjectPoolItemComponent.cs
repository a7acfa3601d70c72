/*
 * Lets each prefab set the three cleanup flags in the Inspector instead of using the base
 * defaults. All three are false unless set.
 */
using UnityEngine;

public class PhotonObjectPoolItemComponent : PhotonObjectPoolItem
{
	public bool deleteCollider;
	public bool deleteBullet;
	public bool resetParticle;

	public override bool IsDeleteCollider()
	{
		return deleteCollider;
	}

	public override bool IsDeleteBullet()
	{
		return deleteBullet;
	}
	public override bool IsResetParticle()
	{
		return resetParticle;
	}
}
