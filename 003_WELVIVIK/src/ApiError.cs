/// <summary>
/// Holds an error reply's numeric status, its code string and its message text.
/// </summary>
public class ApiError
{
	public int status;
	public string code;
	public string message;
}
