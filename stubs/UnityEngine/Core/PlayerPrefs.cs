// Stand-in for the Unity engine (UnityEngine.dll): PlayerPrefs kept in <data>/persistent/playerprefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_store;
		static bool s_dirty;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Store Data
		{
			get
			{
				if (s_store == null)
				{
					s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
					System.AppDomain.CurrentDomain.ProcessExit -= OnExit;
					System.AppDomain.CurrentDomain.ProcessExit += OnExit;
				}
				return s_store;
			}
		}

		static void OnExit(object sender, System.EventArgs e)
		{
			Flush();
		}

		internal static void Flush()
		{
			if (s_dirty)
				Save();
		}

		internal static void ResetCache()
		{
			s_store = null;
			s_dirty = false;
		}

		static void Remove(string key)
		{
			Data.ints.Remove(key);
			Data.floats.Remove(key);
			Data.strings.Remove(key);
			s_dirty = true;
		}

		public static void SetInt(string key, int value)
		{
			Remove(key);
			Data.ints[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Remove(key);
			Data.floats[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Remove(key);
			Data.strings[key] = value ?? "";
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Data.floats.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;

		public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);

		public static void DeleteKey(string key) => Remove(key);

		public static void DeleteAll()
		{
			s_store = new Store();
			s_dirty = true;
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
			s_dirty = false;
		}
	}
}
