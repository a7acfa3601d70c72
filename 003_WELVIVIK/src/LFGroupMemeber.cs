/// <summary>
/// Mutable member record that LFGroupData creates, reuses and updates in place.
/// </summary>
public class LFGroupMemeber
{
	public string userIdx;

	public string userNickName;

	public bool isMine;

	public bool isMaster;

	public int userScore;

	public int userIcon;
}
