/*
 * Bridges the patcher API to the Android plugin. Each call becomes a static Java call on the
 * plugin class. The plugin answers by sending Unity messages, with JSON string payloads, to a
 * persistent receiver object whose name SetConfig hands over. The receiver's components parse that
 * JSON into PatchInformation or Error and pass it to the delegates taken from NXPatcherConfig.
 * File loading and path lookup go to an NXPatcherCommon, which SetConfig initialises with the same
 * resource directory the plugin downloads into. For that reason SetConfig comes before the loading
 * calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PubSimpleJSON;

namespace Cyletix.Pub
{
    /// <summary>
    /// The Android twin of NXPatcheriOS: the same receiver object, On... messages and JSON keys, with
    /// the native patcher reached through its Java class instead of DllImport.
    /// </summary>
    public class NXPatcherAndroid : MonoBehaviour, INXPatcher
    {
        /// <summary>
        /// Receiver object. The native side addresses it by name, and its two handler components,
        /// added when it is created, get the On... messages.
        /// </summary>
        private GameObject go;
        /// <summary>
        /// Holds the NXPatcherCommon that does the asset bundle and path work for every load call
        /// below.
        /// </summary>
        private GameObject patcherCommonObject;

        /// <summary>
        /// These instances are built in SetConfig only to store delegates in the handlers' static
        /// fields; the components on go read those fields.
        /// </summary>
        private CheckVersionResultHandler checkVersionResultHandler;
        private DownloadResultHandler downloadResultHandler;

        private NXPatcherCommon nxPatcherCommon;

        /// <summary>
        /// Every native call goes through CallStatic on this class, so the Java methods used are
        /// static.
        /// </summary>
        private AndroidJavaClass nxPatcherPlugin;

        /// <summary>
        /// Key names read from the native JSON payloads by ToPatchInformation and ToError.
        /// </summary>
        private static string TotalByte = "_totalByte";
        private static string DownloadedByte = "_downloadedByte";
        private static string TotalFileCount = "_totalFileCount";
        private static string DownloadedFileCount = "_downloadedFileCount";
        private static string BuildStatus = "_buildStatus";
        private static string PatchStatus = "_patchStatus";
        private static string Code = "_code";
        private static string Msg = "_msg";

        private static string PluginClassName = "com.cyletix.pub.NXPatcherPlugin";
        /// <summary>
        /// Appended to fileRoot in SetConfig to form the shared resource directory.
        /// </summary>
        private static string AndroidResourceFilePath = "/PUB/Resource";

        /// <summary>
        /// Each piece is built only while it is null. SetConfig can therefore call Awake again, and
        /// only the missing objects are recreated.
        /// </summary>
        private void Awake()
        {
            if (null == go)
            {
                // The native side sends its messages to this object by name, so it is passed in
                // SetConfig.
                go = new GameObject("NXPatcherAndroid", typeof (CheckVersionResultHandler), typeof (DownloadResultHandler));
                // Kept across scene loads so the native messages still find the receiver by its
                // name.
                DontDestroyOnLoad(go);
            }

            if (null == patcherCommonObject)
            {
                patcherCommonObject = new GameObject();
                nxPatcherCommon = patcherCommonObject.AddComponent<NXPatcherCommon>();
                // Passing the component keeps its whole GameObject alive across scene loads.
                DontDestroyOnLoad(nxPatcherCommon);
            }

            if (null == nxPatcherPlugin)
            {
                nxPatcherPlugin = new AndroidJavaClass(PluginClassName);
            }
        }

        /// <summary>
        /// Resources go to fileRoot + "/PUB/Resource", e.g. persistentDataPath/PUB/Resource; the
        /// native side downloads into the same folder.
        /// </summary>
        public void SetConfig(NXPatcherConfig nxPatcherConfig)
        {
            // NXPatcher keeps this instance for good; if the receiver was destroyed with every
            // other object, it is made again before its name is handed on.
            if (null == go)
            {
                Awake();
            }

            // For example, a fileRoot of persistentDataPath gives persistentDataPath/PUB/Resource.
            string resourceDirectory = nxPatcherConfig.fileRoot + AndroidResourceFilePath;
            // Loads read from the directory the plugin downloads into, so both sides use the same
            // path.
            nxPatcherCommon.Init(nxPatcherConfig, resourceDirectory, nxPatcherConfig.assetBundleManifestFileName);

            // Arguments are positional and must match the Java setConfig signature; go.name tells
            // the plugin where to send its results.
            nxPatcherPlugin.CallStatic("setConfig", go.name, resourceDirectory, nxPatcherConfig.appId, nxPatcherConfig.packageName, nxPatcherConfig.autoMoveToMarket, nxPatcherConfig.debugMode, nxPatcherConfig.maxDownload, nxPatcherConfig.maxDownloadBackground, nxPatcherConfig.downloadCompletedMessage, nxPatcherConfig.downloadContinueMessage, nxPatcherConfig.downloadProgressMessage, nxPatcherConfig.allowsCellular);

            // The handler is rebuilt only when both delegates are given. Otherwise the static
            // callbacks from an earlier SetConfig stay in effect.
            if (null != nxPatcherConfig.checkVersionResultOnResultDelegate && null != nxPatcherConfig.checkVersionResultOnErrorDelegate)
            {
                checkVersionResultHandler =
                    new CheckVersionResultHandler(nxPatcherConfig.checkVersionResultOnResultDelegate,
                        nxPatcherConfig.checkVersionResultOnErrorDelegate);
            }

            // All four download delegates are needed; if any is null, the previous static
            // callbacks remain.
            if (null != nxPatcherConfig.downloadResultOnProgressDelegate && null != nxPatcherConfig.downloadResultOnCompleteDelegate && null != nxPatcherConfig.downloadResultOnStopDelegate && null != nxPatcherConfig.downloadResultOnErrorDelegate)
            {
                downloadResultHandler =
                    new DownloadResultHandler(nxPatcherConfig.downloadResultOnProgressDelegate,
                        nxPatcherConfig.downloadResultOnCompleteDelegate, nxPatcherConfig.downloadResultOnStopDelegate,
                        nxPatcherConfig.downloadResultOnErrorDelegate);
            }
        }

        /// <summary>
        /// Returns nothing here; what the native side reports afterwards reaches the handler
        /// components on go.
        /// </summary>
        public void StartDownload()
        {
            nxPatcherPlugin.CallStatic("startDownload");
        }

        public void ResumeDownload()
        {
            nxPatcherPlugin.CallStatic("resumeDownload");
        }

        public void StopDownload()
        {
            nxPatcherPlugin.CallStatic("stopDownload");
        }

        public void RemoveAllPatch()
        {
            nxPatcherPlugin.CallStatic("removeAllPatch");
        }

        public void CheckVersion()
        {
            nxPatcherPlugin.CallStatic("checkVersion");
        }

        public void MoveToMarket()
        {
            nxPatcherPlugin.CallStatic("moveToMarket");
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

        public void GetAssetBundle(string fileName)
        {
            // The coroutine runs on this component, so it lives and stops with this object rather
            // than with the common one.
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
        /// Numbers are cast to the enums unchecked. For example, _buildStatus 2 becomes
        /// OPTIONAL_UPDATE, and an unknown number becomes an unnamed enum value.
        /// </summary>
        private static PatchInformation ToPatchInformation(JSONNode node)
        {
            return new PatchInformation
            {
                TotalByte = node[TotalByte].AsLong,
                DownloadedByte = node[DownloadedByte].AsLong,
                TotalFileCount = node[TotalFileCount].AsInt,
                DownloadedFileCount = node[DownloadedFileCount].AsInt,
                BuildStatus = (Status.Build) node[BuildStatus].AsInt,
                PatchStatus = (Status.Patch) node[PatchStatus].AsInt
            };
        }

        /// <summary>
        /// Msg takes the node's string value through the JSON library's implicit conversion.
        /// </summary>
        private static Error ToError(JSONNode node)
        {
            return new Error
            {
                Code = node[Code].AsInt,
                Msg = node[Msg]
            };
        }

        private class CheckVersionResultHandler : MonoBehaviour
        {
            /// <summary>
            /// Static, as in NXPatcheriOS: the component on the named object is not the instance
            /// SetConfig builds.
            /// </summary>
            private static Action<PatchInformation> onResultCallback;
            private static Action<Error> onErrorCallback;

            /// <summary>
            /// Only writes the static fields. Later messages to the component on go then use these
            /// delegates.
            /// </summary>
            public CheckVersionResultHandler(Action<PatchInformation> _onResultCallback, Action<Error> _onErrorCallback)
            {
                onResultCallback = _onResultCallback;
                onErrorCallback = _onErrorCallback;
            }

            public void OnCheckVersionResultOnResult(string info)
            {
                if (null == onResultCallback || null == info)
                {
                    return;
                }

                // For example, {"_totalByte":1024,"_patchStatus":1} gives TotalByte 1024 and
                // PatchStatus UPDATE.
                onResultCallback(ToPatchInformation(JSON.Parse(info)));
            }

            public void OnCheckVersionResultOnError(string error)
            {
                if (null == onErrorCallback || null == error)
                {
                    return;
                }

                onErrorCallback(ToError(JSON.Parse(error)));
            }
        }

        private class DownloadResultHandler : MonoBehaviour
        {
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

            public void OnDownloadResultOnProgress(string patchInfo)
            {
                if (null == onProgressCallback || null == patchInfo)
                {
                    return;
                }

                onProgressCallback(ToPatchInformation(JSON.Parse(patchInfo)));
            }

            /// <summary>
            /// The payload is a JSON object of the downloaded files.
            /// </summary>
            public void OnDownloadResultOnComplete(string files)
            {
                if (null == onCompleteCallback)
                {
                    return;
                }

                Dictionary<string, string> d = new Dictionary<string, string>();
                // The payload is cast to a JSON object, and each value is converted to its string
                // form as it is copied.
                foreach (KeyValuePair<string, JSONNode> keyValuePair in (JSONObject)JSON.Parse(files))
                {
                    d.Add(keyValuePair.Key, keyValuePair.Value);
                }

                onCompleteCallback(d);
            }

            /// <summary>
            /// The message text is not passed on; the stop callback takes no arguments.
            /// </summary>
            public void OnDownloadResultOnStop(string msg)
            {
                if (null == onStopCallback)
                {
                    return;
                }

                onStopCallback();
            }

            /// <summary>
            /// As on iOS, native errors carry no file details, so FilesInfo is null.
            /// </summary>
            public void OnDownloadResultOnError(string error)
            {
                if (null == onErrorCallback || null == error)
                {
                    return;
                }

                // The JSON carries only code and message, so the second argument is always null
                // here.
                onErrorCallback(ToError(JSON.Parse(error)), null);
            }
        }
    }
}
