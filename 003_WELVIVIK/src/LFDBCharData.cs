/// <summary>
/// Holds one character record's codes, name and two integer values.
/// </summary>
public class LFDBCharData
{
    public LFDBCharData()
    {
    }
    public string charcode;
    public string name;
    public string skinskillcode;
    public int value_01;
    public int value_02;
}
