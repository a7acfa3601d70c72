namespace Cyletix.Pub
{
	/// <summary>
	/// Sizes, counts and statuses of one version check or download progress report.
	/// </summary>
	public class PatchInformation
	{
		public long TotalByte { get; set; }
		public long DownloadedByte { get; set; }
		public int TotalFileCount { get; set; }
		public int DownloadedFileCount { get; set; }
		public Status.Build BuildStatus { get; set; }
		public Status.Patch PatchStatus { get; set; }
	}
}
