/// <summary>
/// Progress of a mission as the server reports it in EventMission.Status.
/// </summary>
public class LFMissionData
{
	public enum Status
	{
		None,
		Progress,
		Able,
		Complete
	}
}
