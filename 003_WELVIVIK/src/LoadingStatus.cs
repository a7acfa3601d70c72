/// <summary>
/// Download and loading stages from notStart at 0 to done at 11, including failure and timeOut
/// stages in between.
/// </summary>
public enum LoadingStatus
{
	notStart,
	startDownloadFileList,
    failDownloadFileList,
	uncompletedDownload,
	completeDownload,
	noNeedDownload,
	startDownloadFile,
	failDownloadFile,
	failWriteFile,
	readyForRead,
	timeOut,
	done,
}
