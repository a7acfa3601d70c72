/// <summary>
/// An inventory item taken into a match: how many the user holds and whether it is equipped.
/// </summary>
public class LFInGameItemInfo
{
	public string code;
	public int count;
	public bool isequip;
}
