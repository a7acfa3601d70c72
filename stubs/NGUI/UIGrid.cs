// Stand-in for NGUI (not served by a registry): grids and tables lay out their children's local positions; scroll views move their panel's clip region.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places its children in cells of cellWidth by cellHeight, maxPerLine to a line (0: one line),
/// on Start and on the next Update after repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
		CellSnap,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly = false;
	public bool hideInactive = true;

	protected bool mReposition = false;

	public bool repositionNow { set { if (value) mReposition = true; } }

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void Update()
	{
		if (mReposition) Reposition();
	}

	/// <summary>
	/// Children in their order under this transform; inactive ones left out when hideInactive.
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	/// <summary>
	/// Takes the child out of the grid and lays out the rest.
	/// </summary>
	public bool RemoveChild(Transform t)
	{
		if (t == null || t.parent != transform) return false;
		t.SetParent(null);
		mReposition = true;
		return true;
	}

	public void Reposition()
	{
		mReposition = false;
		ResetPosition(GetChildList());
	}

	protected virtual void ResetPosition(List<Transform> list)
	{
		mReposition = false;

		int x = 0;
		int y = 0;

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;

			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0f) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0f) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
			}
			else if (arrangement == Arrangement.Horizontal)
			{
				pos = new Vector3(cellWidth * x, -cellHeight * y, pos.z);
			}
			else
			{
				pos = new Vector3(cellWidth * y, -cellHeight * x, pos.z);
			}

			if (animateSmoothly) SpringPosition.Begin(t.gameObject, pos, 15f);
			else t.localPosition = pos;

			if (maxPerLine > 0 && ++x >= maxPerLine)
			{
				x = 0;
				++y;
			}
			else if (maxPerLine <= 0)
			{
				++x;
			}
		}
	}
}

/// <summary>
/// Places its children one after another by their widgets' sizes plus padding, columns to a row
/// (0: one row), rows going down or up; on Start and after repositionNow is set.
/// </summary>
public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Direction
	{
		Down,
		Up,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;
	public OnReposition onReposition;

	protected bool mReposition = false;

	public bool repositionNow { set { if (value) mReposition = true; } }

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void Update()
	{
		if (mReposition) Reposition();
	}

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public void Reposition()
	{
		mReposition = false;

		List<Transform> list = GetChildList();
		float xOffset = 0f;
		float yOffset = 0f;
		float rowHeight = 0f;
		int col = 0;

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			Vector3 pos = t.localPosition;

			pos.x = xOffset + padding.x - b.min.x;
			pos.y = direction == Direction.Down ? -yOffset - padding.y - b.max.y : yOffset + padding.y - b.min.y;
			t.localPosition = pos;

			xOffset += b.size.x + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, b.size.y + padding.y * 2f);

			if (columns > 0 && ++col >= columns)
			{
				col = 0;
				xOffset = 0f;
				yOffset += rowHeight;
				rowHeight = 0f;
			}
		}

		if (onReposition != null) onReposition();
	}
}

/// <summary>
/// Scrolls its children inside the panel on the same object: moving the content moves the
/// panel's clip offset the other way. Drag amounts run 0..1 from the content's top-left to its
/// bottom-right edge.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	/// <summary>
	/// Moves the content so the view shows the given fraction of it. An axis where the content
	/// fits within the view is left as it is.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;

		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector4 clip = panel.baseClipRegion;
		Vector2 offset = panel.clipOffset;
		float cx = clip.x + offset.x;
		float cy = clip.y + offset.y;
		float targetX = cx;
		float targetY = cy;

		if (b.size.x > clip.z) targetX = b.min.x + clip.z * 0.5f + Mathf.Clamp01(x) * (b.size.x - clip.z);
		if (b.size.y > clip.w) targetY = b.max.y - clip.w * 0.5f - Mathf.Clamp01(y) * (b.size.y - clip.w);

		MoveRelative(new Vector3(cx - targetX, cy - targetY, 0f));
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		if (panel != null)
		{
			Vector2 offset = panel.clipOffset;
			offset.x -= relative.x;
			offset.y -= relative.y;
			panel.clipOffset = offset;
		}
	}

	/// <summary>
	/// Stops a spring back into bounds; the stand-in starts none.
	/// </summary>
	public void DisableSpring() { }
}

/// <summary>
/// Moves its object's local position to target, quickly at first and slower near the end, then
/// switches itself off.
/// </summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool ignoreTimeScale = false;
	public bool updateScrollView = false;

	protected virtual void Update()
	{
		Vector3 pos = transform.localPosition;
		float step = 1f - Mathf.Exp(-strength * Time.deltaTime);
		pos = Vector3.Lerp(pos, target, step);

		if ((pos - target).sqrMagnitude < 0.0001f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
