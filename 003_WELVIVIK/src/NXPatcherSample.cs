/*
 * Demonstrates the NXPatcher flow from a MonoBehaviour that is also the target of every callback.
 * Start resets the UI state and registers the callbacks and options, then calls SetConfig. It then
 * queries a file path and the bundle manifest, loads "scenes" through an out parameter and
 * requests "knight" through GetAssetBundle. OnGUI shows or hides buttons according to three flags
 * set by the callbacks: a version check enables StartDownload, and progress reports switch the
 * screen to StopDownload. Completion, stop or error clear both flags, so another CheckVersion is
 * needed before starting again.
 */
using UnityEngine;
using Cyletix.Pub;
using System.Collections.Generic;
using System;

public class NXPatcherSample : MonoBehaviour, ICheckVersionResultHandler, IDownloadResultHandler, IGetAssetBundleResultHandler
{
    private string buildStatus;
    private string patchStatus;
    private string patchInformation;
    /// <summary>
    /// Despite the name, holds the downloaded fraction from 0 to 1 that drives the slider, not a
    /// byte count.
    /// </summary>
    private float  downloadedByte;

    /// <summary>
    /// isPaused shows ResumeDownload, and isDownloading replaces the check, start and remove
    /// buttons with StopDownload. isVersionChecked shows StartDownload and is cleared whenever a
    /// download ends.
    /// </summary>
    bool isPaused;
    bool isDownloading;
    bool isVersionChecked;

    public AssetBundle totalAssetBundle;

    void Start()
    {
        Init();

        // These six callbacks are the ones NXPatcher.SetConfig requires; leaving any out makes it
        // log and ignore the whole config.
        NXPatcherConfig nxPatcherConfig = new NXPatcherConfig();
        nxPatcherConfig.SetCheckVersionResultOnResultDelegate(OnCheckVersionResultOnResult);
        nxPatcherConfig.SetCheckVersionResultOnErrorDelegate(OnCheckVersionResultOnError);
        nxPatcherConfig.SetDownloadResultOnProgressDelegate(OnDownloadResultOnProgress);
        nxPatcherConfig.SetDownloadResultOnCompleteDelegate(OnDownloadResultOnComplete);
        nxPatcherConfig.SetDownloadResultOnStopDelegate(OnDownloadResultOnStop);
        nxPatcherConfig.SetDownloadResultOnErrorDelegate(OnDownloadResultOnError);

        // These three are not among the callbacks SetConfig checks.
        nxPatcherConfig.SetGetAssetBundleResultOnProgressDelegate(OnGetAssetBundleResultOnProgress);
        nxPatcherConfig.SetGetAssetBundleResultOnErrorDelegate(OnGetAssetBundleResultOnError);
        nxPatcherConfig.SetGetAssetBundleResultOnCompleteDelegate(OnGetAssetBundleResultOnComplete);

        nxPatcherConfig.SetAppId("YOUR_APP_ID");
        nxPatcherConfig.SetPackageName("com.cyletix.test.game");

        nxPatcherConfig.SetAutoMoveToMarket(true);

        // Option
        nxPatcherConfig.SetDebugMode(true);
        nxPatcherConfig.SetAllowsCellular(false);
        nxPatcherConfig.SetDownloadCompletedMessage("다운로드가 완료되었습니다.");
        nxPatcherConfig.SetDownloadContinueMessage("백그라운드에서도 다운로드가 계속됩니다.");
        nxPatcherConfig.SetDownloadProgressMessage("다운로드 진행 중 {p} 완료");

        // Set configuration
        NXPatcher.SetConfig(nxPatcherConfig);

        // get the file path of assetbundle in app.
        Debug.Log("GetFilePath: " + NXPatcher.GetFilePath("total"));

        // get the assetbundle manifest.
        AssetBundleManifest manifest;
        // The null check covers the case where no manifest comes back.
        NXPatcher.GetAssetBundleManifest(out manifest);
        if (manifest != null)
        {
            string[] bundles = manifest.GetAllAssetBundles();
            foreach (string assetBundleName in bundles)
            {
                Debug.Log("assetBundleName: " + assetBundleName);
            }
        }

        AssetBundle scenes;
        NXPatcher.LoadFromFile("scenes", out scenes);
        if (scenes != null)
        {
            Debug.Log("scenes.Length: " + scenes.GetAllAssetNames().Length);
            // Unload(true) also destroys objects loaded from the bundle; only asset names were
            // read here.
            scenes.Unload(true);
        }

        // GetAssetBundle in OnGetAssetBundleResult delegate.
        NXPatcher.GetAssetBundle("knight");
    }

