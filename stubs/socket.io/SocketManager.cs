// Stand-in for the socket.io Unity client's SocketManager: the library-wide settings the game sets.
namespace socket.io
{
	public class SocketManager : MonoSingleton<SocketManager>
	{
		/// <summary>Connect timeout in milliseconds. Sockets here connect in-process on the next frame, so it is only kept.</summary>
		public int TimeOut = 30000;
	}

	/// <summary>Events the client raises itself, as opposed to the events a server emits.</summary>
	public enum SystemEvents
	{
		connect,
		disconnect,
		reconnect,
		reconnecting,
	}
}
