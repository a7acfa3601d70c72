// Stand-in for the Unity engine (UnityEngine.dll): base of engine objects, with Destroy, Instantiate (a copy of the object tree) and the destroyed-is-null rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal bool m_destroyed;
		string m_name;

		public virtual string name
		{
			get { return m_name ?? ""; }
			set { m_name = value; }
		}

		public HideFlags hideFlags { get; set; }

		internal void NewId()
		{
			m_id = ++s_nextId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override int GetHashCode()
		{
			return m_id;
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return !Alive(this);
			return ReferenceEquals(this, other);
		}

		static bool Alive(Object o)
		{
			return (object)o != null && !o.m_destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == (object)b)
				return true;
			bool aa = Alive(a), ba = Alive(b);
			if (!aa || !ba)
				return !aa && !ba;
			return false;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		// ---- Destroy ----

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj))
				return;
			if (t > 0f)
				EngineLoop.s_timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else if (!EngineLoop.s_pendingDestroy.Contains(obj))
				EngineLoop.s_pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// allowDestroyingAssets is ignored, so an asset is destroyed either way, whereas Unity
			// refuses to destroy an asset unless it is true.
			DestroyNow(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Destroy(obj, t);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Alive(obj))
				return;
			if (obj is GameObject go)
			{
				var t = go.transform;
				if (t != null && t.m_parent != null)
				{
					t.m_parent.m_children.Remove(t);
					t.m_parent = null;
				}
				DestroyTree(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			}
			else if (obj is Component c)
			{
				var owner = c.m_gameObject;
				DestroyComponent(c);
				if (owner != null)
					owner.m_components.Remove(c);
			}
			else
			{
				// Any other object, such as a ScriptableObject, is only flagged as destroyed,
				// without the OnDisable and OnDestroy calls Unity makes on a destroyed
				// ScriptableObject.
				obj.m_destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			if (go.m_destroyed)
				return;
			var t = go.transform;
			if (t != null)
				foreach (var child in t.m_children.ToArray())
					DestroyTree(child.gameObject);
			foreach (var c in go.m_components.ToArray())
				DestroyComponent(c);
			go.m_destroyed = true;
			EngineLoop.s_objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed)
				return;
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				mb.CancelInvoke();
				if (mb.m_on)
				{
					mb.m_on = false;
					mb.CallIfPresent("OnDisable");
				}
				if (mb.m_awoken)
					mb.CallIfPresent("OnDestroy");
				EngineLoop.s_behaviours.Remove(mb);
				EngineLoop.s_pendingStart.Remove(mb);
			}
			c.m_destroyed = true;
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Copy(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Copy(original, null, false, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Copy(original, parent, true, position, rotation);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Copy(original, parent, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return Copy(original, parent, instantiateInWorldSpace, null, null);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Copy(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Copy(original, null, false, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Copy(original, parent, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Copy(original, parent, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Copy(original, parent, worldPositionStays, null, null);
		}

		static Object Copy(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if (!Alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original as Component)?.m_gameObject;
			if (srcRoot == null)
			{
				var map1 = new Dictionary<object, object>();
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				map1[original] = copy;
				CopyFields(original, copy, map1, 0);
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject so)
					so.Created();
				return copy;
			}
			var map = new Dictionary<object, object>();
			var made = new List<GameObject>();
			var root = CopyTree(srcRoot, map, made);
			foreach (var pair in map)
				if (pair.Key is Component src && !(src is Transform))
					CopyFields(src, pair.Value, map, 0);
			root.name = srcRoot.name + "(Clone)";
			var rt = root.transform;
			if (parent != null)
				rt.SetParentRaw(parent, worldStays);
			if (position.HasValue)
				rt.position = position.Value;
			if (rotation.HasValue)
				rt.rotation = rotation.Value;
			foreach (var go in made)
				EngineLoop.s_objects.Add(go);
			foreach (var go in made)
				foreach (var c in go.m_components)
					if (c is MonoBehaviour mb)
						EngineLoop.s_behaviours.Add(mb);
			GameObject.ActivateTree(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<GameObject> made)
		{
			var go = new GameObject(src.name, false);
			go.m_activeSelf = src.m_activeSelf;
			go.m_tag = src.m_tag;
			go.m_layer = src.m_layer;
			made.Add(go);
			map[src] = go;
			foreach (var c in src.m_components)
			{
				Component k;
				if (c is Transform st)
				{
					k = go.transform;
					if (st.GetType() != k.GetType())
					{
						k = (Component)Activator.CreateInstance(st.GetType(), true);
						go.m_components[0] = k;
						go.m_transform = (Transform)k;
					}
					((Transform)k).CopyLocal(st);
					CopyFields(st, k, null, 0);
				}
				else
				{
					k = (Component)Activator.CreateInstance(c.GetType(), true);
					if (c is Behaviour sb)
						((Behaviour)k).m_enabled = sb.m_enabled;
					go.m_components.Add(k);
				}
				k.m_gameObject = go;
				map[c] = k;
			}
			foreach (var child in src.transform.m_children)
			{
				var cg = CopyTree(child.gameObject, map, made);
				cg.transform.m_parent = go.transform;
				go.transform.m_children.Add(cg.transform);
			}
			return go;
		}

		// Copies what the engine keeps of a component: every field of engine types, the serialized fields of scripts;
		// references into the copied tree point at the copies.
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] FieldsOf(Type type)
		{
			if (s_fields.TryGetValue(type, out var fields))
				return fields;
			var list = new List<FieldInfo>();
			var engine = typeof(Object).Assembly;
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject))
					continue;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t.Assembly == engine || (typeof(Object).IsAssignableFrom(type) ? Serialized(f) : !f.IsNotSerialized))
						list.Add(f);
				}
			}
			fields = list.ToArray();
			s_fields[type] = fields;
			return fields;
		}

		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized)
				return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				return false;
			var ft = f.FieldType;
			if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsInterface || ft.IsPointer)
				return false;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>) && !ft.IsValueType)
				return false;
			return true;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (var f in FieldsOf(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
				return v;
			if (v is Object o)
				return map != null && map.TryGetValue(o, out var n) ? n : v;
			if (depth > 7)
				return v;
			if (v is Array arr)
			{
				var copy = (Array)arr.Clone();
				if (arr.Rank == 1)
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
				return copy;
			}
			var type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)v)
					list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			if (!type.IsValueType && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !(v is IEnumerable))
			{
				var copy = s_memberwiseClone.Invoke(v, null);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// ---- Finding ----

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.m_gameObject;
			if (go == null)
				return;
			// A child object marks its root here, so the whole tree survives; Unity only honours
			// DontDestroyOnLoad for root objects and components on them, and warns otherwise.
			go.transform.root.gameObject.m_dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Found(type))
				return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var o in Found(typeof(T)))
				list.Add((T)o);
			return list.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(Found(type)).ToArray();
		}

		static IEnumerable<Object> Found(Type type)
		{
			foreach (var go in EngineLoop.s_objects.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (var c in go.m_components.ToArray())
					if (type.IsInstanceOfType(c) && !c.m_destroyed)
						yield return c;
			}
		}
	}
}
