/*
 * Scene component that maps prefab ids to PhotonObjectPool instances and spawns and destroys
 * objects through them. Ids are upper-cased before use, so ids that differ only in case share one
 * pool. On first use, Spawn creates a pool by loading the prefab from Resources. If that fails,
 * Spawn falls back to an unpooled instance from an asset bundle or from Resources. Pooled objects
 * live under an ActiveObjects child, and parked ones under an inactive DeactiveObjects child.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using ExitGames.Client.Photon;

public class PhotonObjectPoolManager : MonoBehaviour
{
	private bool isInit;

	public static PhotonObjectPoolManager instance=null;

	private GameObject activeRoot = null;
	private GameObject deactiveRoot = null;

	private Dictionary<string, PhotonObjectPool> objectPools;

	void Awake()
	{
		// Every Awake reassigns instance, so the last manager to wake becomes the global one.
		instance = this;
		OnInit();
	}

	public void OnInit()
	{
		if( isInit ) return;

		activeRoot = new GameObject();
		activeRoot.name = "ActiveObjects";
		activeRoot.transform.parent = this.transform;
		activeRoot.SetActive(true);

		deactiveRoot = new GameObject();
		deactiveRoot.name = "DeactiveObjects";
		deactiveRoot.transform.parent = this.transform;
		// This root is inactive, so anything parented to it stays hidden whatever its own active
		// flag.
		deactiveRoot.SetActive(false);
		
		objectPools = new Dictionary<string, PhotonObjectPool>();
		isInit = true;
	}

	void OnDestroy()
	{
		StopAllCoroutines();

		foreach(KeyValuePair<string, PhotonObjectPool> pair in objectPools)
		{
			pair.Value.Dispose();
		}
		objectPools.Clear ();
		
		isInit = false;

		activeRoot = null;
		deactiveRoot = null;
		instance = null;
	}

	/// <summary>
	/// Unlike OnDestroy, keeps the roots and isInit so that new pools can still be made. Stopping
	/// coroutines also abandons any pending delayed returns.
	/// </summary>
	public void Clear()
	{
		StopAllCoroutines();

		foreach(KeyValuePair<string, PhotonObjectPool>	pair in objectPools)
		{
			pair.Value.Dispose();
		}
		
		objectPools.Clear();
	}

	public void PreSpawn(string prefabid, int count)
	{
		GetObjectPool( prefabid.ToUpper(), true, count );
	}

	/// <summary>
	/// Returns early if the id already has a pool. A failed Init registers nothing, so a later call
	/// tries again.
	/// </summary>
	public void PreSpawn(GameObject prefabobj,string prefabid, int count)
	{
		if( objectPools.ContainsKey(prefabid.ToUpper()) ) {
			return;
		}

		PhotonObjectPool pool = new PhotonObjectPool();
		if (null == pool) {
			return;
		}
		var prefabID = prefabid.ToUpper();
		if(!pool.Init(prefabobj, prefabID, deactiveRoot, count) ) {
			return;
		}
		
		objectPools.Add( prefabID, pool );
	}

	/// <summary>
	/// Returns null when the pool is missing and iscreate is false, or when Init cannot load the
	/// upper-cased id from Resources. A failed pool is not stored.
	/// </summary>
	protected PhotonObjectPool GetObjectPool(string prefabid, bool iscreate = true, int poolcount = 0)
	{
		if(!objectPools.ContainsKey(prefabid.ToUpper()))
		{
			if(!iscreate)
			{
				return null;
			}

			PhotonObjectPool pool = new PhotonObjectPool();
			if (null == pool) {
				return null;
			}

			if(!pool.Init(prefabid.ToUpper(), deactiveRoot, poolcount))
			{
				return null;
			}

			objectPools.Add( prefabid.ToUpper(), pool );
		}

		return objectPools[prefabid.ToUpper()];
	}
	
	public GameObject Spawn(string prefabid, Vector3 position, Quaternion rotation, GameObject parent = null)
	{
		return Spawn<PhotonObjectPoolItem>(prefabid, position, rotation, parent);
	}

	public GameObject Spawn<T>(string prefabid, Vector3 position, Quaternion rotation, GameObject parent = null) where T : PhotonObjectPoolItem
	{
		PhotonObjectPool pool = GetObjectPool(prefabid, true);
		if( pool != null )
		{
			// A pooled object goes under parent, or under ActiveObjects when no parent is given.
			PhotonObjectPoolItem item = pool.NewItem<T>(position, rotation, parent == null ? activeRoot : parent);
			if (null == item) {
				return null;

			}

			return item.gameObject;
		}

		GameObject prefab = null;
		GameObject newGO = null;
		
		if(LFDataManager.systemInfo.useAssetBundles)
		{
			// With no '/' in the id, LastIndexOf gives -1 and the whole id is used. For
			// a/b/hero_idle, prefabFullName is hero_idle, and the bundle name becomes hero only if
			// hero matches an entry of CharacterName.nameString.
			int charNameSeparator = prefabid.LastIndexOf( '/' );
		 	string prefabFullName = prefabid.Substring( charNameSeparator + 1, prefabid.Length - charNameSeparator - 1 );

			string charAssetBundleName = prefabFullName.ToString();
			
			// 캐릭터 프리팹 이름에 언더바(_)로 구분되어 애니메이션 이름이 적용되며, 언더바 뒤의 이름을 번들 이름으로 인식하지 않기 위해 언더바 앞까지만 번들이름을 내부적으로 생성하도록 한다.
			// 캐릭터의 애니메이션 파일은 캐릭터네임_애니메이션 타입(Idle, Run 등...)_라벨(0001, 0002 등 보통 2단계에서 실제 사용하지 않는 이펙트 라벨을 넣음) 의 형식으로 되어 있음.
			int charSuffixSeparator = charAssetBundleName.LastIndexOf('_');
			if( charSuffixSeparator > 0 )
			{
				string CharName = charAssetBundleName.Substring(0, charSuffixSeparator); // 여기서 문자열 분리
				for (int i = 0; i < CharacterName.nameString.Length; ++i)
				{
					if (CharacterName.nameString[i].Equals(CharName.ToLower()))
					{
						charAssetBundleName = charAssetBundleName.Substring(0, charSuffixSeparator);
						break;
					}
				}
			}
		 	newGO = LFGameManager.Resource.GetAssetPreLoad<GameObject>( charAssetBundleName.ToLower(), prefabFullName.ToLower() );
		}
		else
		{
			prefab = UnityEngine.Resources.Load<GameObject>(prefabid);
			if(prefab == null)
			{
				return null;
			}
			
			newGO = (GameObject)GameObject.Instantiate(prefab, position, rotation);
		}

		if(newGO != null)
		{
			// The pose is applied again here because the asset-bundle call is not given position
			// or rotation.
			newGO.transform.position = position;
			newGO.transform.rotation = rotation;
		}
		return newGO;
	}

	/// <summary>
	/// Objects with no PhotonObjectPoolItem, a null prefabID or no matching pool are destroyed
	/// normally after duration. Pooled objects go back to their pool now, or after duration seconds
	/// through a coroutine on this manager.
	/// </summary>
	public void Destroy(GameObject obj, float duration = 0)
	{
		PhotonObjectPoolItem objPoolItem = obj.GetComponent<PhotonObjectPoolItem>();
		if( objPoolItem == null || objPoolItem.prefabID == null)
		{
			UnityEngine.Object.Destroy(obj, duration);
			return;
		}

		PhotonObjectPool pool = GetObjectPool(objPoolItem.prefabID, false);
		if( pool == null )
		{
			UnityEngine.Object.Destroy(obj, duration);
			return;
		}

		if(duration <= 0)
		{
			pool.RemoveItem(objPoolItem);
		}
		else
		{
			StartCoroutine(PoolRemoveItem(pool, objPoolItem, duration));
		}
	}

	IEnumerator PoolRemoveItem(PhotonObjectPool pool, PhotonObjectPoolItem item, float duration)
	{
		yield return new WaitForSeconds(duration);
		pool.RemoveItem(item);
	}

	/// <summary>
	/// Each pooled child of ActiveObjects empties its whole pool with RemoveAll, so one such child
	/// is enough to park every active item of that pool, including items parented elsewhere.
	/// </summary>
	public void DeActiveAll()
	{
		for(int i=0; i<activeRoot.transform.childCount; i++)
		{
			Transform obj = activeRoot.transform.GetChild (i);
			PhotonObjectPoolItem objPoolItem = obj.GetComponent<PhotonObjectPoolItem>();
			if(objPoolItem != null)
			{
				PhotonObjectPool pool = GetObjectPool(objPoolItem.prefabID, false);
				if( pool != null )
				{
					pool.RemoveAll();
				}
			}
		}
	}
}
