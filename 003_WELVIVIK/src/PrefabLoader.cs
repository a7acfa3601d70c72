/*
 * Thin wrapper over Resources with a name-keyed prefab cache. LoadPrefab and LoadPrefabByFolder
 * fill the cache, GetPrefab, MakeInstance and the index getters read it, and Remove drops entries.
 * The cache is static, so every PrefabLoader shares it.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class PrefabLoader : Singleton<PrefabLoader>
{
	static Dictionary<string, GameObject> _cache = new Dictionary<string, GameObject>();

	public T LoadResource<T>(string filepath) where T : class
	{

		// A failed load, or an asset that is not a T, gives null.
		T res = Resources.Load(filepath.ToString()) as T;
		if( res == null  )
			return null;

		return res;
	}

	public List<T> LoadResourceByPath<T>(string filepath) where T : class
	{
		Object[] resources = Resources.LoadAll(filepath);

		List<T> list = new List<T> ();
		for (var i =0; i < resources.Length; i ++) {
			// Assets that are not T are added as null, so the list keeps one slot per loaded
			// asset.
			list.Add (resources [i] as T);
		}

		return list;
	}

	public string LoadTextfile(string filepath)
	{
		TextAsset txt = Resources.Load<TextAsset>(filepath);
		if(txt == null)
		{
			return null; 
		}
		
		return txt.text;
	}

	public GameObject LoadPrefab(string path, string key, bool bCached = true )
	{
		// Lookup is by key alone, so a key cached earlier is returned even when a different path
		// is passed. With bCached false, a miss is loaded but not stored.
		GameObject tempObj = GetPrefab(key);
		if( tempObj != null )
			return tempObj;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.AppendFormat("{0}/", path);
		sb.Append(key);
		GameObject obj = Resources.Load(sb.ToString()) as GameObject;
		if( obj == null )
			return null;

		if( bCached ) 
		{
			_cache[key] = obj;
		}
		return obj;
	}

	public void LoadPrefabByFolder(string path)
	{
		Object[] objects = Resources.LoadAll(path);
		foreach (GameObject obj in objects.OfType<GameObject>()) {
			// Entries are keyed by asset name, so a same-named prefab loaded later replaces the
			// earlier entry.
			_cache [obj.name] = obj;
		}
	}

	public GameObject GetPrefab(string key)
	{
		if( _cache.ContainsKey(key) == false ) 
			return null;
		return _cache[key];
	}

	public GameObject MakeInstance(string key, string name)
	{
		GameObject parent = GetPrefab(key);
		if( parent == null )
			return null;

		GameObject child= GameObject.Instantiate(parent, Vector3.zero, Quaternion.identity) as GameObject;
		child.name = name;
		return child;
	}

	public void Remove(params string[] arg)
	{
		for(int i=0; i<arg.Length; ++i)
		{
			string key = arg[i];
			_cache.Remove( key );
		}
	}
	
	
	public int GetPrefabCount()
	{
		return _cache.Count;
	}
	
	
	/// <summary>
	/// Index order follows Dictionary enumeration, which is not guaranteed to be insertion order,
	/// and ElementAt walks the collection on every call.
	/// </summary>
	public string GetPrefabNameByIndex(int index)
	{
		if( index < 0 || index >= _cache.Count )
		{
			return string.Empty;
		}
		
		return _cache.Keys.ElementAt(index);
	}
	
	public GameObject GetPrefabByIndex(int index)
	{
		if( index < 0 || index >= _cache.Count )
		{
			return null;
		}
		
		return _cache.Values.ElementAt(index);
	}
}
