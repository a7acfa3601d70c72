/*
 * Drives the startup patch check through NXPatcher and records progress in step. Start registers
 * this component's callbacks and settings, then requests a version check. The result either
 * completes the patch or starts a download. Progress callbacks fill downloadPer and
 * downloadStatus, completion sets PatchComplete, and download errors restart the check. Check
 * errors set CheckVersionError, and two specific codes either retry or offer the market.
 */
using Cyletix.Pub;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LFNxPatcher : MonoBehaviour, ICheckVersionResultHandler, IDownloadResultHandler
{
	public enum PatchStep
	{
		Init,
		CheckVersionStart,
		CheckVersionError,
		Download,
		PatchComplete
	}

	/// <summary>
	/// Status codes of the plugin enums that the patch flow checks.
	/// </summary>
	private const Status.Build BuildUpToDate = Status.Build.UP_TO_DATE;

	private const Status.Build BuildOptionalUpdate = Status.Build.OPTIONAL_UPDATE;

	private const Status.Patch PatchUpToDate = Status.Patch.UP_TO_DATE;

	private const Status.Patch PatchSkipped = Status.Patch.SKIPPED;

	private const Status.Patch PatchPaused = Status.Patch.PAUSED;

	/// <summary>
	/// Starts at Init, the enum default, until Start sets CheckVersionStart; the callbacks move it
	/// on to Download, PatchComplete or CheckVersionError.
	/// </summary>
	public PatchStep step;

	/// <summary>
	/// Fraction from 0 to 1, written only by the progress callback.
	/// </summary>
	public float downloadPer;

	public string downloadStatus;

	private void Start()
	{
		NXPatcherConfig config = new NXPatcherConfig();
		// These six delegates route every plugin result back into this component's handlers.
		config.SetCheckVersionResultOnResultDelegate(OnCheckVersionResultOnResult);
		config.SetCheckVersionResultOnErrorDelegate(OnCheckVersionResultOnError);
		config.SetDownloadResultOnProgressDelegate(OnDownloadResultOnProgress);
		config.SetDownloadResultOnCompleteDelegate(OnDownloadResultOnComplete);
		config.SetDownloadResultOnStopDelegate(OnDownloadResultOnStop);
		config.SetDownloadResultOnErrorDelegate(OnDownloadResultOnError);
		config.SetPackageName("com.example.game");
		config.SetAutoMoveToMarket(true);
		config.SetAllowsCellular(true);
		config.SetDownloadCompletedMessage("다운로드가 완료되었습니다.");
		config.SetDownloadContinueMessage("백그라운드에서도 다운로드가 계속됩니다.");
		config.SetDownloadProgressMessage("다운로드 진행 중 {p} 완료");
		// Patch files go under Unity's persistent data path, which persists between runs.
		config.SetFileRoot(Application.persistentDataPath);
		NXPatcher.SetConfig(config);
		NXPatcher.CheckVersion();
		step = PatchStep.CheckVersionStart;
	}

	private IEnumerator LoadMainUISceneCo()
	{
		yield return null;
		TweenAlpha.Begin(base.gameObject, 1f, 0f, 0f);
		LFBGM.FadeOut();
		yield return new WaitForSeconds(1f);
		LFGameManager.Instance.SendFunnel("Early_09_StartLoginEnd");
		LFGameManager.Instance.LoadingManager.LoadMainUIScene();
	}

	public void OnCheckVersionResultOnResult(PatchInformation patchInfo)
	{
		if (patchInfo == null)
		{
			return;
		}
		Debug.Log(string.Format("OnCheckVersionResultOnResult _totalByte: {0}, _downloadedByte: {1}, _totalFileCount: {2}, _downloadedFileCount: {3}, _buildStatus: {4}, _patchStatus: {5}", patchInfo.TotalByte, patchInfo.DownloadedByte, patchInfo.TotalFileCount, patchInfo.DownloadedFileCount, patchInfo.BuildStatus, patchInfo.PatchStatus));
		Status.Build buildStatus = patchInfo.BuildStatus;
		// Builds that are neither up to date nor an optional update return here with step left at
		// CheckVersionStart, and no download starts.
		if (buildStatus != BuildUpToDate && buildStatus != BuildOptionalUpdate)
		{
			return;
		}
		Status.Patch patchStatus = patchInfo.PatchStatus;
		// Up-to-date and skipped patches both finish without downloading.
		if (patchStatus == PatchUpToDate)
		{
			step = PatchStep.PatchComplete;
		}
		else if (patchStatus == PatchSkipped)
		{
			step = PatchStep.PatchComplete;
		}
		else if (patchStatus == PatchPaused)
		{
			// A paused download is resumed without the download-start funnel event; only the final
			// branch sends that event.
			NXPatcher.StartDownload();
			step = PatchStep.Download;
			Debug.LogWarning("NXPatcher.StartDownload() by Paused State");
		}
		else
		{
			LFGameManager.Instance.SendFunnel("Early_02_DataDownloadStart");
			NXPatcher.StartDownload();
			step = PatchStep.Download;
			Debug.LogWarning("NXPatcher.StartDownload()");
		}
	}

	public void OnCheckVersionResultOnError(Error error)
	{
		// The step is set before the code is inspected, so it reads CheckVersionError even while a
		// retry is pending.
		step = PatchStep.CheckVersionError;
		if (error != null)
		{
			string message = string.Format("OnCheckVersionResultOnError _code: {0}, _msg: {1}", error.Code, error.Msg);
			Debug.Log(message);
		}
		// Code 80002 re-runs the version check. Code 80103 shows a storage popup whose OK opens
		// the market. Any other code only leaves the error step.
		switch (error.Code)
		{
		case 80002:
			NXPatcher.CheckVersion();
			break;
		case 80103:
		{
			string content = "Insufficient storage space";
			SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(content, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup, GotoMarket);
			break;
		}
		}
	}

	public void OnDownloadResultOnProgress(PatchInformation patchInfo)
	{
		if (patchInfo == null)
		{
			return;
		}
		// The guard skips the division while nothing has downloaded. Example: 52428800 of
		// 104857600 bytes gives 0.5, and the status text reads 50MByte / 100MByte.
		downloadPer = ((patchInfo.DownloadedByte > 0) ? ((float)patchInfo.DownloadedByte / (float)patchInfo.TotalByte) : 0f);
		// 1048576 is the number of bytes in a mebibyte, and "#,##0" rounds to whole numbers with
		// group separators.
		float downloadedMByte = patchInfo.DownloadedByte / 1048576f;
		float totalMByte = patchInfo.TotalByte / 1048576f;
		downloadStatus = string.Format("Data Download : {0}MByte / {1}MByte ({2} / {3})", downloadedMByte.ToString("#,##0"), totalMByte.ToString("#,##0"), patchInfo.DownloadedFileCount, patchInfo.TotalFileCount);
	}

	public void OnDownloadResultOnComplete(Dictionary<string, string> files)
	{
		foreach (KeyValuePair<string, string> file in files)
		{
			Debug.Log(string.Format("key: {0}, value: {1}", file.Key, file.Value));
		}
		LFGameManager.Instance.SendFunnel("Early_03_DataDownloadEnd");
		step = PatchStep.PatchComplete;
	}

	public void OnDownloadResultOnStop()
	{
		// Stopping only logs and leaves step at Download.
		Debug.Log("OnDownloadResultOnStop...");
	}

	public void OnDownloadResultOnError(Error error, FilesInfo filesInfo)
	{
		if (error != null)
		{
			Debug.Log(string.Format("OnDownloadResultOnError _code: {0}, _msg: {1}", error.Code, error.Msg));
		}
		if (filesInfo != null)
		{
			Debug.Log(string.Format("OnDownloadResultOnError CheckVersion Count: {0}, Size: {1}", filesInfo.Count, filesInfo.Size));
		}
		// Any download failure re-runs the version check.
		NXPatcher.CheckVersion();
	}

	/// <summary>
	/// Matches the popup callback signature and ignores its args.
	/// </summary>
	private void GotoMarket(object[] args)
	{
		NXPatcher.MoveToMarket();
	}
}
