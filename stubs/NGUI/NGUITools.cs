// Stand-in for NGUI (not served by a registry): NGUITools and NGUIMath helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	static string mClipboard = "";

	/// <summary>
	/// Text copied by the game; there is no system clipboard here, so it is held.
	/// </summary>
	public static string clipboard
	{
		get { return mClipboard; }
		set { mClipboard = value ?? ""; }
	}

	/// <summary>
	/// Sends the message to every object in the scene.
	/// </summary>
	public static void Broadcast(string funcName)
	{
		GameObject[] gos = Object.FindObjectsOfType<GameObject>();
		for (int i = 0; i < gos.Length; ++i) gos[i].SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}

	public static void Broadcast(string funcName, object param)
	{
		GameObject[] gos = Object.FindObjectsOfType<GameObject>();
		for (int i = 0; i < gos.Length; ++i) gos[i].SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Destroys every child. They are taken off the parent at once, so the parent counts none of
	/// them before the destroy happens at the end of the frame.
	/// </summary>
	public static void DestroyChildren(Transform t)
	{
		for (int i = t.childCount - 1; i >= 0; --i)
		{
			Transform child = t.GetChild(i);
			child.SetParent(null);
			Object.Destroy(child.gameObject);
		}
	}
}

public static class NGUIMath
{
	/// <summary>
	/// Bounds of every active widget under t, in t's local space; empty at t's origin when there
	/// is none.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
		bool found = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);

		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (!w.enabled) continue;

			Vector2 off = w.pivotOffset;
			float x0 = -off.x * w.width;
			float y0 = -off.y * w.height;
			float x1 = x0 + w.width;
			float y1 = y0 + w.height;
			Vector3[] corners = { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };

			for (int j = 0; j < corners.Length; ++j)
			{
				Vector3 v = t.InverseTransformPoint(w.transform.TransformPoint(corners[j]));
				if (!found)
				{
					b = new Bounds(v, Vector3.zero);
					found = true;
				}
				else b.Encapsulate(v);
			}
		}
		return b;
	}

	/// <summary>
	/// Where a point of the game world shows in the UI: through the world camera to the screen,
	/// back into the UI camera's world, then into relativeTo's local space when one is given.
	/// </summary>
	public static Vector3 WorldToLocalPoint(Vector3 worldPos, Camera worldCam, Camera uiCam, Transform relativeTo)
	{
		Vector3 screen = worldCam.WorldToScreenPoint(worldPos);
		Vector3 uiPos = uiCam.ScreenToWorldPoint(screen);
		return relativeTo != null ? relativeTo.InverseTransformPoint(uiPos) : uiPos;
	}
}
