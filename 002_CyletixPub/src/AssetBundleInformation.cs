namespace Cyletix.Pub
{
	/// <summary>
	/// Progress of one GetAssetBundle load: LoadProgress runs from 0 to 1.
	/// </summary>
	public class AssetBundleInformation
	{
		public float LoadProgress { get; set; }
		public long LoadedBytes { get; set; }
		public long TotalBytes { get; set; }
	}
}
