/*
 * Error code and message reported by a failed native patcher call.
 */
namespace Cyletix.Pub
{
	public class Error
	{
		public int Code { get; set; }
		public string Msg { get; set; }
	}
}
