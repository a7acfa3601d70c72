/*
 * Base component that marks a GameObject as poolable and cleans it up when the pool takes it back.
 * Three virtual flags choose what OnDeactivePoolItem removes. By default it destroys colliders and
 * rigidbodies, keeps LFBullet components, and stops particles and clears trails.
 * PhotonObjectPool.DeactiveItemCo reads the same flags to wait for the destroyed components to
 * disappear before the item is reused.
 */
using UnityEngine;

public class PhotonObjectPoolItem : MonoBehaviour {

	/// <summary>
	/// Set by the pool when the instance is made, and used by PhotonObjectPoolManager.Destroy to
	/// find the owning pool.
	/// </summary>
	public string prefabID;

	public virtual bool IsDeleteCollider()
	{
		return true;
	}

	public virtual bool IsDeleteBullet()
	{
		return false;
	}

	public virtual bool IsResetParticle()
	{
		return true;
	}

	public virtual void OnActivePoolItem()
	{
	}

	public virtual void OnDeactivePoolItem()
	{
		if( IsDeleteCollider() )
		{
			Collider[] colliders = GetComponents<Collider>();
			for(int i = 0; i < colliders.Length; i++)
			{
				Destroy(colliders[i]);
			}

			Rigidbody[] rigidbodys = GetComponents<Rigidbody>();
			for(int i = 0; i < rigidbodys.Length; i++)
			{
				Destroy(rigidbodys[i]);
			}
		}

		if( IsDeleteBullet() )
		{
			LFBullet[] bullets = GetComponents<LFBullet>();
			for(int i = 0; i < bullets.Length; i++)
			{
				Destroy(bullets[i]);
			}
		}

		// LFWideAttackZone components are destroyed whatever the flags say.
		LFWideAttackZone[] wideAttackZone = GetComponents<LFWideAttackZone>();
		for(int i=0;i<wideAttackZone.Length;i++)
		{
			Destroy(wideAttackZone[i]);
		}

		if( IsResetParticle() )
		{
			ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
			for(int i = 0; i < particleSystems.Length; i++)
			{
				particleSystems[i].Stop();
			}

			TrailRenderer[] trailRenderers = GetComponentsInChildren<TrailRenderer>();
			for(int i = 0; i < trailRenderers.Length; i++)
			{
				trailRenderers[i].Clear();
			}
		}

		// Disabling and re-enabling each view runs its disable and enable callbacks before the
		// item is reused.
		PhotonTransformView[] photonTransfomViews = GetComponentsInChildren<PhotonTransformView>();
		for(int i = 0; i < photonTransfomViews.Length; i++)
		{
			photonTransfomViews[i].enabled = false;
			photonTransfomViews[i].enabled = true;
		}

		LFBulletDestorier[] bulletDestorier = GetComponents<LFBulletDestorier>();
		for(int i=0;i<bulletDestorier.Length;i++)
		{
			bulletDestorier[i].OnDeactivePoolItem();
		}
	}
}
