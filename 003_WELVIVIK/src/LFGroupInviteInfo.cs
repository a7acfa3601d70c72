/// <summary>
/// Data record holding a user index string and a float invite time.
/// </summary>
public class LFGroupInviteInfo
{
	public string userIdx;

	public float inviteTime;
}
