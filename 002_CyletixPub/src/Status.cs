namespace Cyletix.Pub
{
	/// <summary>
	/// The native patcher reports these as numbers, so the values are fixed.
	/// </summary>
	public static class Status
	{
		public enum Build
		{
			UP_TO_DATE = 0,
			FORCED_UPDATE = 1,
			OPTIONAL_UPDATE = 2
		}

		/// <summary>
		/// UPDATE means files are to be downloaded; PAUSED, that a download was stopped before it
		/// completed.
		/// </summary>
		public enum Patch
		{
			UP_TO_DATE = 0,
			UPDATE = 1,
			SKIPPED = 2,
			PAUSED = 3
		}
	}
}
