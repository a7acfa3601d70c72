/*
 * Keeps instances of one prefab that carries a PhotonObjectPoolItem, and hands them out and takes
 * them back instead of creating and destroying them. Live items are listed in activeItems. A
 * returned item is deactivated, parented under deactiveRoot and pushed on the deactiveItems stack,
 * which NewItem pops before it instantiates anything new. Both collections are null until Init
 * succeeds, so Init must run first. A return with immediately false runs a coroutine on
 * PhotonObjectPoolManager.instance, so that manager must exist.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using ExitGames.Client.Photon;

public class PhotonObjectPool : IDisposable
{
	public string prefabID = string.Empty;
	public GameObject prefabObject;

	protected List<PhotonObjectPoolItem> activeItems;
	protected Stack<PhotonObjectPoolItem> deactiveItems;

	protected GameObject	deactiveRoot;

	public void Dispose()
	{
		Dispose (true);
	}

	/// <summary>
	/// Drops both collections and the prefab reference but leaves the pooled GameObjects and
	/// deactiveRoot in place. GC.Collect runs on every call, including the one at the start of each
	/// Init.
	/// </summary>
	protected virtual void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (null != activeItems) {
				activeItems.Clear();
			}

			if (null != deactiveItems) {
				deactiveItems.Clear();
			}
		}

		activeItems 	= null;
		deactiveItems	= null;
		prefabObject	= null;
		prefabID		= string.Empty;

		GC.Collect();
	}

	/// <summary>
	/// Returns false when the prefab is null or its root has no PhotonObjectPoolItem. With
	/// poolCount 3, three instances are made, listed as active and returned at once, so the pool
	/// starts with three idle items. If an instantiation fails, warm-up stops and Init returns
	/// false with the pool partly filled.
	/// </summary>
	public bool Init( GameObject prefab, string prefabid, GameObject root, int poolCount = 0 )
	{
		Dispose();
		if (null == prefab) {
			return false;
		}
		if(prefab.GetComponent<PhotonObjectPoolItem>() == null )
		{
			return false;
		}

		activeItems = new List<PhotonObjectPoolItem>();
		deactiveItems = new Stack<PhotonObjectPoolItem>();
		prefabID =prefabid;
		prefabObject =prefab;
		deactiveRoot = root;

		for(int i = 0; i < poolCount; i++)
		{
			PhotonObjectPoolItem item = MakeItem( Vector3.zero, Quaternion.identity );
			if (null == item) {
				return false;
			}
			
			// RemoveItem ignores anything it does not find in activeItems, so the item is listed
			// first.
			activeItems.Add( item );
			// This overload returns warm-up items through the delayed path, so an item whose flags
			// delete components may reach the stack only after DeactiveItemCo has waited.
			RemoveItem( item );
		}
		
		return true;
	}

	/// <summary>
	/// Loads the prefab from Resources by prefabid. Otherwise it matches the overload above, except
	/// that warm-up items go onto the stack immediately.
	/// </summary>
	public bool Init( string prefabid, GameObject root, int poolCount = 0 )
	{
		Dispose();
		GameObject prefab = null;
		prefab = Resources.Load<GameObject>(prefabid);
		if (null == prefab) {
			return false;
		}

		if(prefab.GetComponent<PhotonObjectPoolItem>() == null )
		{
			return false;
		}

		activeItems = new List<PhotonObjectPoolItem>();
		deactiveItems = new Stack<PhotonObjectPoolItem>();
		prefabID =prefabid;
		prefabObject =prefab;
		deactiveRoot = root;

		for(int i = 0; i < poolCount; i++)
		{
			PhotonObjectPoolItem item = MakeItem( Vector3.zero, Quaternion.identity );
			if (null == item) {
				return false;
			}

			activeItems.Add( item );
			RemoveItem( item, true );
		}

		return true;
	}

	protected PhotonObjectPoolItem 	MakeItem( Vector3 position, Quaternion rotation )
	{
		return MakeItem<PhotonObjectPoolItem>(position, rotation);
	}

	protected PhotonObjectPoolItem 	MakeItem<T>( Vector3 position ,Quaternion rotation ) where T : PhotonObjectPoolItem
	{
		if( prefabObject == null ) return null;

		GameObject obj = GameObject.Instantiate( prefabObject, position, rotation) as GameObject;
		if (null == obj) {
			return null;
		}
		PhotonObjectPoolItem item = (T)obj.GetComponent<T>();
		if (null == item) {
			return null;
		}

		// With prefabID stamped on it, PhotonObjectPoolManager.Destroy can find this pool from the
		// item alone.
		item.prefabID = prefabID;

		return item;
	}
	
	public PhotonObjectPoolItem NewItem( Vector3 position,Quaternion rotation, GameObject parent = null)
	{
		return NewItem<PhotonObjectPoolItem>(position, rotation, parent);
	}

	/// <summary>
	/// Pops the most recently returned item if the stack has one, otherwise instantiates a new one.
	/// T only matters in the second case, because a popped item is whatever was pushed.
	/// </summary>
	public PhotonObjectPoolItem NewItem<T>( Vector3 position,Quaternion rotation, GameObject parent = null) where T : PhotonObjectPoolItem
	{
		PhotonObjectPoolItem item = null;
		if (deactiveItems.Count > 0) {
			item = deactiveItems.Pop();
		} else {
			item = this.MakeItem<T>( position,rotation);
		}

		if(item == null ) return null;

		activeItems.Add(item);
		
		if( null != parent ) {
			item.gameObject.transform.parent = parent.transform;
		}

		// ResetTransformation runs before the pose is set, so the position and rotation passed in
		// are the ones the item keeps.
		item.gameObject.ResetTransformation();

		item.gameObject.transform.position = position;
		item.gameObject.transform.rotation = rotation;
		// Every PhotonObjectPoolItem on the root is notified before SetActive(true), not only the
		// one returned.
		PhotonObjectPoolItem[] objPoolComponents = item.gameObject.GetComponents<PhotonObjectPoolItem>();
		for(int i = 0; i < objPoolComponents.Length; i++)
		{
			objPoolComponents[i].OnActivePoolItem();
		}
		item.gameObject.SetActive(true);
		
		return item;
	}

	/// <summary>
	/// Only items listed in activeItems are processed. Returning the same item twice, or an item
	/// from another pool, does nothing after the first time.
	/// </summary>
	public void RemoveItem( PhotonObjectPoolItem item, bool immediately = false )
	{
		if (item == null) {
			return;
		}


		if (activeItems == null) {
			Debug.LogError("RemoveItem Error :" + item.name);
		}
		bool found = false;
		for(int i=0;i<activeItems.Count;i++)
		{
			if(activeItems[i] == item)
			{
				activeItems.Remove(item);
				found = true;
				break;
			}
		}
		if (!found) {
			return;
		}
		
		PhotonObjectPoolItem[] objPoolComponents = item.gameObject.GetComponents<PhotonObjectPoolItem>();
		for(int i = 0; i < objPoolComponents.Length; i++)
		{
			objPoolComponents[i].OnDeactivePoolItem();
		}

		if( deactiveRoot != null ) item.gameObject.transform.parent = deactiveRoot.transform;
		item.gameObject.ResetTransformation();
		item.gameObject.SetActive(false);

		// With immediately true the item is pushed now. Otherwise DeactiveItemCo decides when it
		// can be pushed.
		if(immediately)
		{
			deactiveItems.Push(item);
		}
		else
		{
			PhotonObjectPoolManager.instance.StartCoroutine(DeactiveItemCo(item));
		}
	}

	public void RemoveItem( GameObject obj )
	{
		RemoveItem(obj.GetComponent<PhotonObjectPoolItem>());
	}

	/// <summary>
	/// Destroying a component in Unity takes effect later, so an item whose Collider, Rigidbody or
	/// LFBullet was destroyed in OnDeactivePoolItem is held back until those are gone. An item
	/// whose flags delete neither is pushed at once.
	/// </summary>
	IEnumerator DeactiveItemCo(PhotonObjectPoolItem item)
	{
		if(item.IsDeleteCollider() == false && item.IsDeleteBullet() == false)
		{
			deactiveItems.Push(item);
			yield break;
		}

		yield return new WaitForEndOfFrame();

		// After one end-of-frame wait, the loop checks once per frame for up to 10 frames and then
		// pushes the item even if the components are still present.
		for (int i = 0; i < 10; ++i) {
			if (item != null && item.IsDeleteCollider ()) {
				bool isCollider = item.GetComponent<Collider> () != null;
				bool isRigidbody = item.GetComponent<Rigidbody> () != null;
				if (isCollider || isRigidbody) {
					yield return null;
					continue;
					
				}
			}
			if (item != null && item.IsDeleteBullet ()) {
				var isLFBullet = item.GetComponent<LFBullet> () != null;
				if (isLFBullet) {
					yield return null;
					continue;
				}
			}
			break;

		}

		if(item != null)
		{
			deactiveItems.Push(item);
		}
	}

	/// <summary>
	/// Parks every active item in one pass and pushes each straight onto the stack, skipping the
	/// delayed path. OnDeactivePoolItem is called only on the listed component, while RemoveItem
	/// calls it on every PhotonObjectPoolItem of the object.
	/// </summary>
	public void RemoveAll()
	{
		for(int i=0;i<activeItems.Count;i++)
		{
			deactiveItems.Push(activeItems[i]);
			activeItems[i].OnDeactivePoolItem();

			if( deactiveRoot != null ) activeItems[i].gameObject.transform.parent = deactiveRoot.transform;
			activeItems[i].gameObject.transform.parent = null;
			activeItems[i].gameObject.SetActive(false);
		}
		activeItems.Clear();
	}
}
