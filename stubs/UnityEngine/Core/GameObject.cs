// Stand-in for the Unity engine (UnityEngine.dll): the GameObject with its components, activation, tags, finding and messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// A scene object stub that keeps its components in a list, works out activity from its own
	/// flag and its parents', runs Awake, OnEnable and OnDisable as objects are switched on and
	/// off, and finds components, objects and message receivers by walking the transform tree and
	/// the engine loop's object list.
	/// </summary>
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_dontDestroy;
		internal bool m_asset;
		internal string m_tag = "Untagged";
		internal int m_layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (inScene)
				EngineLoop.s_objects.Add(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_activeSelf;
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		/// <summary>
		/// Gives the active scene rather than the scene the object belongs to, as Unity does.
		/// </summary>
		public Scene scene => SceneManager.GetActiveScene();

		public bool activeInHierarchy
		{
			get
			{
				if (m_asset || m_destroyed)
					return false;
				for (var t = m_transform; t != null; t = t.m_parent)
				{
					var go = t.m_gameObject;
					if (!go.m_activeSelf || go.m_asset)
						return false;
				}
				return true;
			}
		}

		public string tag
		{
			get => m_tag;
			// Any string is taken here; Unity reports an error for a tag that is not defined in
			// its tag list.
			set => m_tag = value ?? "Untagged";
		}

		public int layer
		{
			get => m_layer;
			// Any int is kept here, while Unity rejects layers outside 0 to 31.
			set => m_layer = value;
		}

		public bool CompareTag(string tag)
		{
			// An undefined tag just compares false here; Unity logs an error for it.
			return m_tag == tag;
		}

		public void SetActive(bool value)
		{
			// A destroyed object makes this a silent no-op here, whereas Unity throws
			// MissingReferenceException when a destroyed object is used.
			if (m_activeSelf == value || m_destroyed)
				return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (!was && now)
				ActivateTree(this);
			else if (was && !now)
				DeactivateTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in m_transform.m_children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		// Awake and OnEnable for the scripts of a tree that has just become active, parents first.
		internal static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (var c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed && mb.m_gameObject == go)
					mb.Activate();
			foreach (var child in go.m_transform.m_children.ToArray())
				if (child.m_gameObject.m_activeSelf)
					ActivateTree(child.m_gameObject);
		}

		internal static void DeactivateTree(GameObject go)
		{
			foreach (var c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_destroyed)
				{
					mb.StopAllCoroutines();
					if (mb.m_on)
					{
						mb.m_on = false;
						mb.CallIfPresent("OnDisable");
					}
				}
			}
			foreach (var child in go.m_transform.m_children.ToArray())
				if (child.m_gameObject.m_activeSelf)
					DeactivateTree(child.m_gameObject);
		}

		// ---- components ----

		// A script without a parameterless constructor is made too (NXPatcheriOS's result handlers): its own
		// fields start blank and the nearest base class's constructor runs.
		static Component NewComponent(Type type)
		{
			const BindingFlags ctorFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (type.GetConstructor(ctorFlags, null, Type.EmptyTypes, null) != null)
				return (Component)Activator.CreateInstance(type, true);
			var c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			for (var b = type.BaseType; b != null; b = b.BaseType)
			{
				var ctor = b.GetConstructor(ctorFlags, null, Type.EmptyTypes, null);
				if (ctor != null)
				{
					ctor.Invoke(c, null);
					break;
				}
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return m_transform;
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (m_transform.GetType() == componentType)
					return m_transform;
				var nt = (Transform)Activator.CreateInstance(componentType, true);
				m_transform.ReplaceWith(nt);
				return nt;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (rt != null && GetComponent(rt) == null)
						AddComponent(rt);
			var c = NewComponent(componentType);
			// Unity's serializer gives a script's serialized fields of [Serializable] classes (and lists) an instance.
			if (c is MonoBehaviour)
				for (var t = componentType; t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) == null && Serialized(f) && f.FieldType.IsClass && f.FieldType.IsSerializable && !f.FieldType.IsAbstract
							&& !f.FieldType.IsArray && f.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
							f.SetValue(c, Activator.CreateInstance(f.FieldType));
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour mb)
			{
				if (!m_asset)
					EngineLoop.s_behaviours.Add(mb);
				if (activeInHierarchy)
					mb.Activate();
			}
			return c;
		}

		/// <summary>
		/// Any T is accepted and matched by a plain type test; Unity throws ArgumentException when
		/// T is neither a Component type nor an interface.
		/// </summary>
		public T GetComponent<T>()
		{
			foreach (var c in m_components)
				if (c is T t && !c.m_destroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (var c in m_components)
				if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.m_destroyed)
					return c;
			return null;
		}

		public bool TryGetComponent<T>(out T component)
		{
			component = GetComponent<T>();
			return component != null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			GetComponents(list);
			return list.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (var c in m_components)
				if (c is T t && !c.m_destroyed)
					results.Add(t);
		}

		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (var c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var found = (object)GetComponentInChildren(typeof(T), includeInactive);
			return found is T t ? t : default(T);
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return null;
			var c = GetComponent(type);
			if (c != null)
				return c;
			foreach (var child in m_transform.m_children)
			{
				c = child.m_gameObject.GetComponentInChildren(type, includeInactive);
				if (c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			GetComponentsInChildren(includeInactive, list);
			return list.ToArray();
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			GetComponentsInChildren(false, results);
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			Collect(this, includeInactive, results);
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> results)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (var c in go.m_components)
				if (c is T t && !c.m_destroyed)
					results.Add(t);
			foreach (var child in go.m_transform.m_children)
				Collect(child.m_gameObject, includeInactive, results);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(this, includeInactive, list);
			return list.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			return GetComponentInParent<T>(false);
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (var t = m_transform; t != null; t = t.m_parent)
			{
				if (!includeInactive && !t.m_gameObject.activeInHierarchy)
					continue;
				var c = t.m_gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public Component GetComponentInParent(Type type)
		{
			for (var t = m_transform; t != null; t = t.m_parent)
			{
				if (!t.m_gameObject.activeInHierarchy)
					continue;
				var c = t.m_gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInParent<T>()
		{
			return GetComponentsInParent<T>(false);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var list = new List<T>();
			for (var t = m_transform; t != null; t = t.m_parent)
			{
				if (!includeInactive && !t.m_gameObject.activeInHierarchy)
					continue;
				foreach (var c in t.m_gameObject.m_components)
					if (c is T x && !c.m_destroyed)
						list.Add(x);
			}
			return list.ToArray();
		}

		// ---- finding ----

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			bool rootOnly = name.StartsWith("/");
			if (rootOnly)
				name = name.Substring(1);
			int slash = name.IndexOf('/');
			string first = slash < 0 ? name : name.Substring(0, slash);
			foreach (var go in EngineLoop.s_objects.ToArray())
			{
				if (go.name != first || !go.activeInHierarchy)
					continue;
				if (rootOnly && go.m_transform.m_parent != null)
					continue;
				if (slash < 0)
					return go;
				var t = go.m_transform.Find(name.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that matches no object gives null in this stub, which has no tag list, unlike
			// Unity, which throws UnityException for a tag that is not defined.
			foreach (var go in EngineLoop.s_objects.ToArray())
				if (go.m_tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		// ---- messages ----

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName)
		{
			SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (var t = m_transform; t != null; t = t.m_parent)
				any |= t.m_gameObject.Deliver(methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object value)
		{
			if (!activeInHierarchy)
				return false;
			bool any = Deliver(methodName, value);
			foreach (var child in m_transform.m_children.ToArray())
				any |= child.m_gameObject.Broadcast(methodName, value);
			return any;
		}

		internal bool Deliver(string methodName, object value)
		{
			bool any = false;
			foreach (var c in m_components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_destroyed)
					continue;
				var m = EngineLoop.FindMethod(c.GetType(), methodName, value == null ? 0 : 1);
				if (m == null)
					continue;
				any = true;
				EngineLoop.Call(c, m, value);
			}
			return any;
		}
	}
}
