/*
 * Wraps one asset bundle download that starts at construction, and can optionally decrypt the
 * downloaded bytes into a second bundle held in memory. Callers wait for the download in one of
 * two ways: they poll WaitForLoadAssetBundle, or they run CoLoadAssetBundle as a coroutine, which
 * is the only path that decrypts. Async asset loads are then started and polled through
 * LoadAssetAsync and read back with GetAsset. Both methods share the _Requests dictionary, keyed
 * by an integer asset handle. Asset lookups here read from the downloaded bundle,
 * _WebAccessor.assetBundle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class LFAssetBundleProxy
{
    /// <summary>
    /// Poll outcome shared by the loading methods: Done means the result is ready, Wait means call
    /// again later, and Error means loading failed.
    /// </summary>
    public enum Result
    {
        Done,
        Wait,
        Error,
    }

    public string BundleName { get; private set; }
    /// <summary>
    /// Count is set by the constructor and can be set from outside; nothing in this class reads it.
    /// </summary>
    public int Count { get; set; }

    private WWW _WebAccessor;
    private AssetBundle _DecryptedAssetBundle;
    /// <summary>
    /// Each entry stays after its load completes, so GetAsset can return the asset until
    /// DestroyRequested clears the dictionary.
    /// </summary>
    private Dictionary<int, AssetBundleRequest> _Requests;
    private bool _NeedToDecrypt;

    /// <summary>
    /// 생성자.
    /// </summary>
    public LFAssetBundleProxy(string url, int count, string bundleName, bool needToDecrypt)
    {
        // Creating the WWW starts the download at once, so the proxy begins loading as soon as it
        // exists.
        _WebAccessor = new WWW(url);
        Count = count;
        BundleName = bundleName;
        _DecryptedAssetBundle = null;
        _Requests = new Dictionary<int, AssetBundleRequest>();
        _NeedToDecrypt = needToDecrypt;
    }

    /// <summary>
    /// 로딩되어 있는 모든 에셋을 제거한다.
    /// </summary>
    public void DestroyRequested()
    {
        // The dictionary is cleared afterwards, so a later request loads the asset again.
        Dictionary<int, AssetBundleRequest>.Enumerator enumerator = _Requests.GetEnumerator();

        while (enumerator.MoveNext())
            GameObject.Destroy(enumerator.Current.Value.asset);

        _Requests.Clear();
    }

    /// <summary>
    /// 사용중인 번들을 제거한다.
    /// unloadAll 가 true 이면 로딩되어 있는 모든 에셋을 제거한다.
    /// </summary>
    /// <param name="unloadAll"></param>
    public void Unload(bool unloadAll)
    {
        if (_WebAccessor != null && _WebAccessor.assetBundle != null)
            _WebAccessor.assetBundle.Unload(unloadAll);

        // Setting the reference to null lets a later coroutine run decrypt and build the bundle
        // again.
        if (_DecryptedAssetBundle != null)
        {
            _DecryptedAssetBundle.Unload(unloadAll);
            _DecryptedAssetBundle = null;
        }
    }

    /// <summary>
    /// 비동기 로딩 에셋 중 assetNameHash 이름을 가진 에셋을 반환한다.
    /// </summary>
    public T GetAsset<T>(int assetNameHash, bool instantiate = false) where T : UnityEngine.Object
    {
        AssetBundleRequest request;
        // GetAsset returns null when no request was ever started for this hash.
        if (!_Requests.TryGetValue(assetNameHash, out request))
            return null;

        if (instantiate == true)
            return UnityEngine.Object.Instantiate(request.asset) as T;

        return request.asset as T;
    }

    public T LoadAssetImmediately<T>(string assetName) where T : UnityEngine.Object
    {
        // Loads synchronously and returns an instantiated copy, whereas LoadAssetPrefab returns
        // the bundle's own object.
        UnityEngine.Object orgObject = _WebAccessor.assetBundle.LoadAsset(assetName);
        if (orgObject == null)
        {
            Debug.LogError("LoadAssetImmediately Error - " + assetName);
        }

        return UnityEngine.Object.Instantiate(orgObject) as T;
    }

    public T LoadAssetPrefab<T>(string assetName) where T : UnityEngine.Object
    {
        UnityEngine.Object orgObject = _WebAccessor.assetBundle.LoadAsset(assetName);
        if (orgObject == null)
        {
            Debug.LogError("LoadAssetImmediately Error - " + assetName);
        }

        return orgObject as T;
    }

    /// <summary>
    /// 번들 내의 에셋을 비동기로 로딩한다.
    /// </summary>
    public Result LoadAssetAsync(LFResourceManager.ResourceBase loadedBase)
    {
        // The handle is used as the dictionary key, while the name selects the asset inside the
        // bundle.
        int assetNameHash = loadedBase.m_AssetRequestHandle;

        AssetBundleRequest request;
        if (!_Requests.TryGetValue(assetNameHash, out request)) // 요청 딕셔너리에 없을때
        {
            request = _WebAccessor.assetBundle.LoadAssetAsync(loadedBase.m_Name);
            // On Error nothing is recorded, so the next call for the same handle tries the load
            // again.
            if (request == null || request.allAssets == null || request.allAssets.Length == 0)
                return Result.Error;

            // The first call only starts the load and returns Wait. Later calls land in the else
            // branch, which reports Done once the request has finished with a non-null asset.
            _Requests.Add(assetNameHash, request);

            return Result.Wait;
        }
        else // 요청 딕셔너리에 있을때.
        {
            if (request.isDone && request.asset)
                return Result.Done;

            return Result.Wait;
        }
    }

    /// <summary>
    /// WaitForEndOfFrame 에서 호출되어 번들을 동기로 로딩하에 한다.
    /// </summary>
    public Result WaitForLoadAssetBundle()
    {
        // Checks only the download's completion and error. It never decrypts, so a proxy that
        // needs decryption gets its decrypted bundle only through CoLoadAssetBundle.
        if (_WebAccessor.isDone == false)
        {
            return Result.Wait;
        }

        string error = _WebAccessor.error;

        if (string.IsNullOrEmpty(error) == false)
        {
            Debug.LogError(BundleName + " Load Error!! because " + error);
            return Result.Error;
        }

        return Result.Done;
    }

    /// <summary>
    /// 번들을 코루틴으로 비동기 로딩한다.
    /// </summary>
    public IEnumerator CoLoadAssetBundle()
    {
        // Yielding the WWW suspends the coroutine until the download finishes.
        yield return _WebAccessor;

        string error = _WebAccessor.error;

        if (string.IsNullOrEmpty(error) == false)
        {
            Debug.LogError(BundleName + " Load Error!! because " + error);
            // On error the coroutine ends without yielding a bundle.
            yield break;
        }

        if (_NeedToDecrypt)
        {
            LoadEncryptedAssetBundle();
        }

        // The last value yielded is the decrypted bundle when decryption was requested and
        // produced one; otherwise it is the downloaded bundle.
        yield return _NeedToDecrypt && _DecryptedAssetBundle ? _DecryptedAssetBundle : _WebAccessor.assetBundle;
    }

    void LoadEncryptedAssetBundle()
    {
        // Decryption happens at most once until Unload clears the reference.
        if (_DecryptedAssetBundle == null)
        {
            byte[] data = Cryptography.DecryptFromMemory(_WebAccessor.bytes, "1234");
            _DecryptedAssetBundle = AssetBundle.LoadFromMemory(data);
        }
    }
}
