/*
 * Connects the pool to Photon's prefab-pool interface. Network instantiation spawns through
 * PhotonObjectPoolManager.instance, and network destruction pools objects that carry a
 * PhotonObjectPoolItem and destroys all others.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class PhotonObjectPoolBridge : IPunPrefabPool
{
	public GameObject Instantiate( string prefabId, Vector3 position, Quaternion rotation )
	{
		GameObject obj = null;
		obj = PhotonObjectPoolManager.instance.Spawn(prefabId, position, rotation);
		return obj;
	}

	public void Destroy( GameObject obj )
	{
		if((obj.GetComponent<PhotonObjectPoolItem>() != null) )
		{
			PhotonObjectPoolManager.instance.Destroy( obj );
		}
		else
		{
			GameObject.Destroy( obj );
		}
	}
}
