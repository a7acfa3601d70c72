/*
 * Keeps two registries of LFMapOrderComponent, one for static components and one for characters,
 * and refreshes their Y-based order. Awake clears both lists. Update keeps calling InitOrder until
 * at least one static component has registered, which updates every static component once. After
 * that, only the character list is recomputed, on every frame.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class LFMapOrderManager : MonoBehaviour
{
	private bool init = false;

	public List<LFMapOrderComponent> staticOrderLists = new List<LFMapOrderComponent>();
	public List<LFMapOrderComponent> checkOrderLists = new List<LFMapOrderComponent>();

	void Awake()
	{
		ClearOrderComponent();
		init = false;
	}

	public void AddOrderComponent( LFMapOrderComponent comp )
	{
		List<LFMapOrderComponent> list = null;

		if( comp.IsStaticOrder() )
		{
			list = staticOrderLists;
		}
		else
			list = checkOrderLists;
		// Duplicates are ignored, so calling Init on a component more than once is harmless.
		if( list.Contains( comp ) == false )
		{
			list.Add( comp );
		}
	}

	public void DelOrderComponent( LFMapOrderComponent comp )
	{
		List<LFMapOrderComponent> list = null;

		if( comp.IsStaticOrder() )
			list = staticOrderLists;
		else
			list = checkOrderLists;
		
		if( list.Contains( comp ) == true )
		{
			list.Remove( comp );
		}
	}

	public void ClearOrderComponent()
	{
		staticOrderLists.Clear();
		checkOrderLists.Clear();
	}

	void Update()
	{
		if( !init )
		{
			if( InitOrder() == true )
				init = true;
		}

		for (int i = 0; i < checkOrderLists.Count; i++) 
		{
			checkOrderLists [i].UpdateStaticOrder ();
		}
	}

	public bool InitOrder()
	{
		// An empty static list leaves init false, so the pass is retried next frame and static
		// objects that register later are still picked up.
		if( staticOrderLists.Count == 0 )
			return false;
		for (int i = 0; i < staticOrderLists.Count; i++) 
		{
			staticOrderLists [i].UpdateStaticOrder ();
		}

		return true;
	}
}
