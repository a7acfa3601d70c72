// Stand-in for the Unity engine (UnityEngine.dll): assets — ScriptableObject, TextAsset, Resources (blank placeholders, or what the host registered) and plain asset bundles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.Created();
			return so;
		}

		public static ScriptableObject CreateInstance(string className)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = asm.GetType(className);
				if (t != null && typeof(ScriptableObject).IsAssignableFrom(t))
					return CreateInstance(t);
			}
			return null;
		}

		internal void Created()
		{
			foreach (var method in new[] { "Awake", "OnEnable" })
			{
				var m = EngineLoop.FindMethod(GetType(), method, 0);
				if (m != null && m.GetParameters().Length == 0)
					EngineLoop.Call(this, m, null);
			}
		}
	}

	public class TextAsset : Object
	{
		byte[] m_bytes;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			m_bytes = Encoding.UTF8.GetBytes(text ?? "");
		}

		internal TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

		public string text => Encoding.UTF8.GetString(m_bytes);
		public byte[] bytes => m_bytes;
		public override string ToString() => text;
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset => m_asset;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
		static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".fnt" };

		// What the host registers (EngineLoop.RegisterResource) is kept as an asset; a GameObject tree leaves the scene.
		internal static void Register(string path, Object asset)
		{
			if (asset is GameObject go)
				MakeAsset(go);
			s_assets[Normalize(path)] = asset;
		}

		static void MakeAsset(GameObject go)
		{
			if (go.transform.parent != null)
				go.transform.SetParentRaw(null, true);
			MarkAsset(go);
			go.m_activeSelf = true;
		}

		static void MarkAsset(GameObject go)
		{
			go.m_asset = true;
			EngineLoop.s_objects.Remove(go);
			foreach (var c in go.m_components)
				if (c is MonoBehaviour mb)
				{
					EngineLoop.s_behaviours.Remove(mb);
					EngineLoop.s_pendingStart.Remove(mb);
				}
			foreach (var child in go.transform.m_children)
				MarkAsset(child.gameObject);
		}

		static string Normalize(string path)
		{
			return (path ?? "").Replace('\\', '/').Trim('/');
		}

		internal static Object Blank(Type type, string name)
		{
			if (type == typeof(GameObject) || type == typeof(Object) || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
			{
				var go = new GameObject(name, false);
				go.m_asset = true;
				return go;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(name, false);
				go.m_asset = true;
				return go.AddComponent(type);
			}
			Object o;
			try
			{
				o = (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				o = (Object)RuntimeHelpers.GetUninitializedObject(type);
				o.NewId();
			}
			o.name = name;
			return o;
		}

		static Object Find(string path, Type type)
		{
			path = Normalize(path);
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (s_assets.TryGetValue(path, out var found) && found && (type.IsInstanceOfType(found) || found is GameObject))
			{
				if (type.IsInstanceOfType(found))
					return found;
				if (typeof(Component).IsAssignableFrom(type))
					return ((GameObject)found).GetComponent(type);
				return null;
			}
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				var file = Path.Combine(Application.dataPath, "Resources", path);
				foreach (var ext in s_textExtensions)
				{
					if (File.Exists(file + ext))
					{
						var text = new TextAsset(File.ReadAllBytes(file + ext));
						text.name = name;
						s_assets[path] = text;
						return text;
					}
				}
				if (type == typeof(TextAsset))
					return null;
			}
			// For types other than TextAsset, a path with no registered asset or text file yields
			// a blank object of the requested type, kept under that path, where Unity's
			// Resources.Load returns null.
			var blank = Blank(type, name);
			if (blank is Component c)
				blank = c.gameObject;
			s_assets[path] = blank;
			return blank;
		}

		public static Object Load(string path)
		{
			return Find(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			var found = Find(path, typeof(T));
			if (found is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
				return (T)(object)go.GetComponent(typeof(T));
			return found as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			var found = Find(path, systemTypeInstance);
			if (found is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
				return go.GetComponent(systemTypeInstance);
			return found;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return LoadAsync(path, typeof(Object));
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return LoadAsync(path, typeof(T));
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var request = new ResourceRequest();
			request.m_asset = Load(path, type);
			request.Complete();
			return request;
		}

		public static Object[] LoadAll(string path)
		{
			return LoadAll(path, typeof(Object));
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var prefix = Normalize(path);
			var list = new List<Object>();
			// Only assets already registered or already returned by Load are listed; Unity's
			// LoadAll loads every asset under the folder.
			foreach (var pair in s_assets)
				if ((prefix.Length == 0 || pair.Key.StartsWith(prefix + "/")) && pair.Value && systemTypeInstance.IsInstanceOfType(pair.Value))
					list.Add(pair.Value);
			return list.ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var all = LoadAll(path, typeof(T));
			var result = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
				result[i] = (T)all[i];
			return result;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is freed here; the operation is complete as soon as it is returned.
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}

	}

	public struct Hash128
	{
		readonly ulong m_u0;
		readonly ulong m_u1;

		public Hash128(ulong u0, ulong u1)
		{
			m_u0 = u0;
			m_u1 = u1;
		}

		public static Hash128 Parse(string hashString)
		{
			hashString = (hashString ?? "").PadRight(32, '0');
			return new Hash128(Convert.ToUInt64(hashString.Substring(0, 16), 16), Convert.ToUInt64(hashString.Substring(16, 16), 16));
		}

		public override string ToString() => m_u0.ToString("x16") + m_u1.ToString("x16");
	}

	// A bundle is the file it was read from: assets are blank placeholders named as asked; a manifest bundle lists bundle names one a line.
	public class AssetBundle : Object
	{
		internal byte[] m_bytes;
		static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();

		internal static AssetBundle FromBytes(byte[] bytes, string name)
		{
			if (bytes == null)
				return null;
			var bundle = new AssetBundle { m_bytes = bytes };
			bundle.name = name ?? "";
			s_loaded.Add(bundle);
			return bundle;
		}

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			return FromBytes(File.ReadAllBytes(path), Path.GetFileName(path));
		}

		/// <summary>
		/// The crc is ignored; Unity checks a nonzero crc against the file.
		/// </summary>
		public static AssetBundle LoadFromFile(string path, uint crc) => LoadFromFile(path);
		public static AssetBundle LoadFromMemory(byte[] binary) => FromBytes(binary, "");
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc) => FromBytes(binary, "");

		internal string[] Lines()
		{
			var list = new List<string>();
			foreach (var line in Encoding.UTF8.GetString(m_bytes ?? new byte[0]).Split('\n'))
			{
				var t = line.Trim();
				if (t.Length > 0 && t.IndexOf('\0') < 0)
					list.Add(t);
			}
			return list.ToArray();
		}

		/// <summary>
		/// Always true here; Unity answers true only for assets the bundle holds.
		/// </summary>
		public bool Contains(string name) => true;

		public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

		public Object LoadAsset(string name, Type type)
		{
			if (type == typeof(AssetBundleManifest))
				return new AssetBundleManifest(Lines()) { name = name };
			if (type == typeof(TextAsset))
				return new TextAsset(m_bytes) { name = name };
			var blank = Resources.Blank(type, Path.GetFileNameWithoutExtension(name ?? ""));
			return blank is Component c && type == typeof(Object) ? c.gameObject : blank;
		}

		public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			var asset = LoadAsset(name, type);
			var request = new AssetBundleRequest { m_asset = asset, m_all = new[] { asset } };
			request.Complete();
			return request;
		}

		/// <summary>
		/// Empty here, unlike Unity, which lists the bundle's asset names.
		/// </summary>
		public string[] GetAllAssetNames() => new string[0];
		public string[] GetAllScenePaths() => new string[0];

		public void Unload(bool unloadAllLoadedObjects)
		{
			s_loaded.Remove(this);
			// unloadAllLoadedObjects is ignored, so assets loaded from the bundle are not
			// destroyed, as Unity does when it is true.
			m_destroyed = true;
		}
	}

	public class AssetBundleManifest : Object
	{
		readonly string[] m_bundles;

		internal AssetBundleManifest(string[] bundles)
		{
			m_bundles = bundles;
		}

		public AssetBundleManifest() : this(new string[0])
		{
		}

		public string[] GetAllAssetBundles() => (string[])m_bundles.Clone();

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			using (var md5 = System.Security.Cryptography.MD5.Create())
			{
				// The hash is an MD5 of the bundle name, not the hash Unity records for the
				// bundle's content at build time.
				var h = md5.ComputeHash(Encoding.UTF8.GetBytes(assetBundleName ?? ""));
				return new Hash128(BitConverter.ToUInt64(h, 0), BitConverter.ToUInt64(h, 8));
			}
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object m_asset;
		internal Object[] m_all;
		public Object asset => m_asset;
		public Object[] allAssets => m_all;
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_bundle;
		public AssetBundle assetBundle => m_bundle;
	}
}
