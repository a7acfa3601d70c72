/*
 * Runs the start screen. On first launch it waits, one step after another, for the Tapjoy
 * connection, the asset patcher, the server setup and the master data, then starts the login. On
 * later loads it logs in again after a logout, or else shows the tap prompt at once. DoneLogin
 * connects the socket and preloads resources before enabling the tap prompt. A tap then fades the
 * screen and loads the main UI scene, only once per load. The static firstStart flag outlives
 * scene reloads and picks which path runs.
 */
using socket.io;
using System;
using System.Collections;
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;
using com.cyletix.mpub;
using IO.Swagger.V2.Models;

public class LFStartScene : MonoBehaviour
{
    /// <summary>
    /// Static, so after the first full startup later loads of this scene skip the Tapjoy, patch and
    /// master-data steps.
    /// </summary>
    private static bool firstStart = false;
    public GameObject tapImg;

    public UILabel statusLabel;

    public UILabel versionLabel;
    /// <summary>
    /// OnClick ignores taps until this is set, which happens when the tap prompt is shown.
    /// </summary>
    private bool isPreLoadComplete = false;
    /// <summary>
    /// Stops a second tap from starting the scene transition again.
    /// </summary>
    private bool isLoadNextScene = false;

    public GameObject patchRoot;
    public UIProgressBar patchProgressBar;
    public UILabel patchProgressPercentLabel;
    public UILabel patchProgressLabel;

    public AudioSource startBGM;

    /// <summary>
    /// Created only on first launch; Update polls it for download progress.
    /// </summary>
    private LFNxPatcher assetPacther;
    void Awake()
    {
        if (!firstStart)
          LFGameManager.Instance.InitResolution();
    }

    void Start()
    {
        bool mute = LFGameManager.Instance.GetBGMStatus();
        startBGM.volume = mute ? 1 : 0;

        LFBGM.Init();
        patchRoot.SetActive(false);
        
        tapImg.SetActive(false);

        string trailVersionPostFix = string.Empty;
        versionLabel.text = string.Format("Version : {0}{1}", Application.version, trailVersionPostFix);

        if (!firstStart && NXAds.instance != null)
        {
            NXAds.instance.trackingEvent("01_AppLaunch");
        }

        StartCoroutine(StartLogin());

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        PhotonNetwork.networkingPeer.DisconnectTimeout = 10000;
        PhotonNetwork.BackgroundTimeout = 10f;
        UnityEngine.Debug.Log("Photon Timeout Config" + PhotonNetwork.networkingPeer.DisconnectTimeout + ":" + PhotonNetwork.BackgroundTimeout);

    }
    private IEnumerator StartLogin()
    {
        if (!firstStart)
        {
            LFGameManager.Instance.toyManager.ConnectTabjoy();
            statusLabel.text = "Connect tapjoy...";
            while (!LFGameManager.Instance.toyManager.connetTabjoy) yield return null;

            // The patcher is added once, and the loop below waits until it reports PatchComplete.
            if(assetPacther == null)
            {
                this.assetPacther = this.gameObject.AddComponent<LFNxPatcher>();

                statusLabel.text = "Check Version...";
            }

            while (assetPacther.step != LFNxPatcher.PatchStep.PatchComplete) yield return null;

            // Each wait ends before the next step begins, so server setup comes before master-data
            // loading and login.
            yield return StartCoroutine(LFGameManager.ServerManager.SetServer());

            LFGameManager.Instance.LoadMasterData(null);
            while (!LFMasterData.Instance.isLoaded) yield return null;

            LFGameManager.Instance.ProcessCyletixLogin();
            statusLabel.text = "Connect Server...";
            // Set before the login finishes, so a later load of this scene takes the logout or
            // direct-tap path.
            firstStart = true;
        }
        else if(LFGameManager.Instance.isLogout)
        {
            LFGameManager.Instance.ProcessCyletixLogin();
            statusLabel.text = "Connect Server...";
        }
        else
        {
            // Already logged in and preloaded, so the tap prompt is enabled at once.
            this.tapImg.SetActive(true);
            isPreLoadComplete = true;
            statusLabel.gameObject.SetActive(false);
        }

        patchRoot.SetActive(false);
    }
    void Update()
    {
        // Progress is shown only during the Download step; UpdatePatchInfo makes patchRoot visible
        // on its first call.
        if (assetPacther != null && assetPacther.step == LFNxPatcher.PatchStep.Download)
            UpdatePatchInfo(this.assetPacther.downloadPer, this.assetPacther.downloadStatus);
    }

    public IEnumerator DoneLogin()
    {
        MonoSingleton<LFSocketManager>.Instance.Connect();
        yield return null;

        // Reset so taps are ignored while PreLoadData runs.
        isPreLoadComplete = false;
        StartCoroutine(PreLoadData());
        
        Singleton<LFUserData>.Instance.LoadTutorial(LFTutorialManager.Instance.LoadTutorialStep);
    }

    IEnumerator PreLoadData()
    {
        patchRoot.SetActive(false);
       
        statusLabel.text = "Resource Load...";

        // Resource preloading starts only once master data has loaded.
        while (!LFMasterData.Instance.isLoaded)
            yield return null;

        if(LFDataManager.systemInfo.useAssetBundles)
            yield return StartCoroutine(LFGameManager.Resource.PreLoadStartScene());

        tapImg.SetActive(true);
        LFGameManager.Instance.SendFunnel("Early_09_StartLoading");
        isPreLoadComplete = true;

        statusLabel.gameObject.SetActive(false);
    }

    IEnumerator LoadMainUISceneCo()
    {
        yield return null;
        TweenAlpha.Begin(this.gameObject, 1.0f, 0.0f);
        LFBGM.FadeOut();
        // Waits out the one-second alpha fade before switching scenes.
        yield return new WaitForSeconds(1.0f);
        LFGameManager.Instance.SendFunnel("Early_10_StartLoginEnd");

        LFGameManager.Instance.LoadingManager.LoadMainUIScene();
    }

    public void UpdatePatchInfo(float percentage, string strPatchProgress)
    {
        if (patchRoot.activeInHierarchy == false)
            patchRoot.SetActive(true);

        patchProgressBar.value = percentage;
        // For example 0.456 becomes RoundToInt(45.6) = 46, shown as "46%".
        patchProgressPercentLabel.text = string.Format("{0}%", Mathf.RoundToInt(percentage * 100));
        statusLabel.text = "Download Data...";
        this.patchProgressLabel.text = strPatchProgress;
    }

    void OnClick()
    {
        // On first launch a tap also needs the patch complete and the socket connected; after a
        // logout only the socket is checked.
        if (!firstStart)
        {
            if (assetPacther == null)
                return;
            if (assetPacther != null && assetPacther.step != LFNxPatcher.PatchStep.PatchComplete)
                return;
            if (!socket.io.MonoSingleton<LFSocketManager>.Instance.IsConnected())
                return;
        }
        else if (LFGameManager.Instance.isLogout)
        {
            if (!socket.io.MonoSingleton<LFSocketManager>.Instance.IsConnected())
                return;
        }

        if (isPreLoadComplete == false)
            return;

        if (isLoadNextScene)
            return;

        StartCoroutine(LoadMainUISceneCo());
        // The coroutine yields a frame first, so this flag is set before any later click can be
        // handled.
        isLoadNextScene = true;
        LFGameManager.Instance.isLogout = false;
    }

}
