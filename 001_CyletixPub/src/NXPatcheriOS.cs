/*
 * Implements the patcher interface on iOS by forwarding download and version commands to native
 * functions, and by handing asset bundle loading to an NXPatcherCommon component. Awake must run
 * before SetConfig, because SetConfig uses the nxPatcherCommon it creates. SetConfig sets up
 * NXPatcherCommon with a resource path built from fileRoot, passes the settings to native code and
 * stores the caller's delegates. Results arrive as JSON strings at the public methods of the two
 * nested handler classes. Those methods turn the strings into PatchInformation, Error or a
 * dictionary and pass them to the stored delegates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using PubSimpleJSON;


namespace Cyletix.Pub
{
    public class NXPatcheriOS : MonoBehaviour, INXPatcher
    {
        /// <summary>
        /// Carries both handler components and survives scene loads, so result methods on it stay
        /// reachable after the first scene is unloaded.
        /// </summary>
        private GameObject go;
        private GameObject patcherCommonObject;
        
		private CheckVersionResultHandler checkVersionResultHandler;
		private DownloadResultHandler downloadResultHandler;

        private NXPatcherCommon nxPatcherCommon;

        /// <summary>
        /// JSON key names that both nested handlers read when they parse native payloads.
        /// </summary>
        private static string TotalByte = "_totalByte";
        private static string DownloadedByte = "_downloadedByte";
        private static string TotalFileCount = "_totalFileCount";
        private static string DownloadedFileCount = "_downloadedFileCount";
        private static string BuildStatus = "_buildStatus";
        private static string PatchStatus = "_patchStatus";
        private static string Code = "_code";
        private static string Msg = "_msg";

        /// <summary>
        /// Appended to the parent directory of fileRoot in SetConfig to form the resource directory
        /// given to NXPatcherCommon.
        /// </summary>
        private static string iOSResourceFilePath = "/Library/Application Support/PUB/Resource";

        /// <summary>
        /// With "__Internal", Unity on iOS resolves these functions from the app binary itself, so
        /// they only link in an iOS player build.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void _SetConfig(string appId,bool autoMoveToMarket,bool debugMode,int maxDownload,int maxDownloadBackground,string downloadCompletedMessage,string downloadContinueMessage,string downloadProgressMessage,bool allowsCellular);

        [DllImport("__Internal")]
        private static extern void _StartDownload();

        [DllImport("__Internal")]
        private static extern void _ResumeDownload();

        [DllImport("__Internal")]
        private static extern void _StopDownload();

        [DllImport("__Internal")]
        private static extern void _RemoveAllPatch();

        [DllImport("__Internal")]
        private static extern void _CheckVersion();

        [DllImport("__Internal")]
        private static extern void _MoveToMarket();

        private void Awake()
        {
            // The null checks let Awake create each helper object only once for this instance,
            // even if Awake were reached again.
            if (null == go)
            {
                go = new GameObject("NXPatcheriOS", typeof (CheckVersionResultHandler), typeof (DownloadResultHandler));
                DontDestroyOnLoad(go);
            }

            if (null == patcherCommonObject)
            {
                patcherCommonObject = new GameObject();
                nxPatcherCommon = patcherCommonObject.AddComponent<NXPatcherCommon>();
                // Passing the component keeps its whole GameObject, and so the shared loading
                // state, alive across scene changes.
                DontDestroyOnLoad(nxPatcherCommon);
            }
        }

        public void SetConfig(NXPatcherConfig nxPatcherConfig)
        {
            // Drops the last path segment of fileRoot, so "/a/b/Documents" becomes
            // "/a/b/Library/Application Support/PUB/Resource". A fileRoot with no '/' makes
            // LastIndexOf return -1, and Substring then throws.
            nxPatcherCommon.Init(nxPatcherConfig, (nxPatcherConfig.fileRoot.Substring(0, nxPatcherConfig.fileRoot.LastIndexOf('/')) + iOSResourceFilePath), nxPatcherConfig.assetBundleManifestFileName);

            _SetConfig(nxPatcherConfig.appId, nxPatcherConfig.autoMoveToMarket, nxPatcherConfig.debugMode , nxPatcherConfig.maxDownload, nxPatcherConfig.maxDownloadBackground , nxPatcherConfig.downloadCompletedMessage, nxPatcherConfig.downloadContinueMessage , nxPatcherConfig.downloadProgressMessage, nxPatcherConfig.allowsCellular);

            // Handlers are built only when both delegates are set. Otherwise the static callbacks
            // keep whatever was stored before, possibly null, and results of that kind are
            // ignored.
            if(null != nxPatcherConfig.checkVersionResultOnResultDelegate && null != nxPatcherConfig.checkVersionResultOnErrorDelegate)
            {
                checkVersionResultHandler =
                    new CheckVersionResultHandler(nxPatcherConfig.checkVersionResultOnResultDelegate,
                        nxPatcherConfig.checkVersionResultOnErrorDelegate);
            }   

            // All four download delegates are required; if any is null, none of them replaces the
            // earlier ones.
            if (null != nxPatcherConfig.downloadResultOnProgressDelegate && null != nxPatcherConfig.downloadResultOnCompleteDelegate && null != nxPatcherConfig.downloadResultOnStopDelegate && null != nxPatcherConfig.downloadResultOnErrorDelegate)
            {
                downloadResultHandler =
                    new DownloadResultHandler(nxPatcherConfig.downloadResultOnProgressDelegate,
                        nxPatcherConfig.downloadResultOnCompleteDelegate, nxPatcherConfig.downloadResultOnStopDelegate,
                        nxPatcherConfig.downloadResultOnErrorDelegate);
            }
        }

		/// <summary>
		/// Outcomes of this and the following native commands are not returned here; they come back
		/// through the handler methods below.
		/// </summary>
		public void StartDownload()
        {
            _StartDownload();
		}

		public void ResumeDownload()
        {
            _ResumeDownload();
		}

		public void StopDownload()
        {
            _StopDownload();
		}

		public void RemoveAllPatch()
        {
            _RemoveAllPatch();
		}

		public void CheckVersion()
        {
            _CheckVersion();
		}

		public void MoveToMarket()
        {
            _MoveToMarket();
		}

        public AssetBundle LoadAssetBundleFromFile(string fileName)
        {
            return nxPatcherCommon.LoadAssetBundleFromFile(fileName);
        }

        public List<AssetBundle> LoadAssetBundleFromFile(List<string> fileNameList)
        {
            return nxPatcherCommon.LoadAssetBundleFromFile(fileNameList);
        }

        public void LoadFromFile(string fileName, out AssetBundle assetBundle)
        {
            nxPatcherCommon.LoadFromFile(fileName, out assetBundle);
        }

        /// <summary>
        /// The coroutine runs on this component, so disabling or destroying this GameObject stops
        /// the load partway.
        /// </summary>
        public void GetAssetBundle(string fileName)
        {
            StartCoroutine(nxPatcherCommon.GetAssetBundle(fileName));
        }

        public string GetFilePath(string fileName)
        {
            return nxPatcherCommon.GetFilePath(fileName);
        }

        public void GetAssetBundleManifest(out AssetBundleManifest assetBundleManifest)
        {
            nxPatcherCommon.GetAssetBundleManifest(out assetBundleManifest);
        }

		/// <summary>
		/// Receives version-check results as JSON strings and turns them into typed values for the
		/// delegates from SetConfig.
		/// </summary>
		private class CheckVersionResultHandler : MonoBehaviour
		{
            /// <summary>
            /// Static, so values stored by the constructor call in SetConfig are seen by every
            /// instance, including the component added in Awake.
            /// </summary>
            private static Action<PatchInformation> onResultCallback;
            private static Action<Error> onErrorCallback;

            public CheckVersionResultHandler(Action<PatchInformation> _onResultCallback, Action<Error> _onErrorCallback)
            {
                onResultCallback = _onResultCallback;
                onErrorCallback = _onErrorCallback;
            }

            /// <summary>
            /// Returns without calling anything when no result delegate is set or the payload is
            /// null.
            /// </summary>
            public void OnCheckVersionResultOnResult(string info)
            {
                if (null == onResultCallback)
                {
                    return;
                }

                if (null == info)
                {
                    return;
                }

                JSONNode node = JSON.Parse(info);

                // Status integers are cast straight to the enums; C# allows values with no named
                // member, so an unexpected number passes through unchanged.
                PatchInformation patchInformation = new PatchInformation
                {
                    TotalByte = node[NXPatcheriOS.TotalByte].AsLong,
                    DownloadedByte = node[NXPatcheriOS.DownloadedByte].AsLong,
                    TotalFileCount = node[NXPatcheriOS.TotalFileCount].AsInt,
                    DownloadedFileCount = node[NXPatcheriOS.DownloadedFileCount].AsInt,
                    BuildStatus = (Status.Build) node[NXPatcheriOS.BuildStatus].AsInt,
                    PatchStatus = (Status.Patch) node[NXPatcheriOS.PatchStatus].AsInt
                };

                onResultCallback(patchInformation);
            }

            public void OnCheckVersionResultOnError(string error)
            {
                if (null == onErrorCallback)
                {
                    return;
                }

                if (null == error)
                {
                    return;
                }

                // Only the code and message keys are read; any other fields in the payload are
                // ignored.
                JSONNode node = JSON.Parse(error);

                Error nxError = new Error
                {
                    Code = node[NXPatcheriOS.Code].AsInt,
                    Msg = node[NXPatcheriOS.Msg]
                };

                onErrorCallback(nxError);
            }
         }

        /// <summary>
        /// Receives download events from native code and routes them to the four static delegates
        /// set through SetConfig.
        /// </summary>
        private class DownloadResultHandler : MonoBehaviour
        {
            /// <summary>
            /// Static for the same reason as in CheckVersionResultHandler: the constructor sets
            /// them and the attached component reads them.
            /// </summary>
            private static Action<PatchInformation> onProgressCallback;
            private static Action<Dictionary<string, string>> onCompleteCallback;
            private static Action onStopCallback;
            private static Action<Error, FilesInfo> onErrorCallback;

            public DownloadResultHandler(Action<PatchInformation> _onProgressCallback, Action<Dictionary<string, string>> _onCompleteCallback, Action _onStopCallback, Action<Error, FilesInfo> _onErrorCallback)
            {
                onProgressCallback = _onProgressCallback;
                onCompleteCallback = _onCompleteCallback;
                onStopCallback = _onStopCallback;
                onErrorCallback = _onErrorCallback;
            }

            /// <summary>
            /// Builds the same PatchInformation shape as a version check, so one progress display
            /// can serve both.
            /// </summary>
            public void OnDownloadResultOnProgress(string patchInfo)
            {
                if (null == onProgressCallback)
                {
                    return;
                }

                if (null == patchInfo)
                {
                    return;
                }

                JSONNode node = JSON.Parse(patchInfo);

                PatchInformation patchInformation = new PatchInformation
                {
                    TotalByte = node[NXPatcheriOS.TotalByte].AsLong,
                    DownloadedByte = node[NXPatcheriOS.DownloadedByte].AsLong,
                    TotalFileCount = node[NXPatcheriOS.TotalFileCount].AsInt,
                    DownloadedFileCount = node[NXPatcheriOS.DownloadedFileCount].AsInt,
                    BuildStatus = (Status.Build)node[NXPatcheriOS.BuildStatus].AsInt,
                    PatchStatus = (Status.Patch)node[NXPatcheriOS.PatchStatus].AsInt
                };

                onProgressCallback(patchInformation);
            }

            public void OnDownloadResultOnComplete(string files)
            {
                if (null == onCompleteCallback)
                {
                    return;
                }

                // Built fresh on each call, so the delegate owns the dictionary it receives.
                Dictionary<string, string> d = new Dictionary<string, string>();

                JSONNode node = JSON.Parse(files);

                // The payload must be a JSON object; any other top-level type makes this cast
                // throw before the delegate runs. Each value is converted to its string form.
                foreach (KeyValuePair<string, JSONNode> keyValuePair in (JSONObject)node)
                {
                    d.Add(keyValuePair.Key, keyValuePair.Value);
                }

                onCompleteCallback(d);
            }

            /// <summary>
            /// The message text is not used; a stop only signals the delegate.
            /// </summary>
            public void OnDownloadResultOnStop(string msg)
            {
                if (null == onStopCallback)
                {
                    return;
                }

                onStopCallback();
            }

            public void OnDownloadResultOnError(string error)
            {
                if (null == onErrorCallback)
                {
                    return;
                }

                if(null == error)
                {
                    return;
                }

                JSONNode node = JSON.Parse(error);

                Error nxError = new Error
                {
                    Code = node[NXPatcheriOS.Code].AsInt,
                    Msg = node[NXPatcheriOS.Msg]
                };

                // Native errors carry no file details, so the FilesInfo argument is always null
                // from this path.
                onErrorCallback(nxError, null);
            }
        }
    }
}