    void Update()
    {
        // In Unity the Android back button also reports as Escape, so back quits the sample.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Stops an active download when this object goes away. The patcher's component is kept across
    /// scenes and is not destroyed along with this one.
    /// </summary>
    private void OnDestroy()
    {
        if (isDownloading)
        {
            NXPatcher.StopDownload();
            isDownloading = false;
        }
    }

    private void OnGUI()
    {
        GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
        GUIStyle textAreaStyle = new GUIStyle(GUI.skin.textArea);

        // Font sizes scale with the screen: at 1000 pixels high, buttons use 30 and text areas 20.
        buttonStyle.fontSize = (int)((float)Screen.height * 0.03f);
        textAreaStyle.fontSize = (int)((float)Screen.height * 0.02f);

        // Clearing isVersionChecked on stop forces a new CheckVersion before StartDownload can
        // appear again.
        if (isDownloading)
        {
            // Rows are Screen.height / 10 tall, and row n sits at y = 40 + n * (Screen.height /
            // 10) + n * 10. At 1000 pixels, StopDownload in row 3 is at 40 + 300 + 30 = 370.
            if (GUI.Button(new Rect(20, 40 + ((Screen.height / 10) * 3) + 30, Screen.width * 0.8f, Screen.height / 10), "StopDownload", buttonStyle))
            {
                NXPatcher.StopDownload();
                isDownloading = false;
                isVersionChecked = false;
            }
        } else
        {
            if (GUI.Button(new Rect(20, 40, Screen.width * 0.8f, Screen.height / 10), "CheckVersion", buttonStyle))
            {
                NXPatcher.CheckVersion();
            }

            if (GUI.Button(new Rect(20, 40 + ((Screen.height / 10) * 4) + 40, Screen.width * 0.8f, Screen.height / 10), "RemoveAllPatch", buttonStyle))
            {
                NXPatcher.RemoveAllPatch();
            }

            if (isVersionChecked)
            {
                if (GUI.Button(new Rect(20, 40 + ((Screen.height / 10) * 1) + 10, Screen.width * 0.8f, Screen.height / 10), "StartDownload", buttonStyle))
                {
                    NXPatcher.StartDownload();
                }

                if (isPaused)
                {
                    if (GUI.Button(new Rect(20, 40 + ((Screen.height / 10) * 2) + 20, Screen.width * 0.8f, Screen.height / 10), "ResumeDownload", buttonStyle))
                    {
                        NXPatcher.ResumeDownload();
                    }
                }
            }
        }

        if (GUI.Button(new Rect(20, 40 + ((Screen.height / 10) * 5) + 50, Screen.width * 0.8f, Screen.height / 10), "GoToMarket", buttonStyle))
        {
            NXPatcher.MoveToMarket();
        }

        GUI.TextArea(new Rect(20, 40 + ((Screen.height / 10) * 6) + 60, Screen.width * 0.95f, Screen.height / 10), buildStatus, textAreaStyle);
        GUI.TextArea(new Rect(20, 40 + ((Screen.height / 10) * 7) + 70, Screen.width * 0.95f, Screen.height / 10), patchStatus, textAreaStyle);
        GUI.TextArea(new Rect(20, 40 + ((Screen.height / 10) * 8) + 80, Screen.width * 0.95f, Screen.height / 10), patchInformation, textAreaStyle);
        // The slider sits at row 9 without the 40-pixel margin, at 9 * (Screen.height / 10) + 60.
        // Its returned value is discarded, so it only displays downloadedByte.
        GUI.HorizontalSlider(new Rect(20, ((Screen.height / 10) * 9) + 60, Screen.width * 0.95f, 20), downloadedByte, 0, 1);
    }

    private void Init()
    {
        buildStatus = string.Format("Build Status: Unknown");
        patchStatus = string.Format("Patch Status: Unknown");
        patchInformation = string.Format("Patch Information: Unknown");

        downloadedByte = 0;

        isPaused = false;
        isDownloading = false;
        isVersionChecked = false;

        totalAssetBundle = null;
    }

    private void SetPatchInformation(PatchInformation patchInfo)
    {
        buildStatus = string.Format("Build Status: {0}", patchInfo.BuildStatus.ToString());
        patchStatus = string.Format("Patch Status: {0}", patchInfo.PatchStatus.ToString());
        // The "#,##0" format groups thousands, so 1234567 bytes shows as 1,234,567, with the
        // separator taken from the current culture.
        patchInformation = string.Format("Patch Information:\n{0}Byte / {1}Byte ({2} / {3})",
                                          patchInfo.DownloadedByte.ToString("#,##0"),
                                          patchInfo.TotalByte.ToString("#,##0"),
                                          patchInfo.DownloadedFileCount,
                                          patchInfo.TotalFileCount);
    }

    private void SetErrorInformation(Error error)
    {
        buildStatus = String.Format("Build Status: Error");
        patchStatus = String.Format("Patch Status: Error");
        // Shows the error message followed by its code in parentheses.
        patchInformation = String.Format("{0}({1})", error.Msg, error.Code);
    }

    public void OnCheckVersionResultOnResult(PatchInformation info)
    {
        if (info != null)
        {
            Debug.Log(string.Format("_totalByte: {0}, _downloadedByte: {1}, _totalFileCount: {2}, _downloadedFileCount: {3}, _buildStatus: {4}, _patchStatus: {5}",
                                                            info.TotalByte,
                                                            info.DownloadedByte,
                                                            info.TotalFileCount,
                                                            info.DownloadedFileCount,
                                                            info.BuildStatus,
                                                            info.PatchStatus));
        }

        // A paused patch shows ResumeDownload once isVersionChecked is set below.
        if (info.PatchStatus == Status.Patch.PAUSED)
        {
            isPaused = true;
        } else
        {
            isPaused = false;
        }

        // Only a positive count updates the slider, so a result with nothing downloaded keeps the
        // earlier fraction. For example, 250 of 1000 bytes gives 0.25.
        if (info.DownloadedByte > 0)
        {
            downloadedByte = (float)info.DownloadedByte / (float)info.TotalByte;
        }

        // A check result means no download is running and makes StartDownload visible.
        isDownloading = false;
        isVersionChecked = true;

        SetPatchInformation(info);
    }

    public void OnCheckVersionResultOnError(Error error)
    {
        if (error != null)
        {
            Debug.Log(string.Format("_code: {0}, _msg: {1}",
                                    error.Code,
                                    error.Msg));
        }

        isDownloading = false;
        isVersionChecked = false;

        SetErrorInformation(error);
    }

    public void OnDownloadResultOnProgress(PatchInformation patchInfo)
    {
        if (patchInfo != null)
        {
            Debug.Log(string.Format("_totalByte: {0}, _downloadedByte: {1}, _totalFileCount: {2}, _downloadedFileCount: {3}, _buildStatus: {4}, _patchStatus: {5}",
                                                            patchInfo.TotalByte,
                                                            patchInfo.DownloadedByte,
                                                            patchInfo.TotalFileCount,
                                                            patchInfo.DownloadedFileCount,
                                                            patchInfo.BuildStatus,
                                                            patchInfo.PatchStatus));
        }

        if (patchInfo.PatchStatus == Status.Patch.PAUSED)
        {
            isPaused = true;
        }
        else
        {
            isPaused = false;
        }

        if (patchInfo.DownloadedByte > 0)
        {
            downloadedByte = (float)patchInfo.DownloadedByte / (float)patchInfo.TotalByte;
        }

        // Progress reports are what switch the GUI into its downloading state; the StartDownload
        // button itself changes no flag.
        isDownloading = true;
        isVersionChecked = true;

        SetPatchInformation(patchInfo);
    }

    public void OnDownloadResultOnComplete(Dictionary<string, string> files)
    {
        // Completion resets both flags so the next start goes through CheckVersion again. The
        // status texts keep their last progress values, and each file entry is only logged.
        isDownloading = false;
        isVersionChecked = false;
        foreach(var file in files)
        {
            Debug.Log(string.Format("key: {0}, value: {1}", file.Key, file.Value));
        }
    }

    public void OnDownloadResultOnStop()
    {
        Debug.Log("OnDownloadResultOnStop...");
        // Stopping clears the same flags as completion but leaves the status texts and slider as
        // they were.
        isDownloading = false;
        isVersionChecked = false;
    }

    public void OnDownloadResultOnError(Error error, FilesInfo filesInfo)
    {
        if (error != null)
        {
            Debug.Log(string.Format("_code: {0}, _msg: {1}",
                                    error.Code,
                                    error.Msg));
        }

        if (filesInfo != null)
        {
            Debug.Log(string.Format("_count: {0}, _size: {1}",
                                    filesInfo.Count,
                                    filesInfo.Size));
        }

        // A download error resets the flags like a stop and replaces all three status strings with
        // the error.
        isDownloading = false;
        isVersionChecked = false;

        SetErrorInformation(error);
    }

    /// <summary>
    /// The asset-bundle callbacks only log and change no GUI state.
    /// </summary>
    public void OnGetAssetBundleResultOnProgress(AssetBundleInformation assetBundleInformation)
    {
        Debug.Log(string.Format("LoadProgress: {0}, LoadedBytes: {1}, TotalBytes: {2}",
                                assetBundleInformation.LoadProgress,
                                assetBundleInformation.LoadedBytes,
                                assetBundleInformation.TotalBytes));
    }

    public void OnGetAssetBundleResultOnError(Error error)
    {
        Debug.Log(string.Format("Code({0}), Msg({1})", error.Code, error.Msg));
    }

    public void OnGetAssetBundleResultOnComplete(AssetBundle assetBundle)
    {
        if (assetBundle != null)
        {
            Debug.Log(string.Format("assetBundle.GetAllAssetNames().Length: {0}", assetBundle.GetAllAssetNames().Length));
        } else
        {
            Debug.Log("assetBundle is null.");
        }
    }
}
