// Stand-in for the game's REST server (not served by a registry): an HttpListener on 127.0.0.1 answering the paths the IO.Swagger V2 client calls,
// from in-memory state that the requests change. Replies use the client's envelope {status, code, message, data}; errors are 400/404 with a code of LFAPIRESULTDEFINE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
	// Result codes of the game's LFAPIRESULTDEFINE.
	public const int SUCCESS = 10000, USER_NOT_EXIST = 10001, COSTUME_NOT_EXIST = 10003;
	public const int REGISTER_GUEST_NO_NICKNAME_ERROR = 11001, REGISTER_GUEST_DUPLICATED_NICK = 11002, REGISTER_GUEST_NICKNAME_LENGTH_NOT_SUIT = 11003;
	public const int FRIENDS_ERROR_DOES_NOT_HAVE_RECOMMENDABLE_USERS = 13001, FRIENDS_DO_NOT_MYSELF = 13002, ALREADY_FRIEND = 13003, REQUEST_FRIEND_ALREADY_SENDED = 13004;
	public const int PURCHASE_ERROR_ITEM_NOT_EXISTS = 14101, PURCHASE_ERROR_DOES_NOT_HAVE_ENOUGH_RUBY = 14102;
	public const int ERROR_THERE_IS_NOT_ANY_GIFT = 14601, ERROR_ALREADY_OPEND_GIFT = 14602;
	public const int EQUIP_COSTUME_NOT_EQUIPABLE_COSTUME = 22001, NOT_A_FRIEND = 50002;
	public const int DELETE_REQUEST_FRIEND_HAVE_NOT_REQUEST = 52001, ACCEPT_FRIEND_HAVE_NOT_RECEIVE = 53001, DELETE_ACCEPT_FRIEND_HAVE_NOT_RECEIVE = 54001;
	public const int SYSTEM_ERROR = 90001, SYSTEM_ERROR_VALIDATOR = 90003, SYSTEM_ERROR_EMPTY_RESULT = 90005, INVALID_TOKEN = 90008;

	class Failure : Exception
	{
		public int Status, Code;
		public Failure(int status, int code, string message) : base(message) { Status = status; Code = code; }
	}

	class Request
	{
		public Dictionary<string, string> Path = new Dictionary<string, string>();
		public JObject Body;
		public string Token;
		public int Int(string key) { return int.Parse(Path[key]); }
	}

	class Route
	{
		public string Method;
		public string[] Parts;
		public Func<Request, object> Handle;
		public bool Open;
	}

	readonly HttpListener listener = new HttpListener();
	readonly List<Route> routes = new List<Route>();
	readonly object gate = new object();
	Thread loop;

	public int Port { get; private set; }
	public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

	/// <summary>Port 0 takes a free port; Port tells which.</summary>
	public GameServer(int port = 0)
	{
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		listener.Prefixes.Add(BaseUrl + "/");
		AddRoutes();
		StartSeason(Now.AddDays(-MasterValues.SeasonDays));
		StartSeason(Now);
	}

	public GameServer Start()
	{
		listener.Start();
		loop = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
		loop.Start();
		return this;
	}

	public void Stop()
	{
		if (listener.IsListening)
			listener.Stop();
		listener.Close();
	}

	void On(string method, string template, Func<Request, object> handle, bool open = false)
	{
		routes.Add(new Route { Method = method, Parts = template.Trim('/').Split('/'), Handle = handle, Open = open });
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (HttpListenerException) { return; }
			catch (ObjectDisposedException) { return; }
			catch (InvalidOperationException) { return; }
			ThreadPool.QueueUserWorkItem(_ => Answer(context));
		}
	}

	void Answer(HttpListenerContext context)
	{
		int status = 200;
		object reply;
		try
		{
			lock (gate)
				reply = new { status = 200, code = SUCCESS, message = "success", data = Dispatch(context.Request) };
		}
		catch (Failure f)
		{
			status = f.Status;
			reply = new { status = f.Status, code = f.Code.ToString(), message = f.Message };
		}
		catch (Exception e)
		{
			status = 500;
			reply = new { status = 500, code = SYSTEM_ERROR.ToString(), message = e.Message };
		}
		byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
		try
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
		catch (ObjectDisposedException) { }	// stopped while answering: the caller is gone
		catch (HttpListenerException) { }
		catch (InvalidOperationException) { }	// the stopped listener has already closed the response
	}

	object Dispatch(HttpListenerRequest http)
	{
		string[] parts = http.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
		foreach (Route route in routes)
		{
			if (route.Method != http.HttpMethod || route.Parts.Length != parts.Length)
				continue;
			var request = new Request();
			bool match = true;
			for (int i = 0; i < parts.Length && match; i++)
			{
				if (route.Parts[i].StartsWith("{"))
					request.Path[route.Parts[i].Trim('{', '}')] = parts[i];
				else
					match = route.Parts[i] == parts[i];
			}
			if (!match)
				continue;
			using (var reader = new StreamReader(http.InputStream, Encoding.UTF8))
			{
				string text = reader.ReadToEnd();
				request.Body = text.Length > 0 ? JObject.Parse(text) : new JObject();
			}
			request.Token = http.Headers["Authorization"];
			if (!route.Open && (request.Token == null || !accountsByToken.ContainsKey(request.Token)))
				throw new Failure(400, INVALID_TOKEN, "invalid token");
			return route.Handle(request);
		}
		throw new Failure(404, SYSTEM_ERROR_EMPTY_RESULT, "no such path: " + http.HttpMethod + " " + http.Url.AbsolutePath);
	}
}
