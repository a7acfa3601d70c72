/*
 * Pools instances of a prefab whose component derives from IObjectPoolItem. Init pre-creates
 * inactive items on a stack; NewItem pops one or instantiates a new one, then resets and activates
 * it. RemoveItem and RemoveAll deactivate items, detach them from their parent and push them back.
 * Every created item has onRemoveDelegate bound to its pool, so item.SafeRemove returns the item
 * to the pool it came from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using LFExtensionMethods;

public class IObjectPoolItem : MonoBehaviour 
{
	public delegate void OnRemoveDelegate(IObjectPoolItem item);

	public OnRemoveDelegate			onRemoveDelegate;

	public virtual void Reset()	{	}

	/// <summary>
	/// Does nothing for an item that was not made by a pool, because only MakeItem sets the
	/// delegate.
	/// </summary>
	public virtual void SafeRemove()
	{
		if (onRemoveDelegate != null)
		{
			onRemoveDelegate(this);
		}
	}
}

/// 특정 멤버만을 가지고 있는 스킬 objectpool 대체
public class ObjectPool<T> : System.IDisposable where T : IObjectPoolItem
{
    public List<T>		ActiveItems; //활성화 항목
    public Stack<T>		DeActiveItems; //비활성화 항목
    public GameObject	PoolPrefab;
    public bool			isInit = false;

    #region Virtual Method For GC
    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// Drops the pool's lists and prefab reference and forces a collection; the item GameObjects
    /// are not destroyed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (ActiveItems != null)
                ActiveItems.Clear();
            if (DeActiveItems != null)
                DeActiveItems.Clear();
        }

        ActiveItems = null;
        DeActiveItems = null;
        PoolPrefab = null;
        GC.Collect();
        isInit = false;
    }
    #endregion
    #region Basic Objectpool Functions
    /// <summary>
    /// Init specified prefab, pool Count. this method must call then using this script
    /// </summary>
    /// <param name="prefab">Prefab.</param>
    /// <param name="poolCount">Pool count.</param>
    public void Init(GameObject prefab, int poolCount=0)
    {
        // Calling Init again first drops tracking of every item from the previous setup.
        Dispose();

        ActiveItems = new List<T>();
        DeActiveItems = new Stack<T>();
        PoolPrefab = prefab;
        
        for (int i = 0; i < poolCount; ++i)
        {
			T	temp = MakeItem();
            // If an instantiation fails, Init returns early with isInit still false and keeps the
            // items made so far.
            if (temp == null) return;
			
			DeActiveItems.Push(temp);
			temp.Reset();
            temp.gameObject.ResetTransformation();
            temp.gameObject.SetActive(false);
        }
        isInit = true;
    }

    protected T MakeItem()
    {
        GameObject	parentobj = GameObject.Instantiate(PoolPrefab) as GameObject;
        if (parentobj == null) return null;
        T item = parentobj.GetComponent<T>();
        // The component is added when the prefab lacks it.
        if (item == null)
        	item = parentobj.AddComponent<T>();
        
        if (item == null) return null;
		
        item.onRemoveDelegate = ItemSafeRemove;
       
	
        return item;
    }

    /// <summary>
    /// Instance new item from pool
    /// </summary>
    /// <returns>new instance of type T item. return null if pool did not initialized.</returns>
    public T NewItem(GameObject parent = null)
    {
		T item = null;
		
        // Stack order: the most recently returned item is reused first. Init must have run,
        // because DeActiveItems is dereferenced here.
        if (DeActiveItems.Count > 0)
        {
            item = DeActiveItems.Pop();
        }
        else
        {
            item = MakeItem();
        }

        if (item == null) return null;

        ActiveItems.Add(item);
		item.Reset();
		if (parent != null)
			item.gameObject.transform.parent = parent.transform;
        item.gameObject.ResetTransformation();
        item.gameObject.SetActive(true);

        return item;
    }

    /// <summary>
    /// Remove item. this item store in pool for reusing. not distroy.
    /// </summary>
    /// <param name="item">Instanced Item, T item.</param>
    public void RemoveItem(T item)
    {
        // Items not in this pool's active list are ignored, so removing the same item twice pushes
        // it only once.
        for (int i = 0; i < ActiveItems.Count; ++i)
        {
            if (ActiveItems[i] == item)
            {
                DeActiveItems.Push(item);
                ActiveItems.Remove(item);
                item.gameObject.transform.parent = null;
                item.gameObject.SetActive(false);
                return;
            }
        }
    }

    public void RemoveAll()
    {
        for (int i = 0; i < ActiveItems.Count; ++i)
        {
            DeActiveItems.Push(ActiveItems[i]);
            ActiveItems[i].gameObject.transform.parent = null;
            ActiveItems[i].gameObject.SetActive(false);
        }
       
        ActiveItems.Clear();
    }

    #endregion

    public void ItemSafeRemove(IObjectPoolItem item)
    {
		// The cast holds for items made by this pool, since MakeItem binds the delegate only to
		// its own type T.
		RemoveItem((T)item);
    }
}
