/// <summary>
/// Episode difficulty levels: none is 0, and normal, hard and master are 1 to 3.
/// </summary>
public enum EPISODEDIFFICULTY
{
    none,
    normal,
    hard,
    master,
}
