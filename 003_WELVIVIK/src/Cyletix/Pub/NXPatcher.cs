/*
 * Exposes a static entry point to a patch and asset-bundle service by forwarding each public call
 * to one INXPatcher. That INXPatcher is an NXPatcherAndroid component on a GameObject named
 * "NXPatcher", created the first time Instance is read. SetConfig rejects a null config, or one
 * missing any of the six check-version and download callbacks. Only after that check does it keep
 * the component across scene loads, store the config and pass it on. The forwarding methods do not
 * check that a config was set, so calling them first still creates the component and reaches it
 * without one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Cyletix.Pub
{
    /// <summary>
    /// NXPatcher 클래스
    /// </summary>
    public class NXPatcher : MonoBehaviour
    {
        /// <summary>
        /// Holds the last config accepted by SetConfig. It stays null until a call passes
        /// CheckSetDelegate, and a rejected config never replaces it.
        /// </summary>
        private static NXPatcherConfig config;

        /// <summary>
        /// The static constructor runs on first access to instance, so the GameObject is built
        /// lazily and only once.
        /// </summary>
        private static class Nested
        {
            internal static readonly INXPatcher instance;
            static Nested()
            {
                instance = new GameObject("NXPatcher").AddComponent<NXPatcherAndroid>();
            }
        }

        private static INXPatcher Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        public static void SetConfig(NXPatcherConfig nxPatcherConfig)
        {
            if (nxPatcherConfig == null)
            {
                Debug.Log(CommonStrings.MissingConfig);
                return;
            }

            // A failed check logs which callback is missing and leaves both the stored config and
            // the component untouched.
            if (!CheckSetDelegate(nxPatcherConfig))
            {
                return;
            }

            // Keeps the component's GameObject alive across scene changes, so later static calls
            // reach the same object.
            DontDestroyOnLoad(Instance as UnityEngine.Object);
            config = nxPatcherConfig;
            Instance.SetConfig(nxPatcherConfig);
        }

        /// <summary>
        /// config 얻기
        /// </summary>
        /// <returns>NXPatcherConfig</returns>
        public static NXPatcherConfig GetConfig()
        {
            return config;
        }

        /// <summary>
        /// 다운로드 시작 함수
        /// </summary>
        public static void StartDownload()
        {
            Instance.StartDownload();
        }

        /// <summary>
        /// 다운로드 재개 함수
        /// </summary>
        public static void ResumeDownload()
        {
            Instance.ResumeDownload();
        }

        /// <summary>
        /// 다운로드 중지 함수
        /// </summary>
        public static void StopDownload()
        {
            Instance.StopDownload();
        }

        /// <summary>
        /// 다운로드 취소 및 모든 파일 삭제 함수
        /// </summary>
        public static void RemoveAllPatch()
        {
            Instance.RemoveAllPatch();
        }

        /// <summary>
        /// 패치 체크 함수
        /// </summary>
        public static void CheckVersion()
        {
            Instance.CheckVersion();
        }

        /// <summary>
        /// 마켓으로 이동하여 강제 업데이트 함수
        /// </summary>
        public static void MoveToMarket()
        {
            Instance.MoveToMarket();
        }

        [Obsolete("This method is obsolete. Call LoadFromFile or GetAssetBundle instead.")]
        public static AssetBundle LoadAssetBundleFromFile(string fileName)
        {
            return Instance.LoadAssetBundleFromFile(fileName);
        }

        [Obsolete("This method is obsolete. Call LoadFromFile or GetAssetBundle instead.")]
        public static List<AssetBundle> LoadAssetBundleFromFile(List<string> fileNameList)
        {
            return Instance.LoadAssetBundleFromFile(fileNameList);
        }

        /// <summary>
        /// Returns the bundle through the out parameter. GetAssetBundle returns nothing to its
        /// caller.
        /// </summary>
        public static void LoadFromFile(string fileName, out AssetBundle assetBundle)
        {
            Instance.LoadFromFile(fileName, out assetBundle);
        }

        public static void GetAssetBundle(string fileName)
        {
            Instance.GetAssetBundle(fileName);
        }

        public static string GetFilePath(string fileName)
        {
            return Instance.GetFilePath(fileName);
        }

        public static void GetAssetBundleManifest(out AssetBundleManifest assetBundleManifest)
        {
            Instance.GetAssetBundleManifest(out assetBundleManifest);
        }

        private static bool CheckSetDelegate(NXPatcherConfig nxConfig)
        {
            // Checks the six required callbacks in this order and stops at the first null one, so
            // only one missing callback is logged per call. The three GetAssetBundle callbacks are
            // not checked.
            if (nxConfig.GetCheckVersionResultOnResultDelegate() == null)
            {
                Debug.Log(CommonStrings.CheckVersionResultOnResultDelegateIsNull);
                return false;
            }
            if (nxConfig.GetCheckVersionResultOnErrorDelegate() == null)
            {
                Debug.Log(CommonStrings.CheckVersionResultOnErrorDelegateIsNull);
                return false;
            }
            if (nxConfig.GetDownloadResultOnProgressDelegate() == null)
            {
                Debug.Log(CommonStrings.DownloadResultOnProgressDelegateIsNull);
                return false;
            }
            if (nxConfig.GetDownloadResultOnStopDelegate() == null)
            {
                Debug.Log(CommonStrings.DownloadResultOnStopDelegateIsNull);
                return false;
            }
            if (nxConfig.GetDownloadResultOnCompleteDelegate() == null)
            {
                Debug.Log(CommonStrings.DownloadResultOnCompleteDelegateIsNull);
                return false;
            }
            if (nxConfig.GetDownloadResultOnErrorDelegate() == null)
            {
                Debug.Log(CommonStrings.DownloadResultOnErrorDelegateIsNull);
                return false;
            }
            return true;
        }
    }
}
