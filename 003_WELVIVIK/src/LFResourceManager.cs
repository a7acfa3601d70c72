/*
 * Loads Unity asset bundles and tracks the assets requested from them. Each bundle is wrapped in
 * an LFAssetBundleProxy and held in one of two dictionaries keyed by the bundle name's hash: a
 * reference-counted one for on-demand loads and a preload one filled by the startup coroutines.
 * Load queues a ResourceBase per type, and Update drives each queued entry through LoadUpdate
 * until its bundle and asset are ready. Entries later marked for deletion become inactive and
 * GetLoadedObject_Recycle can reuse them. Init must run before the first Update, because it
 * creates the per-type lists that LoadUpdate walks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LFResourceManager : MonoBehaviour {
	
	/// <summary>
	/// GetPath appends this to every bundle path.
	/// </summary>
	public static string ms_Extension = ".unity3d";
	
	/// <summary>
	/// Max is not a type but the count of the real ones; arrays and loops are sized by it, so new
	/// types must go before it.
	/// </summary>
	public enum ResourceType
	{
		Sound = 0,
		UITexture,
		Max,
	}
	
	/// <summary>
	/// Per-request state read by LoadUpdate: m_bActive gates processing, m_bLoad marks a finished
	/// load and m_bDelete asks for recycling. Load sets both handles to string hashes; until then
	/// they hold int.MaxValue.
	/// </summary>
	public class ResourceBase
	{		
		public string m_Name;
		public ResourceType m_Type = ResourceType.Max;
		public bool m_bActive = true;
		public bool m_bLoad;
        public bool m_bDelete;
		public bool m_bOK;
		public int m_AssetBundleProxyHandle = int.MaxValue;
        public int m_AssetRequestHandle = int.MaxValue;
		public delegate void OnLoadCompleted(GameObject gameObject);
		public OnLoadCompleted m_NotifyLoadCompleted = null;
	
		/// <summary>
		/// LoadUpdate calls this once the asset request succeeds; bNew is not read here.
		/// </summary>
		public virtual void Init(bool bNew)
		{
            m_bLoad = true;
			m_bOK = true;
		}
				
		/// <summary>
		/// Makes a loaded entry dormant, so LoadUpdate skips it and GetLoadedObject_Recycle can
		/// hand it out again.
		/// </summary>
		public virtual void Recycle()
		{			
			m_bActive = false;
            m_bDelete = false;
		}

        public virtual void Active() 
        {
            m_bActive = true;
        }

        public virtual void Delete()
        {
            m_bDelete = true;
        }

        public virtual bool IsDelete()
        {
            return m_bDelete;
        }

        /// <summary>
        /// The base returns false, so the removal branch LoadUpdate runs for loaded entries is
        /// reached only through an override.
        /// </summary>
        public virtual bool IsDestroy()
        {
            return false;
        }
        /// <summary>
        /// True only for a loaded, inactive entry whose asset request handle equals nameHash, the
        /// hash of the file name given to Load.
        /// </summary>
        public virtual bool CompareForRecycle(int nameHash)
        {
            return m_bLoad && !m_bActive && m_AssetRequestHandle == nameHash;
        }
	}

    public class ResourceSound : ResourceBase
    {
        public ResourceSound()
        {
            m_Type = ResourceType.Sound;
        }
    }

    public class ResourceUITexture : ResourceBase
    {
        public ResourceUITexture()
		{
            m_Type = ResourceType.UITexture;
        }
    }
	
	private string m_Path;

	public GameObject m_ResourceRoot;
	public Font runningManfont;
	LFAssetBundleProxy proxySoundSfxVoice;
	LFAssetBundleProxy proxyUITexture;
    /// <summary>
    /// One list per ResourceType, indexed by the enum value and created by LoadInit.
    /// </summary>
    List<ResourceBase>[] m_arrListLoadBase = new List<ResourceBase>[(int)ResourceType.Max];
    /// <summary>
    /// Entries to drop from m_arrListLoadBase. LoadUpdate collects them during its loops and
    /// removes them afterwards, so list indices stay valid while it iterates.
    /// </summary>
    Dictionary<int, List<ResourceBase>> m_removableLoadedBases = new Dictionary<int, List<ResourceBase>>();
    /// <summary>
    /// Keyed by bundle name hash. Entries are not reference-counted and Clear does not empty this
    /// map.
    /// </summary>
    Dictionary<int, LFAssetBundleProxy> m_PreLoadAssetBundleProxies = new Dictionary<int, LFAssetBundleProxy>();
    /// <summary>
    /// Keyed by bundle name hash; LFAssetBundleProxy.Count governs how long an entry stays.
    /// </summary>
    Dictionary<int, LFAssetBundleProxy> m_AssetBundleProxies = new Dictionary<int, LFAssetBundleProxy>();
    public GameObject[] m_arrRoot = new GameObject[(int)ResourceType.Max];
	
    public bool Init()
    {
		// Reuses a ResourceRoot object if the scene already has one, otherwise creates it, and
		// keeps it alive across scene loads.
		m_ResourceRoot = GameObject.Find("ResourceRoot");
		if(null == m_ResourceRoot)
		{
			m_ResourceRoot = new GameObject("ResourceRoot");
		}
		
		DontDestroyOnLoad(m_ResourceRoot);
		
		m_Path = G.LFGUtil.GetAssetBundlePathForWWW(LFDataManager.systemInfo.useStreamingAssets);
		// Finds or creates one child object per type, named after the enum value, and parents it
		// under ResourceRoot.
		for(ResourceType type = ResourceType.Sound; type < ResourceType.Max; ++type)
		{
			string typePath = type.ToString().ToLower();
			m_arrRoot[(int)type] = GameObject.Find(type.ToString());		
			if(null == m_arrRoot[(int)type])
			{
				m_arrRoot[(int)type] = new GameObject(type.ToString());
			}
			
			m_arrRoot[(int)type].transform.parent = m_ResourceRoot.transform;
		}
		
        LoadInit();

		return true;
	}
	
    public void Clear()
    {
        // Force-unloads every on-demand proxy regardless of its Count. Preload proxies and queued
        // entries are left untouched.
        var loadedAssetBundleProxiesEnumerator = this.m_AssetBundleProxies.GetEnumerator();
        while (loadedAssetBundleProxiesEnumerator.MoveNext())
        {
            loadedAssetBundleProxiesEnumerator.Current.Value.Unload(true);
        }
        this.m_AssetBundleProxies.Clear();
    }

	public void Update() 
	{
		LoadUpdate();
	}
					
	public string GetPath(string name)
	{
		return m_Path + name + ms_Extension;
	}
	
    public LFAssetBundleProxy PreLoadAssetBundleProxy(string bundleName, string url, bool needToDecrypt = false)
    {                       
        // Two names with the same hash share one entry. .NET string hash codes are only guaranteed
        // stable within a process, so these handles are meaningful only while it runs.
        int hashKey = bundleName.GetHashCode();

        LFAssetBundleProxy proxy = null;
        // A repeat call returns the existing proxy and does not record the extra user.
        if (this.m_PreLoadAssetBundleProxies.TryGetValue(hashKey, out proxy))
        {
            return proxy;
        }

        proxy = new LFAssetBundleProxy(url, 1, bundleName, needToDecrypt);

        this.m_PreLoadAssetBundleProxies.Add(hashKey, proxy);

        return proxy;
    }
    public LFAssetBundleProxy GetPreLoadAssetBundleProxy(int proxyHandle)
    {
        LFAssetBundleProxy proxy = null;
        if (this.m_PreLoadAssetBundleProxies.TryGetValue(proxyHandle, out proxy))
        {
            return proxy;
        }
        return null;
    }
    public void RemovePreLoadAssetBundleProxy(int proxyHandle)
    {
        LFAssetBundleProxy proxy = null;
        if (this.m_PreLoadAssetBundleProxies.TryGetValue(proxyHandle, out proxy))
        {
            proxy.Unload(true);
            this.m_PreLoadAssetBundleProxies.Remove(proxyHandle);
        }
    }

	public LFAssetBundleProxy CreateAssetBundleProxy(string bundleName, string url, bool needToDecrypt = false)
	{						
		int hashKey = bundleName.GetHashCode();
		
		LFAssetBundleProxy proxy = null;
        
        // Reusing a proxy adds one to Count. RemoveAssetBundleProxy subtracts one and unloads when
        // Count reaches zero or below, so each call here needs one matching removal.
        proxy = this.GetAssetBundleProxy(hashKey);
        if (proxy == null)
        {
            proxy = new LFAssetBundleProxy(url, 1, bundleName, needToDecrypt);

            this.m_AssetBundleProxies.Add(hashKey, proxy);
        }
        else
        {
            proxy.Count++;
        }
        return proxy;
	}
    public LFAssetBundleProxy GetAssetBundleProxy(int proxyHandle)
    {
        LFAssetBundleProxy proxy = null;
        if (this.m_AssetBundleProxies.TryGetValue(proxyHandle, out proxy))
        {
            return proxy;
        }
        return null;
    }
    public void RemoveAssetBundleProxy(int proxyHandle)
    {
        LFAssetBundleProxy proxy = null;
        if (this.m_AssetBundleProxies.TryGetValue(proxyHandle, out proxy))
        {
            proxy.Count--;
            if (proxy.Count <= 0)
            {
                proxy.Unload(true);
                this.m_AssetBundleProxies.Remove(proxyHandle);
            }
        }
    }
    /// <summary>
    /// Unloads at once, ignoring how many users Count records.
    /// </summary>
    public void RemoveAssetBundleProxyForce(int proxyHandle)
    {
        LFAssetBundleProxy proxy = null;
        if (this.m_AssetBundleProxies.TryGetValue(proxyHandle, out proxy))
        {
            proxy.Unload(true);
            this.m_AssetBundleProxies.Remove(proxyHandle);
        }
    }

    public T GetAsset<T>(int proxyHandle, int requestHandle, bool instantiate = false) where T : UnityEngine.Object
    {
        LFAssetBundleProxy proxy = GetAssetBundleProxy(proxyHandle);
        if (proxy == null)
        {
            // Returns null when the handle is unknown.
            return default(T);
        }
        return proxy.GetAsset<T>(requestHandle, instantiate);
    }
    public T GetPreLoadAsset<T>(int proxyHandle, string assetName) where T : UnityEngine.Object
    {
        LFAssetBundleProxy proxy = GetPreLoadAssetBundleProxy(proxyHandle);
        if (proxy == null)
        {
            return default(T);
        }
        return proxy.LoadAssetImmediately<T>(assetName);
    }
    public T GetPreLoadAssetPrefab<T>(int proxyHandle, string assetName) where T : UnityEngine.Object
    {
        LFAssetBundleProxy proxy = GetPreLoadAssetBundleProxy(proxyHandle);
        if (proxy == null)
        {
            return default(T);
        }
        return proxy.LoadAssetPrefab<T>(assetName);
    }
        
    /// <summary>
    /// Synchronous, name-based load from an on-demand proxy; returns null if the handle is unknown.
    /// </summary>
    public T LoadAssetImmediately<T>(int proxyHandle, string assetName) where T : UnityEngine.Object
    {
        LFAssetBundleProxy proxy = GetAssetBundleProxy(proxyHandle);
        if (proxy == null)
        {
            return default(T);
        }
        return proxy.LoadAssetImmediately<T>(assetName);
    }

	public void LoadInit()
	{
		for(int i=0; i<(int)ResourceType.Max; ++i)
		{
			m_arrListLoadBase[i] = new List<ResourceBase>();
		}
	}
	
	/// <summary>
	/// Runs every frame for each active entry. A loaded entry is queued for removal if it reports
	/// destroy, or recycled if it reports delete. An unloaded entry waits for its bundle, then
	/// starts or polls its asset request, and is marked loaded once the request succeeds. An error
	/// at either step queues the entry for removal.
	/// </summary>
	public void LoadUpdate()
	{
		for(ResourceType type = ResourceType.Sound; type < ResourceType.Max; ++type)
		{
			List<ResourceBase> listLoadedBase = m_arrListLoadBase[(int)type];
			
			for(int i=0; i<listLoadedBase.Count; ++i)
			{
				ResourceBase loadedBase = listLoadedBase[i];
				// Recycled entries stay in the list but cost nothing until reactivated.
				if(false == loadedBase.m_bActive)
					continue;
				
				if(loadedBase.m_bLoad)
				{
                    if (loadedBase.IsDestroy())
                    {
                        UnityEngine.Debug.Log("ResourceMgr::LoadUpdate Destroy");
                        AddRemovableLoadedBase(type, loadedBase);
                    }
                    else if(loadedBase.IsDelete())
				    {
					    loadedBase.Recycle();
				    }
                    
					continue;
				}
             
                string strName = loadedBase.m_Name;

                // Relies on the proxy that Load registered under this handle still being in
                // m_AssetBundleProxies.
                LFAssetBundleProxy proxy = GetAssetBundleProxy(loadedBase.m_AssetBundleProxyHandle);
                LFAssetBundleProxy.Result result = proxy.WaitForLoadAssetBundle();
                if (result == LFAssetBundleProxy.Result.Wait)
                {
                    continue;
                }
                else if (result == LFAssetBundleProxy.Result.Error)
                {
                    AddRemovableLoadedBase(type, loadedBase);
							
                    continue;
                }
              
                // Called again with the same entry on later frames for as long as it returns Wait.
                result = proxy.LoadAssetAsync(loadedBase);
                if (result == LFAssetBundleProxy.Result.Error)
                {							
                    AddRemovableLoadedBase(type, loadedBase);

                    continue;
                }
                else if (result == LFAssetBundleProxy.Result.Wait)
                {
                    continue;
                }
                else
                {
                    loadedBase.Init(true);
                }                						
			}
		}
		
		// Removal happens here, after both loops, so the index-based loop above never skips an
		// element.
		FlushRemovableLoadedBases();			
	}

    private void AddRemovableLoadedBase(ResourceType type, ResourceBase loadedBase)
    {
        if (m_removableLoadedBases.ContainsKey((int)type))
        {
            m_removableLoadedBases[(int)type].Add(loadedBase);
        }
        else
        {
            m_removableLoadedBases.Add((int)type, new List<ResourceBase>() { loadedBase });
        }        
    }

    /// <summary>
    /// Removes each queued entry from the list for its type key, then empties the queue.
    /// </summary>
    private void FlushRemovableLoadedBases()
    {
        if (this.m_removableLoadedBases.Count > 0)
        {
            var enumerator = this.m_removableLoadedBases.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int loadedBaseListKey = enumerator.Current.Key;
                List<ResourceBase> removableLoadedBaseList = enumerator.Current.Value;

                for (int index = 0; index < removableLoadedBaseList.Count; ++index)
                {
                    this.m_arrListLoadBase[loadedBaseListKey].Remove(removableLoadedBaseList[index]);
                }
            }

            this.m_removableLoadedBases.Clear();
        }
    }
	
    /// <summary>
    /// Creates the entry for the given type, derives both handles from string hashes, registers or
    /// reuses its bundle proxy, and queues the entry for LoadUpdate. For example, Sound with bundle
    /// "title" loads from GetPath("sounds/bgm/title"), which is m_Path +
    /// "sounds/bgm/title.unity3d". Returns null for Max.
    /// </summary>
    public ResourceBase Load(ResourceType type, string bundleName, string fileName, ResourceBase.OnLoadCompleted notifyLoadCompleted = null)
    {
        ResourceBase loadedBase = null;
        string url = string.Empty;

        switch (type)
        {
            case ResourceType.Sound:
                loadedBase = new ResourceSound();
                url = "sounds/bgm/";
                break;
            case ResourceType.UITexture:
                loadedBase = new ResourceUITexture();
                url = "ui/texture/";
                break;
            default:
                return null;
        }

        loadedBase.m_NotifyLoadCompleted = notifyLoadCompleted;

        loadedBase.m_Name = fileName;
        loadedBase.m_AssetRequestHandle = fileName.GetHashCode();
        loadedBase.m_AssetBundleProxyHandle = bundleName.GetHashCode();
        // Uses the same bundleName hash stored in m_AssetBundleProxyHandle, so LoadUpdate finds
        // this proxy.
        CreateAssetBundleProxy(bundleName, GetPath(url + bundleName));

        m_arrListLoadBase[(int)type].Add(loadedBase);
				
        return loadedBase;
    }

	/// <summary>
	/// Drops the entry at once and releases one proxy reference. Only UITexture entries also call
	/// DestroyRequested on the proxy first.
	/// </summary>
	public void Remove(ResourceBase loadedBase)
	{
		switch (loadedBase.m_Type)
        {
            case ResourceType.Sound:
                {
                }
                break;
			case ResourceType.UITexture:
				{
					LFAssetBundleProxy proxy = GetAssetBundleProxy(loadedBase.m_AssetBundleProxyHandle);
					proxy.DestroyRequested();
				}
				break;
			default:
			break;
        }
		
		m_arrListLoadBase[(int)loadedBase.m_Type].Remove(loadedBase);
        
        RemoveAssetBundleProxy(loadedBase.m_AssetBundleProxyHandle);
	}
	
	/// <summary>
	/// name must be the fileName passed to Load, because matching is by its hash. Returns the first
	/// match, reactivated, or null if there is none.
	/// </summary>
	public ResourceBase GetLoadedObject_Recycle(ResourceType type, string name)
	{
        int nameHash = name.GetHashCode();

        List<ResourceBase> listLoadedBase = m_arrListLoadBase[(int)type];
        ResourceBase loadedBase = listLoadedBase.Find(l => { return l.CompareForRecycle(nameHash); });
                
        if (loadedBase != null)
        {
            loadedBase.Active();
        }
		
		return loadedBase;
	}
	
	
	
	/// <summary>
	/// Steps the proxy's coroutine by hand inside this one and forwards each yielded value, so the
	/// caller waits for the whole bundle load.
	/// </summary>
	public IEnumerator PreLoadSoundSfx()
	{
		string path = GetPath("sounds/sfx/voice");
		
		proxySoundSfxVoice = PreLoadAssetBundleProxy("voice", path);
		IEnumerator ret = proxySoundSfxVoice.CoLoadAssetBundle();
		while(ret.MoveNext())
		yield return ret.Current;
	}
	public IEnumerator PreLoadUITexture()
	{
		string path = GetPath("ui/texture/charimg");
		
		proxyUITexture = PreLoadAssetBundleProxy("charimg", path);
		IEnumerator ret = proxyUITexture.CoLoadAssetBundle();
		while(ret.MoveNext())
		yield return ret.Current;
	}
	/// <summary>
	/// Preloads the startup bundles strictly one after another. The font bundle must finish before
	/// runningManfont is read from it, because the prefab lookup returns null for a bundle missing
	/// from the preload map.
	/// </summary>
	public IEnumerator PreLoadStartScene()
	{
		string loadPath = "character/";
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "player_3d"));
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "player_ai"));
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "player_boss"));
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "player_direct"));
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "player_npc"));
		
		loadPath = "character/pc/";
		// Loads one bundle under character/pc/ for each entry of CharacterName.nameString.
		for(int i=0; i<CharacterName.nameString.Length; ++i)
		{
			yield return StartCoroutine(PreLoadAssetBundle(loadPath, CharacterName.nameString[i]));				
		}
		
		loadPath = "building/";
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "buildingtemplate"));				
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "building_ab"));				
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "building_gi"));				
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "building_lu"));				
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "building_my"));				
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "building_pl"));				
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "building_pp"));				
		
		loadPath = "font/";
		yield return StartCoroutine(PreLoadAssetBundle(loadPath, "running_bold"));				
		runningManfont = GetAssetPreLoadPrefab<Font>("running_bold", "running_bold");
		
		yield return StartCoroutine(LFGameManager.Resource.PreLoadSoundSfx());				
	}
	
    /// <summary>
    /// Keyed by name alone, so the same name under two type paths maps to whichever bundle loaded
    /// first.
    /// </summary>
    public IEnumerator PreLoadAssetBundle(string typePath, string name)
    {
        string path = GetPath(typePath + name);

        LFAssetBundleProxy proxy = PreLoadAssetBundleProxy(name, path);

        IEnumerator ret = proxy.CoLoadAssetBundle();
        while (ret.MoveNext())
        yield return ret.Current;
    }
	
    public T GetAssetPreLoad<T>(string bundleName, string fileName) where T : UnityEngine.Object
    {
        // Hashes bundleName the same way the preload calls do, so the lookup finds their entry.
        int bundleNameHash = bundleName.GetHashCode();
        return GetPreLoadAsset<T>(bundleNameHash, fileName);
    }

    public T GetAssetPreLoadPrefab<T>(string bundleName, string fileName) where T : UnityEngine.Object
    {
        int bundleNameHash = bundleName.GetHashCode();
        return GetPreLoadAssetPrefab<T>(bundleNameHash, fileName);
    }

    /// <summary>
    /// Loads from a Resources folder under Movie/, not from bundles. The as cast yields null if the
    /// clip is missing or is not a VideoClip.
    /// </summary>
    public UnityEngine.Video.VideoClip LoadVideo(string name)
	{
		UnityEngine.Video.VideoClip v = null;
		string type = "Movie/";
		
		v = Resources.Load(type + name) as UnityEngine.Video.VideoClip;
		
		return v;
	}
    
    /// <summary>
    /// Does nothing when asset bundles are off. Otherwise every UILabel under the first UIRoot,
    /// inactive ones included, that already uses a TrueType font gets the preloaded font.
    /// runningManfont is set by PreLoadStartScene and stays null until then.
    /// </summary>
    public void ChangeFont()
	{
		if(false == LFDataManager.systemInfo.useAssetBundles)	return;
        UILabel[] arrLabel = UIRoot.list[0].GetComponentsInChildren<UILabel>(true);
        
		for(int i=0; i<arrLabel.Length; ++i)
		{
			if(arrLabel[i].trueTypeFont != null)
			{
				arrLabel[i].trueTypeFont = LFGameManager.Resource.runningManfont;
			}			
		}
	}
	
}
