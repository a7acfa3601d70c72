// Stand-in for the Unity engine (UnityEngine.dll): scenes are builders the host registers; LoadScene runs them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		internal string m_name;
		internal int m_index;

		public string name => m_name;
		public bool isLoaded => m_name != null;

		public override int GetHashCode() => m_index;
		public override bool Equals(object other) => other is Scene s && s.m_name == m_name;
		public static bool operator ==(Scene a, Scene b) => a.m_name == b.m_name;
		public static bool operator !=(Scene a, Scene b) => a.m_name != b.m_name;
	}

	public static class SceneManager
	{
		static readonly List<string> s_names = new List<string>();
		static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Scene, LoadSceneMode>> s_pending = new List<KeyValuePair<Scene, LoadSceneMode>>();
		static readonly List<AsyncOperation> s_pendingOps = new List<AsyncOperation>();
		static Scene s_active;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		internal static void Register(string name, Action build)
		{
			if (!s_builders.ContainsKey(name))
				s_names.Add(name);
			s_builders[name] = build;
		}

		internal static void ResetState()
		{
			s_pending.Clear();
			s_pendingOps.Clear();
			s_asyncScenes.Clear();
			s_active = default(Scene);
		}

		public static Scene GetActiveScene() => s_active;

		static bool Lookup(string name, int index, out Scene scene)
		{
			if (name == null && index >= 0 && index < s_names.Count)
				name = s_names[index];
			scene = default(Scene);
			if (name == null || !s_builders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			scene.m_name = name;
			scene.m_index = s_names.IndexOf(name);
			return true;
		}

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Queue(null, sceneBuildIndex, mode, null);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, -1, mode, null);

		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			Queue(sceneName, -1, mode, op);
			return op;
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			Queue(null, sceneBuildIndex, mode, op);
			return op;
		}

		/// <summary>
		/// Completes at once and unloads nothing, whichever scene it is given, and raises no
		/// sceneUnloaded, unlike Unity, which removes the scene's objects before the operation
		/// finishes.
		/// </summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene.name);
		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync((string)null);

		// Outside a frame (the host starting) a scene loads at once; within a frame, at its end, as the engine does.
		static void Queue(string name, int index, LoadSceneMode mode, AsyncOperation op)
		{
			if (!Lookup(name, index, out var scene))
				return;
			if (op != null)
			{
				// Progress jumps straight to 0.9, the value at which Unity holds a load that
				// awaits activation; in Unity it climbs toward that value over frames while the
				// scene loads.
				op.m_progress = 0.9f;
				s_pendingOps.Add(op);
				s_asyncScenes[op] = new KeyValuePair<Scene, LoadSceneMode>(scene, mode);
				return;
			}
			s_pending.Add(new KeyValuePair<Scene, LoadSceneMode>(scene, mode));
			if (!EngineLoop.s_inFrame)
				RunPending();
		}

		static readonly Dictionary<AsyncOperation, KeyValuePair<Scene, LoadSceneMode>> s_asyncScenes = new Dictionary<AsyncOperation, KeyValuePair<Scene, LoadSceneMode>>();

		internal static void RunPending()
		{
			foreach (var op in s_pendingOps.ToArray())
			{
				if (!op.allowSceneActivation)
					continue;
				s_pendingOps.Remove(op);
				var pair = s_asyncScenes[op];
				s_asyncScenes.Remove(op);
				Load(pair.Key, pair.Value);
				op.Complete();
			}
			while (s_pending.Count > 0)
			{
				var pair = s_pending[0];
				s_pending.RemoveAt(0);
				Load(pair.Key, pair.Value);
			}
		}

		static bool s_initialized;

		// The [RuntimeInitializeOnLoadMethod] methods of the loaded scripts, once, around the first scene.
		static void RunInitializers(RuntimeInitializeLoadType when)
		{
			var engine = typeof(Object).Assembly;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm != engine && Array.IndexOf(Array.ConvertAll(asm.GetReferencedAssemblies(), a => a.Name), engine.GetName().Name) < 0)
					continue;
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (System.Reflection.ReflectionTypeLoadException ex)
				{
					types = Array.FindAll(ex.Types, t => t != null);
				}
				foreach (var t in types)
					foreach (var m in t.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						var attr = (RuntimeInitializeOnLoadMethodAttribute)Attribute.GetCustomAttribute(m, typeof(RuntimeInitializeOnLoadMethodAttribute));
						if (attr != null && attr.loadType == when && m.GetParameters().Length == 0 && !t.ContainsGenericParameters)
							EngineLoop.Call(null, m, null);
					}
			}
		}

		static void Load(Scene scene, LoadSceneMode mode)
		{
			var old = s_active;
			if (mode == LoadSceneMode.Single)
			{
				foreach (var go in EngineLoop.s_objects.ToArray())
					if (go.m_transform.m_parent == null && !go.m_dontDestroy)
						Object.DestroyNow(go);
				if (old.isLoaded)
					sceneUnloaded?.Invoke(old);
				s_active = scene;
			}
			if (!s_initialized)
				RunInitializers(RuntimeInitializeLoadType.BeforeSceneLoad);
			s_builders[scene.m_name]?.Invoke();
			if (!s_initialized)
			{
				s_initialized = true;
				RunInitializers(RuntimeInitializeLoadType.AfterSceneLoad);
			}
			if (mode == LoadSceneMode.Single)
				activeSceneChanged?.Invoke(old, scene);
			sceneLoaded?.Invoke(scene, mode);
		}
	}
}
