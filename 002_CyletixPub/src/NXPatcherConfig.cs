/*
 * Holds patcher settings and callback delegates, both as public fields and through matching
 * Get/Set methods that just read or overwrite those fields. The constructor fills in defaults,
 * including a file root from Unity's persistent data path and a manifest file name chosen by
 * runtime platform. NXPatcherCommon.Init reads the three getAssetBundle delegates from an instance
 * and copies them, so those must be assigned before Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cyletix.Pub
{
	public class NXPatcherConfig
	{
		public string fileRoot;
		public string packageName;
		public int maxDownloadBackground;
		public string downloadContinueMessage;
		public string appId;
		public bool autoMoveToMarket;
		public bool allowsCellular;
		public bool debugMode;
		public int maxDownload;
		public string downloadCompletedMessage;
		public string downloadProgressMessage;
		public string assetBundleManifestFileName;
		/// <summary>
		/// Delegate fields start null, because the constructor does not assign them and leaves them
		/// at their default, until set through a field or a setter.
		/// </summary>
		public Action<PatchInformation> checkVersionResultOnResultDelegate;
		public Action<Error> checkVersionResultOnErrorDelegate;
		public Action<PatchInformation> downloadResultOnProgressDelegate;
		public Action<Dictionary<string, string>> downloadResultOnCompleteDelegate;
		public Action downloadResultOnStopDelegate;
		/// <summary>
		/// Error callback for downloads receives both the Error and a FilesInfo value.
		/// </summary>
		public Action<Error, FilesInfo> downloadResultOnErrorDelegate;
		public Action<AssetBundleInformation> getAssetBundleResultOnProgressDelegate;
		public Action<Error> getAssetBundleResultOnErrorDelegate;
		public Action<AssetBundle> getAssetBundleResultOnCompleteDelegate;

		/// <summary>
		/// Defaults: cellular allowed, auto move to market and debug mode off, both download limits
		/// 0. The message strings, appId and packageName stay null.
		/// </summary>
		public NXPatcherConfig()
		{
			autoMoveToMarket = false;
			allowsCellular = true;
			debugMode = false;
			maxDownload = 0;
			maxDownloadBackground = 0;
			// Unity's persistent data path is a writable per-application directory, used here as
			// the default root.
			fileRoot = Application.persistentDataPath;
			// Picks the manifest name by platform, for example "AssetBundlesAndroid" on Android.
			// Any other platform, including the editor, falls back to "AssetBundles" and logs an
			// error, but construction still completes.
			if (Application.platform == RuntimePlatform.Android)
				assetBundleManifestFileName = "AssetBundlesAndroid";
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
				assetBundleManifestFileName = "AssetBundlesiOS";
			else
			{
				assetBundleManifestFileName = "AssetBundles";
				Debug.LogError("NXPatcher Error: Unknown RuntimePlatform. Please check your platform.");
			}
		}

		/// <summary>
		/// Setters overwrite their field directly with no checks, so null strings and negative
		/// counts are stored as given.
		/// </summary>
		public void SetFileRoot(string fileRoot)
		{
			this.fileRoot = fileRoot;
		}

		public void SetAllowsCellular(bool allowsCellular)
		{
			this.allowsCellular = allowsCellular;
		}

		public void SetDebugMode(bool debugMode)
		{
			this.debugMode = debugMode;
		}

		public void SetMaxDownload(int maxDownload)
		{
			this.maxDownload = maxDownload;
		}

		public void SetMaxDownloadBackground(int maxDownloadBackground)
		{
			this.maxDownloadBackground = maxDownloadBackground;
		}

		public void SetDownloadCompletedMessage(string downloadCompletedMessage)
		{
			this.downloadCompletedMessage = downloadCompletedMessage;
		}

		public void SetDownloadContinueMessage(string downloadContinueMessage)
		{
			this.downloadContinueMessage = downloadContinueMessage;
		}

		public void SetDownloadProgressMessage(string downloadProgressMessage)
		{
			this.downloadProgressMessage = downloadProgressMessage;
		}

		public void SetAppId(string appId)
		{
			this.appId = appId;
		}

		public void SetPackageName(string packageName)
		{
			this.packageName = packageName;
		}

		public void SetAutoMoveToMarket(bool autoMoveToMarket)
		{
			this.autoMoveToMarket = autoMoveToMarket;
		}

		/// <summary>
		/// Replaces the platform-based name chosen in the constructor.
		/// </summary>
		public void SetAssetBundleManifestFileName(string assetBundleManifestFileName)
		{
			this.assetBundleManifestFileName = assetBundleManifestFileName;
		}

		/// <summary>
		/// Getters return the current delegate, which is null if it was never assigned.
		/// </summary>
		public Action<PatchInformation> GetCheckVersionResultOnResultDelegate()
		{
			return checkVersionResultOnResultDelegate;
		}

		public void SetCheckVersionResultOnResultDelegate(Action<PatchInformation> checkVersionResultOnResultDelegate)
		{
			this.checkVersionResultOnResultDelegate = checkVersionResultOnResultDelegate;
		}

		public Action<Error> GetCheckVersionResultOnErrorDelegate()
		{
			return checkVersionResultOnErrorDelegate;
		}

		public void SetCheckVersionResultOnErrorDelegate(Action<Error> checkVersionResultOnErrorDelegate)
		{
			this.checkVersionResultOnErrorDelegate = checkVersionResultOnErrorDelegate;
		}

		public Action<PatchInformation> GetDownloadResultOnProgressDelegate()
		{
			return downloadResultOnProgressDelegate;
		}

		public void SetDownloadResultOnProgressDelegate(Action<PatchInformation> downloadResultOnProgressDelegate)
		{
			this.downloadResultOnProgressDelegate = downloadResultOnProgressDelegate;
		}

		public Action<Dictionary<string, string>> GetDownloadResultOnCompleteDelegate()
		{
			return downloadResultOnCompleteDelegate;
		}

		public void SetDownloadResultOnCompleteDelegate(Action<Dictionary<string, string>> downloadResultOnCompleteDelegate)
		{
			this.downloadResultOnCompleteDelegate = downloadResultOnCompleteDelegate;
		}

		public Action GetDownloadResultOnStopDelegate()
		{
			return downloadResultOnStopDelegate;
		}

		public void SetDownloadResultOnStopDelegate(Action downloadResultOnStopDelegate)
		{
			this.downloadResultOnStopDelegate = downloadResultOnStopDelegate;
		}

		public Action<Error, FilesInfo> GetDownloadResultOnErrorDelegate()
		{
			return downloadResultOnErrorDelegate;
		}

		public void SetDownloadResultOnErrorDelegate(Action<Error, FilesInfo> downloadResultOnErrorDelegate)
		{
			this.downloadResultOnErrorDelegate = downloadResultOnErrorDelegate;
		}

		/// <summary>
		/// The three getAssetBundle delegates below are the ones copied by NXPatcherCommon.Init.
		/// Changing them afterwards does not reach an already initialised NXPatcherCommon.
		/// </summary>
		public Action<AssetBundleInformation> GetGetAssetBundleResultOnProgressDelegate()
		{
			return getAssetBundleResultOnProgressDelegate;
		}

		public void SetGetAssetBundleResultOnProgressDelegate(Action<AssetBundleInformation> getAssetBundleResultOnProgressDelegate)
		{
			this.getAssetBundleResultOnProgressDelegate = getAssetBundleResultOnProgressDelegate;
		}

		public Action<Error> GetGetAssetBundleResultOnErrorDelegate()
		{
			return getAssetBundleResultOnErrorDelegate;
		}

		public void SetGetAssetBundleResultOnErrorDelegate(Action<Error> getAssetBundleResultOnErrorDelegate)
		{
			this.getAssetBundleResultOnErrorDelegate = getAssetBundleResultOnErrorDelegate;
		}

		public Action<AssetBundle> GetGetAssetBundleResultOnCompleteDelegate()
		{
			return getAssetBundleResultOnCompleteDelegate;
		}

		/// <summary>
		/// A null here is allowed: the result handler in NXPatcherCommon then skips the completion
		/// callback.
		/// </summary>
		public void SetGetAssetBundleResultOnCompleteDelegate(Action<AssetBundle> getAssetBundleResultOnCompleteDelegate)
		{
			this.getAssetBundleResultOnCompleteDelegate = getAssetBundleResultOnCompleteDelegate;
		}
	}
}
