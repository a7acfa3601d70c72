namespace LFDefine
{
	/// <summary>
	/// Values of LFSystemInfo.controltype: with Two, releasing the stick keeps the player moving.
	/// </summary>
	public enum LFControlType
	{
		One,
		Two
	}
}
