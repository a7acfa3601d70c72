namespace Cyletix.Pub
{
	/// <summary>
	/// Number and total size of the files a failed download concerns.
	/// </summary>
	public class FilesInfo
	{
		public int Count { get; set; }
		public long Size { get; set; }
	}
}
