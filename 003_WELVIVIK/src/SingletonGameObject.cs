/*
 * Lazily creates a GameObject named underscore plus the type name, adds a T to it and returns that
 * T as the shared instance. Both are held by weak references, and once the GameObject is gone the
 * next access builds a new one.
 */
using UnityEngine;
using System;

public class SingletonGameObject<T> : MonoBehaviour where T : MonoBehaviour
{
	private static WeakReference _container;
	private static WeakReference _instance;

	public static T Instance {
		get {
			if (null != _container) {
				var contain = _container.Target as GameObject;
				if (null != contain) {
					return _instance.Target as T;
				}
			}
			var go = new GameObject ();
			go.name = "_" + typeof(T).Name;
			var instance = go.AddComponent(typeof(T)) as T;

			_container = new WeakReference(go, false);
			_instance = new WeakReference(instance, false);
			return instance;
		}
	}

}
