/*
 * Extends NGUI's UIGrid so each layout pass also records every child's position and size in
 * itemLists, along with overall gridWidth and gridHeight. Awake saves the parent panel's starting
 * clip offset and size. The recorded positions drive two kinds of scrolling. GetScrollXValue and
 * GetScrollYValue turn an item into normalized drag amounts for an immediate jump.
 * ScrollLeftFromItem instead animates the scroll view toward an item in a coroutine, which
 * StopScroll can cut short. RepositionAfterMove asks for a new layout, after which the scroll view
 * snaps to one end.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/CustomGrid")]
public class UICustomGrid : UIGrid
{
	/// <summary>
	/// Layout record for one child, written by ResetPosition. In Horizontal and Vertical modes, x
	/// and y are the item's center, not its edge.
	/// </summary>
	public class ItemInfo
	{
		public GameObject	itemObj;

		public float x;
		public float y;
		public float width;
		public float height;
	}

	public delegate void OnRepositionGrid();

	/// <summary>
	/// Recomputed on every ResetPosition. In CellSnap mode both add one cell per item, so each
	/// equals item count times cell size.
	/// </summary>
	public float gridWidth;
	public float gridHeight;

	public List<ItemInfo>	itemLists = new List<ItemInfo>();

	/// <summary>
	/// Stores the clip offset in x and y and the base clip width and height in z and w.
	/// ScrollLeftFromItem reads only x.
	/// </summary>
	public Vector4 			parentStartClip = Vector4.zero;

	/// <summary>
	/// Bottom gives a vertical drag amount of 1, Right a horizontal one of 1, and any other pivot
	/// gives 0 on both axes.
	/// </summary>
	private UIWidget.Pivot	forceMoveDir = UIWidget.Pivot.Top;

	void Awake ()
	{
		// Cleared first so it stays zero if no scroll view or panel is found below.
		parentStartClip = Vector4.zero;
		parentStartClip.y = 0;

		//parent == scrollview
		GameObject parent = base.gameObject.transform.parent.gameObject;
		if ( parent == null )
		{
			return;
		}

		UIScrollView scrollView = parent.GetComponent<UIScrollView>();
		if ( scrollView == null )
		{
			return;
		}

		UIPanel panel = scrollView.GetComponent<UIPanel>();
		if ( panel == null )
		{
			return;
		}

		parentStartClip.x = panel.clipOffset.x;
		parentStartClip.y = panel.clipOffset.y;
		parentStartClip.z = panel.baseClipRegion.z;
		parentStartClip.w = panel.baseClipRegion.w;

		scrollAnimCoroutine = null;
		scrollAnimPostCoroutine = null;
		scrollAnimTarget = null;
		scrollAnimPostEnd = null;
	}

	protected override void ResetPosition (List<Transform> list)
	{
		mReposition = false;

		// Sizes itemLists to match the child count by adding entries at the end or removing them
		// from the front. Every entry's five fields are rewritten in the loop, so it doesn't
		// matter which ones are removed.
		if ( list.Count > itemLists.Count)
		{
			int addCount = list.Count - itemLists.Count;
			for( int i = 0; i < addCount; ++i)
			{
				itemLists.Add( new ItemInfo());
			}
		}
		else if( list.Count < itemLists.Count)
		{
			int removeCount = itemLists.Count - list.Count;
			for( int i = 0;i < removeCount; ++i)
			{
				itemLists.RemoveAt(0);
			}
		}

		gridWidth = 0;
		gridHeight = 0;
				

		// Re-position the items
		for (int i = 0, imax = list.Count; i < imax; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;

			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0f)
				{
					// Snaps to the nearest multiple of the cell size, e.g. 130 with cellWidth 100
					// becomes 100.
					pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				}

				if (cellHeight > 0f)
				{
					pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
				}

				gridWidth += cellWidth;
				gridHeight += cellHeight;

				//detail info
				itemLists[i].x = pos.x;
				itemLists[i].y = pos.y;
				itemLists[i].width = cellWidth;
				itemLists[i].height = cellHeight;				
				itemLists[i].itemObj = t.gameObject;
				//end of detail info

			}
			else
			{
				// Bounds of all widgets under t, measured relative to t.
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);

				if (arrangement == Arrangement.Horizontal)
				{
					// Places items left to right, each at running width plus half its own width.
					// Widths 100 and 60 give x of 50 and 130 and a gridWidth of 160.
					pos.x = gridWidth + b.size.x/2 ;
					pos.y = 0;

					gridWidth += b.size.x;
					gridHeight = Mathf.Max(gridHeight, b.size.y);

					//detail info
					itemLists[i].x = pos.x;
					itemLists[i].y = pos.y;
					itemLists[i].width = b.size.x;
					itemLists[i].height = b.size.y;
					itemLists[i].itemObj = t.gameObject;
					//end of detail info
				}
				else
				{
					// Places items downward from zero with negative centers. Heights 40 and 20
					// give y of -20 and -50 and a gridHeight of 60.
					pos.y = -gridHeight - b.size.y/2;
					pos.x = 0;

					gridHeight += b.size.y;
					gridWidth = Mathf.Max(gridWidth, b.size.x);

					//detail info
					itemLists[i].x = pos.x;
					itemLists[i].y = pos.y;
					itemLists[i].width = b.size.x;
					itemLists[i].height = b.size.y;
					itemLists[i].itemObj = t.gameObject;
					//end of detail info
				}
			}


			// Springs into place only while playing and only when the move is at least 0.01 units
			// (squared distance 0.0001). Otherwise it sets the position directly.
			if (animateSmoothly && Application.isPlaying && Vector3.SqrMagnitude(t.localPosition - pos) >= 0.0001f)
			{
				SpringPosition sp = SpringPosition.Begin(t.gameObject, pos, 15f);
				sp.updateScrollView = true;
				sp.ignoreTimeScale = true;
			}
			else t.localPosition = pos;
		}

		//end of for

		if ( isRepositionAfterForceMove )
		{
			// One-shot flag from RepositionAfterMove, consumed once the new layout is done.
			isRepositionAfterForceMove = false;
			float xamt = 0;
			float yamt = 0;

			if( forceMoveDir == UIWidget.Pivot.Bottom)
			{
				yamt = 1f;
			}

			if( forceMoveDir == UIWidget.Pivot.Right)
			{
				xamt = 1f;
			}

			GameObject parent = base.gameObject.transform.parent.gameObject;
			if ( parent == null )
			{
				return;
			}

			UIScrollView scrollView = parent.GetComponent<UIScrollView>();
			if ( scrollView == null )
			{
				return;
			}

			scrollView.SetDragAmount(xamt,yamt,false);
		}
	}

	public int GetItemIndex( GameObject obj)
	{
		// Linear search by object reference. Returns -1 if the object is not recorded.
		for( int i = 0; i < itemLists.Count; ++i)
		{
			if( itemLists[i].itemObj == obj)
			{
				return i;
			}
		}

		return -1;
	}

	public void StopScroll()
	{
		// Does nothing unless a scroll animation is running.
		if ( scrollAnimCoroutine != null )
		{
			base.StopCoroutine(scrollAnimCoroutine);
			
			if ( scrollAnimPostCoroutine != null )
			{
				base.StopCoroutine(scrollAnimPostCoroutine);
			}

			// Only an interrupted animation invokes the post-end callback. Normal completion just
			// clears it.
			if ( scrollAnimPostEnd != null )
			{
				scrollAnimPostEnd();
			}

			// Saved before the fields are cleared because the zero-delay jump below needs it. That
			// jump calls StopScroll again, but the coroutine field is already null, so it doesn't
			// recurse.
			GameObject target = scrollAnimTarget;
			scrollAnimCoroutine = null;
			scrollAnimPostCoroutine = null;
			scrollAnimTarget = null;
			scrollAnimPostEnd = null;

			UIScrollView scroll = transform.parent.gameObject.GetComponent<UIScrollView>();

			if ( scroll != null )
			{
				scroll.restrictWithinPanel = true;
				scroll.enabled = true;
				scroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
			}

			ScrollLeftFromItem( scroll, target, 0f,null,null);


		}
	}


	/// <summary>
	/// Jumps without animation by resetting the scroll view and then applying normalized drag
	/// amounts computed from the item's recorded position.
	/// </summary>
	public void ScrollLeftTopFromItem( UIScrollView parent, GameObject obj)
	{
		//parent == scrollview

		if ( parent == null )
		{
			return;
		}

		int index = GetItemIndex(obj);

		if ( index < 0 )
		{
			return ;
		}

		UIPanel panel = parent.gameObject.GetComponent<UIPanel>();
		if ( panel == null )
		{
			return ;
		}

		float viewWidth = panel.GetViewSize().x;
		float viewHeight = panel.GetViewSize().y;
	
		float xvalue = GetScrollXValue(index,viewWidth);
		float yvalue = GetScrollYValue(index,viewHeight);

		parent.ResetPosition();
		parent.SetDragAmount( xvalue, yvalue, false);

	}

	/// <summary>
	/// Animates over delay seconds. Any running animation is stopped first, so only one runs at a
	/// time.
	/// </summary>
	public void ScrollLeftFromItem( UIScrollView parent, GameObject obj, float delay = 0f, IEnumerator postCoroutine = null, OnScrollAnimPostEnd postEndDelegate = null)
	{
		StopScroll();

		//parent == scrollview

		if ( parent == null )
		{
			return;
		}

		int index = GetItemIndex(obj);

		if ( index < 0 )
		{
			return ;
		}

		UIPanel panel = parent.gameObject.GetComponent<UIPanel>();
		if ( panel == null )
		{
			return ;
		}

		ItemInfo info = itemLists[index];
		scrollAnimTarget = info.itemObj;
		// Item x in clip space. The distance moved is the current clip offset minus this, e.g.
		// clip 0, start 0 and item x 250 give -250.
		float parentClipLeftX = info.x + parentStartClip.x;
		scrollAnimPostEnd = postEndDelegate;
		scrollAnimCoroutine = base.StartCoroutine( ScrollLeftCorutine( parent, (panel.clipOffset.x - parentClipLeftX), delay, postCoroutine));
	}

	public delegate void OnScrollAnimPostEnd();

	private Coroutine		scrollAnimCoroutine = null;
	private Coroutine		scrollAnimPostCoroutine = null;
	private GameObject		scrollAnimTarget = null;
	private OnScrollAnimPostEnd scrollAnimPostEnd = null;
	/// <summary>
	/// Turns off dragging and springing while it moves, then turns them back on at the end.
	/// </summary>
	IEnumerator ScrollLeftCorutine( UIScrollView parent, float offsetx, float delay, IEnumerator postCoroutine)
	{
		float time = 0;
		float movex = offsetx;

		// Per-second speed. With delay 0 the loop never runs, and the final step applies the whole
		// offset.
		float tick = offsetx / delay;

		Vector3 offset = Vector3.zero;

		parent.restrictWithinPanel = false;
		parent.enabled = false;
		parent.dragEffect = UIScrollView.DragEffect.None;
		parent.DisableSpring();

		while( time < delay)
		{
			time += Time.deltaTime;
			offset.x = (Time.deltaTime * tick);

			parent.MoveRelative(offset);

			// Tracks what is left so the final step lands exactly, even if a long frame
			// overshoots. With offset -250 over 0.5 seconds, the speed is -500 per second, or -8
			// per 16 ms frame.
			movex -= offset.x;
			yield return null;
		}

		offset.x = movex;
		parent.MoveRelative(offset);

		// The scroll view stays locked until the optional post coroutine finishes.
		if ( postCoroutine != null )
		{
			scrollAnimPostCoroutine = StartCoroutine(postCoroutine);
			yield return scrollAnimPostCoroutine;
		}

		scrollAnimPostCoroutine = null;

		parent.restrictWithinPanel = true;
		parent.enabled = true;
		parent.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;

		scrollAnimCoroutine = null;
		scrollAnimPostCoroutine = null;
		scrollAnimTarget = null;
		scrollAnimPostEnd = null;
	}

	public float GetScrollXValue( int index, float viewwidth)
	{
		// Normalized 0 to 1 drag amount for an item. With gridWidth 1000 and view 400, the range
		// is 600, so x 300 gives 0.5 and x 900 clamps to 1. It returns 0 when the grid fits in the
		// view.
		if( index > itemLists.Count)
		{
			return 1f;
		}

		if( index < 0)
		{
			return 0f;
		}
		
		if( gridWidth <= viewwidth)
		{
			return 0;
		}

		ItemInfo info = itemLists[index];

		float totalRemindWidth = (gridWidth - viewwidth);
		
		float setwidthvalue = info.x;
		
		if( setwidthvalue > totalRemindWidth)
		{
			setwidthvalue = totalRemindWidth;
		}
		
		return (setwidthvalue/totalRemindWidth);
	}
	
	public float GetScrollYValue( int index, float viewheight)
	{
		if( index > itemLists.Count)
		{
			return 1f;
		}
		
		if( index < 0)
		{
			return 0;
		}
		
		if( gridHeight <= viewheight)
		{
			return 0;
		}

		ItemInfo info = itemLists[index];

		float totalRemindHeight = (gridHeight - viewheight);

		// Negated because vertical layout stores negative y values.
		float setheightvalue = -info.y;

		if( setheightvalue > totalRemindHeight)
		{
			setheightvalue = totalRemindHeight;
		}

		return (setheightvalue/totalRemindHeight);
	}

	bool isRepositionAfterForceMove = false;

	/// <summary>
	/// Sets repositionNow so the grid lays out again, and ResetPosition then snaps to the pivot's
	/// end.
	/// </summary>
	public void RepositionAfterMove( UIWidget.Pivot pivot )
	{
		repositionNow = true;
		isRepositionAfterForceMove = true;
		forceMoveDir = pivot;
	}
}
