/*
 * Declares the calls each platform patcher implements. Configuration, download control, version
 * check and store redirect are answered later through the handlers set in the config. Asset bundle
 * loading reads from the patch folder, either at once or, through GetAssetBundle, with the result
 * reported afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyletix.Pub
{
	/// <summary>
	/// One platform's patcher: NXPatcher forwards every call to the instance it creates.
	/// </summary>
	public interface INXPatcher
	{
		void SetConfig(NXPatcherConfig nxPatcherConfig);

		void StartDownload();

		void ResumeDownload();

		void StopDownload();

		void RemoveAllPatch();

		void CheckVersion();

		void MoveToMarket();

		AssetBundle LoadAssetBundleFromFile(string fileName);

		List<AssetBundle> LoadAssetBundleFromFile(List<string> fileNameList);

		void LoadFromFile(string fileName, out AssetBundle assetBundle);

		void GetAssetBundle(string fileName);

		string GetFilePath(string fileName);

		void GetAssetBundleManifest(out AssetBundleManifest assetBundleManifest);
	}
}
