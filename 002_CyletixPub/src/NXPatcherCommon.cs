/*
 * Loads Unity AssetBundles from files under a resource directory. The synchronous paths use
 * AssetBundle.LoadFromFile, and a coroutine path uses UnityWebRequest and reports progress, errors
 * and the finished bundle through callbacks. Init must run first, because every path is built from
 * resourceDirectory and the coroutine's callbacks come from the handler built there. The
 * AssetBundleManifest is loaded lazily, once, into a static field shared by every instance. A
 * missing file logs an error in IsFileExist, and the caller then returns null, skips the file or
 * ends without callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using System;

namespace Cyletix.Pub
{
	public class NXPatcherCommon : MonoBehaviour
	{
		/// <summary>
		/// Static, so once any instance loads it, later instances reuse it even if they were given
		/// a different manifest file name in Init.
		/// </summary>
		private static AssetBundleManifest assetBundleManifest;

		private GetAssetBundleResultHandler onGetAssetBundleResultHandler;

		private NXPatcherConfig config;
		private string resourceDirectory;
		private string assetBundleManifestFileName;

		public void Init(NXPatcherConfig config, string resourceDirectory, string assetBundleManifestFileName)
		{
			this.config = config;
			this.resourceDirectory = resourceDirectory;
			this.assetBundleManifestFileName = assetBundleManifestFileName;

			// The config's delegate fields are copied into the handler here, so assigning new
			// delegates on the config after Init has no effect on this instance.
			onGetAssetBundleResultHandler = new GetAssetBundleResultHandler(config.getAssetBundleResultOnProgressDelegate, config.getAssetBundleResultOnErrorDelegate, config.getAssetBundleResultOnCompleteDelegate);
		}

		/// <summary>
		/// Returns null when the file is missing or LoadFromFile fails. A missing file therefore
		/// logs both the FileNotFound error and this warning.
		/// </summary>
		public AssetBundle LoadAssetBundleFromFile(string fileName)
		{
			AssetBundle assetBundle = null;
			string filePath = PathCombine(fileName);
			if (IsFileExist(filePath))
			{
				assetBundle = AssetBundle.LoadFromFile(filePath);
			}
			if (assetBundle == null)
				Debug.LogWarning(string.Format(CommonStrings.LoadAssetBundleFail, filePath));

			return assetBundle;
		}

		/// <summary>
		/// Missing files are skipped, so the result can be shorter than the input and its indexes
		/// no longer match the names passed in. An empty input list gives an empty result.
		/// </summary>
		public List<AssetBundle> LoadAssetBundleFromFile(List<string> fileNameList)
		{
			List<AssetBundle> assetBundleList = new List<AssetBundle>();
			foreach (string fileName in fileNameList)
			{
				AssetBundle assetBundle = null;
				string filePath = PathCombine(fileName);
				if (IsFileExist(filePath))
				{
					assetBundle = AssetBundle.LoadFromFile(filePath);
				}
				else
				{
					continue;
				}

				if (assetBundle != null)
					assetBundleList.Add(assetBundle);
				else
					Debug.LogWarning(string.Format(CommonStrings.LoadAssetBundleFail, filePath));
			}
			return assetBundleList;
		}

		/// <summary>
		/// Same steps as the single-name LoadAssetBundleFromFile, but the bundle, possibly null, is
		/// handed back through the out parameter.
		/// </summary>
		public void LoadFromFile(string fileName, out AssetBundle assetBundle)
		{
			assetBundle = null;
			string filePath = PathCombine(fileName);
			if (IsFileExist(filePath))
			{
				assetBundle = AssetBundle.LoadFromFile(filePath);
			}
			if (assetBundle == null)
                Debug.LogWarning(string.Format(CommonStrings.LoadAssetBundleFail, filePath));

			return;
		}

		/// <summary>
		/// Coroutine that must be driven by StartCoroutine. The manifest hash is looked up by the
		/// relative fileName, not the full path, and the CRC argument 0 skips the CRC check. If the
		/// file or manifest is missing, it ends without calling any callback.
		/// </summary>
		public IEnumerator GetAssetBundle(string fileName)
		{
			string filePath = PathCombine(fileName);
			if (IsFileExist(filePath))
			{
				InitAssetBundleManifest();
				if (assetBundleManifest != null)
				{
					using (UnityWebRequest request = UnityWebRequest.GetAssetBundle("file://" + filePath, assetBundleManifest.GetAssetBundleHash(fileName),0))
					{
						request.Send();
						// Waits one frame after Send so the first isNetworkError check sees the
						// request in progress.
						yield return new WaitForEndOfFrame();
						if (request.isNetworkError)
						{
							Error error = new Error();
							error.Code = Convert.ToInt32(request.responseCode);
							error.Msg = request.error;
							onGetAssetBundleResultHandler.OnError(error);
							yield break;
						}

						FileInfo assetBundleFile = new FileInfo(filePath);
						long fileSize = assetBundleFile.Length;

						AssetBundleInformation AssetBundleInformation = new AssetBundleInformation();
						// Polls every 0.1 seconds. For example, 512 of 2048 bytes gives
						// LoadProgress 0.25. An empty file makes this a float 0/0, which gives NaN
						// rather than an exception.
						while (!request.isDone)
						{
							AssetBundleInformation.LoadProgress = Convert.ToSingle(request.downloadedBytes) / Convert.ToSingle(fileSize);
							AssetBundleInformation.LoadedBytes = Convert.ToInt64(request.downloadedBytes);
							AssetBundleInformation.TotalBytes = fileSize;
							onGetAssetBundleResultHandler.OnProgress(AssetBundleInformation);
							yield return new WaitForSeconds(0.1f);
						}

						if (request.isNetworkError)
						{
							Error error = new Error();
							error.Code = Convert.ToInt32(request.responseCode);
							error.Msg = request.error;
							onGetAssetBundleResultHandler.OnError(error);
							yield break;
						}

						// When the request finishes with no bytes counted as downloaded, one final
						// 100% progress report is sent, so listeners still see completion before
						// OnComplete.
						if ((request.isNetworkError == false) && request.downloadedBytes == 0)
						{
							AssetBundleInformation.LoadProgress = 1f;
							AssetBundleInformation.LoadedBytes = fileSize;
							AssetBundleInformation.TotalBytes = fileSize;
							onGetAssetBundleResultHandler.OnProgress(AssetBundleInformation);
						}

						onGetAssetBundleResultHandler.OnComplete(DownloadHandlerAssetBundle.GetContent(request));
					}
				}
			}
		}

		/// <summary>
		/// Triggers the lazy manifest load first. The out value is null if the manifest file could
		/// not be found.
		/// </summary>
		public void GetAssetBundleManifest(out AssetBundleManifest _assetBundleManifest)
		{
			InitAssetBundleManifest();
			_assetBundleManifest = NXPatcherCommon.assetBundleManifest;
		}

		/// <summary>
		/// Returns the full path only when the file exists, otherwise null, after IsFileExist has
		/// logged the error.
		/// </summary>
		public string GetFilePath(string fileName)
		{
			string filePath = PathCombine(fileName);
			if (IsFileExist(filePath))
				return filePath;

			return null;
		}

		private string PathCombine(string fileName)
		{
			return Path.Combine(resourceDirectory, fileName);
		}

		/// <summary>
		/// Logging happens here on every miss, so callers only add their own warnings on top.
		/// </summary>
		private bool IsFileExist(string filePath)
		{
			if (File.Exists(filePath))
				return true;

			Debug.LogError(string.Format(CommonStrings.FileNotFound, filePath));
			return false;
		}

		/// <summary>
		/// Loads only while the field is null, so a failed attempt because the file is missing is
		/// retried on the next call. "AssetBundleManifest" is the asset name Unity uses for the
		/// manifest inside the main bundle.
		/// </summary>
		private void InitAssetBundleManifest()
		{
			if (assetBundleManifest == null)
			{
				string filePath = PathCombine(assetBundleManifestFileName);
				if (IsFileExist(filePath))
					assetBundleManifest = AssetBundle.LoadFromFile(filePath).LoadAsset<AssetBundleManifest>("AssetBundleManifest");
			}
		}

		/// <summary>
		/// Wraps the three optional callbacks, and each On method returns silently when its
		/// callback is null, so unset config delegates simply produce no notification.
		/// </summary>
		private class GetAssetBundleResultHandler
		{
			private Action<AssetBundleInformation> onProgressCallback;
			private Action<Error> onErrorCallback;
			private Action<AssetBundle> onCompleteCallback;

			public GetAssetBundleResultHandler(Action<AssetBundleInformation> onProgressCallback, Action<Error> onErrorCallback, Action<AssetBundle> onCompleteCallback)
			{
				this.onProgressCallback = onProgressCallback;
				this.onErrorCallback = onErrorCallback;
				this.onCompleteCallback = onCompleteCallback;
			}

			public void OnProgress(AssetBundleInformation assetBundleInformation)
			{
				if (onProgressCallback == null)
					return;

				onProgressCallback(assetBundleInformation);
			}

			public void OnError(Error error)
			{
				if (onErrorCallback == null)
					return;

				onErrorCallback(error);
			}

			public void OnComplete(AssetBundle assetBundle)
			{
				if (onCompleteCallback == null)
					return;

				onCompleteCallback(assetBundle);
			}
		}
	}
}
