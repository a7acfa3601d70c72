global using LFExtensionMethods;
using UnityEngine;

namespace LFExtensionMethods
{
	public static class GameObjectExtensionMethods
	{
		public static bool GetActive(this GameObject go)
		{
			return go.activeSelf;
		}

		/// <summary>
		/// Calls SetActive only when the state differs; returns whether it changed.
		/// </summary>
		public static bool SetActiveSafe(this GameObject go, bool active)
		{
			if (go.activeSelf == active)
				return false;

			go.SetActive(active);
			return true;
		}

		/// <summary>
		/// Puts the object back to its parent's origin, unrotated and at scale one.
		/// </summary>
		public static void ResetTransformation(this GameObject go, bool position = true, bool rotation = true, bool scale = true)
		{
			if (position)
				go.transform.localPosition = Vector3.zero;
			if (rotation)
				go.transform.localRotation = Quaternion.identity;
			if (scale)
				go.transform.localScale = Vector3.one;
		}
	}
}
