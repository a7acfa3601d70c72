/*
 * Gives map objects a draw order by writing a value into their world Y position. On Start, each
 * component picks its reference, which is its own LFTileSet unless it is a CHARACTER, in which
 * case it is the first LFActor among its parents. It then registers with the map's
 * LFMapOrderManager and unregisters on destroy. UpdateStaticOrder computes the Y value, and
 * OrderSort compares two components by their offset positions.
 */
using System;
using UnityEngine;

public class LFMapOrderComponent : MonoBehaviour
{
	public enum Type
	{
		NONE,
		BLOCK,
		CHARACTER,
		OUTSIDE,
		TRANSPARENCY
	};

	public Type componentType = Type.NONE;

	public Rect charBound = new Rect();
	public LFActor checkActor = null;	
	public LFTileSet checkBlock = null;

	public Vector3 checkOffset = Vector3.zero;

	public static float BLOCKGAP = 3.0f;

	private Transform refTransform;

	void Awake()
	{
		refTransform = transform;
	}

	/// <summary>
	/// A higher z comes first, and when z is equal the lower x comes first. The result is flipped
	/// when inverse view is enabled and active. For example, z 5 against z 3 returns -1 normally
	/// and 1 when inverted.
	/// </summary>
	public static int OrderSort( LFMapOrderComponent comp1, LFMapOrderComponent comp2)
	{
		int invertSort = 1;
		if( LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView )
		{
			invertSort = -1;		
		}

		Vector3 check1 = comp1.transform.position + comp1.checkOffset;
		Vector3 check2 = comp2.transform.position + comp2.checkOffset;
		
		if( check1.z > check2.z )
		{
			return -1 * invertSort;
		}
		else if( check1.z < check2.z )
		{
			return 1 * invertSort;
		}
		else
		{
			if( check1.x < check2.x )
			{
				return -1 * invertSort;
			}
			else if( check1.x > check2.x )
			{
				return 1 * invertSort;
			}
			else
				return 0;
		}
	}

	void Start()
	{
		Init();
	}

	public void Init()
	{
		if( LFMapComponent.mapOrder != null )
		{
			if( IsStaticOrder() )
			{
				checkBlock = GetComponent<LFTileSet>();
				checkActor = null;
			}
			else
			{
				LFActor[] actors = GetComponentsInParent<LFActor>(true);
				if( actors.Length > 0 )
				{
					checkActor = actors[0];
				}
				checkBlock = null;
			}
			
			// AddOrderComponent chooses its list from componentType, so the type should not change
			// between registration and destruction, or removal would search the other list.
			LFMapComponent.mapOrder.AddOrderComponent( this );
		}
	}

	void OnDestroy()
	{
		if( LFMapComponent.mapOrder != null )
			LFMapComponent.mapOrder.DelOrderComponent(this);
	}

	public void UpdateStaticOrder()
	{
		if( enabled == false )
			return;

		float down = LFMapComponent.instance.mapHeight * 0.5f;

		float orderBase = (refTransform.position.x + down) * 0.001f;
		float orderExtend = 0.0f; 

		switch( componentType )
		{
		case Type.TRANSPARENCY:
			orderExtend = 9.9f;
			break;
		}

		// Lower z and higher x give a larger Y. With mapHeight 20, down is 10, so x 2 and z 3 give
		// 70 + 0.012 = 70.012, and TRANSPARENCY adds 9.9 to make 79.912.
		float newOrder = (down - refTransform.position.z) * 10.0f + orderBase + orderExtend;

		refTransform.position = new Vector3( refTransform.position.x, newOrder, refTransform.position.z );
	}

	public bool IsStaticOrder()
	{
		return (componentType != Type.CHARACTER);
	}
}
