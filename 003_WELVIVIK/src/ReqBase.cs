/// <summary>
/// Empty base type that LFAPIRequest.SendRequest accepts as a request.
/// </summary>
public class ReqBase
{

}
