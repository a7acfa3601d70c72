// Stand-in for the Unity engine (UnityEngine.dll): WWW and UnityWebRequest doing real HTTP (HttpClient) and file reads; a request is awaited when its result is first asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
	// One fetch: an http(s) request or a file read, run on the thread pool.
	internal sealed class WebFetch
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

		public byte[] data = new byte[0];
		public string error;
		public long responseCode;
		public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly Task m_task;

		public WebFetch(string url, string method, byte[] body, Dictionary<string, string> requestHeaders, int timeoutSeconds)
		{
			m_task = Task.Run(() => Run(url, method, body, requestHeaders, timeoutSeconds));
		}

		public bool Done => m_task.IsCompleted;

		public void Wait()
		{
			m_task.Wait();
		}

		static string FilePath(string url)
		{
			if (url.StartsWith("jar:", StringComparison.OrdinalIgnoreCase))
				url = url.Substring(4);
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				return Uri.UnescapeDataString(url.Substring(7));
			if (!url.Contains("://"))
				return url;
			return null;
		}

		async Task Run(string url, string method, byte[] body, Dictionary<string, string> requestHeaders, int timeoutSeconds)
		{
			try
			{
				var path = FilePath(url ?? "");
				if (path != null)
				{
					if (File.Exists(path))
					{
						data = File.ReadAllBytes(path);
						responseCode = 200;
					}
					else
						error = "Cannot connect to destination host";
					return;
				}
				var request = new HttpRequestMessage(new HttpMethod(method), url);
				if (body != null)
					request.Content = new ByteArrayContent(body);
				if (requestHeaders != null)
				{
					foreach (var h in requestHeaders)
					{
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
						{
							if (request.Content == null)
								request.Content = new ByteArrayContent(new byte[0]);
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				// A timeout of zero or less becomes 60 seconds here, whereas in Unity a
				// UnityWebRequest timeout of 0 means no timeout is applied.
				using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60)))
				using (var response = await s_client.SendAsync(request, cts.Token).ConfigureAwait(false))
				{
					responseCode = (long)response.StatusCode;
					data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					headers["STATUS"] = "HTTP/" + response.Version + " " + responseCode + " " + response.ReasonPhrase;
					foreach (var h in response.Headers)
						headers[h.Key] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers)
						headers[h.Key] = string.Join(", ", h.Value);
					if (responseCode >= 400)
						error = responseCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception ex)
			{
				error = ex is TaskCanceledException ? "Request timeout" : ex.GetBaseException().Message;
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebFetch m_fetch;
		readonly string m_url;
		AssetBundle m_bundle;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_url = url;
			m_fetch = new WebFetch(url, postData == null ? "GET" : "POST", postData, headers, 0);
		}

		public string url => m_url;
		public bool isDone => Finish();
		public float progress => isDone ? 1f : 0f;
		public float uploadProgress => isDone ? 1f : 0f;
		public override bool keepWaiting => !isDone;

		// The frame loop runs far faster than a wall clock; the request is awaited here so frame-time timeouts stay meaningful.
		bool Finish()
		{
			m_fetch.Wait();
			return true;
		}

		public string error
		{
			get
			{
				Finish();
				return m_fetch.error;
			}
		}

		public byte[] bytes
		{
			get
			{
				Finish();
				return m_fetch.data;
			}
		}

		public string text => Encoding.UTF8.GetString(bytes);

		public Dictionary<string, string> responseHeaders
		{
			get
			{
				Finish();
				return m_fetch.headers;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_bundle == null && error == null)
					m_bundle = AssetBundle.FromBytes(bytes, Path.GetFileName(m_url));
				return m_bundle;
			}
		}

		public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
		public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");

		public void Dispose()
		{
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_data;

		public byte[] data => m_data;
		public string text => m_data == null ? null : Encoding.UTF8.GetString(m_data);
		public bool isDone => m_data != null;

		public void Dispose()
		{
		}
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
		public static string GetContent(UnityWebRequest www) => www.downloadHandler?.text;
	}

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		internal string m_url;

		/// <summary>
		/// The crc argument is ignored here, while Unity checks a nonzero CRC against the
		/// downloaded bundle.
		/// </summary>
		public DownloadHandlerAssetBundle(string url, uint crc)
		{
			m_url = url;
		}

		public AssetBundle assetBundle => m_data == null ? null : AssetBundle.FromBytes(m_data, Path.GetFileName(m_url));

		public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
	}

	public class UploadHandler : IDisposable
	{
		internal byte[] m_data;

		public byte[] data => m_data;
		public string contentType { get; set; }

		public void Dispose()
		{
		}
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data)
		{
			m_data = data;
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }

		internal override void Poll()
		{
			if (webRequest.isDone)
				Complete();
		}
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";
		public const string kHttpVerbPUT = "PUT";
		public const string kHttpVerbDELETE = "DELETE";

		readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
		WebFetch m_fetch;
		bool m_aborted;

		public UnityWebRequest()
		{
		}

		public UnityWebRequest(string url) : this(url, kHttpVerbGET)
		{
		}

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
		{
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public string method { get; set; } = kHttpVerbGET;
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
		public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);

		public static UnityWebRequest Post(string uri, string postData)
		{
			var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? ""))));
			request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
			return request;
		}

		public static UnityWebRequest Put(string uri, string bodyData) => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData ?? "")));
		public static UnityWebRequest Put(string uri, byte[] bodyData) => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));

		public static UnityWebRequest GetAssetBundle(string uri) => GetAssetBundle(uri, 0u);
		public static UnityWebRequest GetAssetBundle(string uri, uint crc) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, crc), null);
		/// <summary>
		/// The version and hash arguments are dropped, so no bundle cache is consulted as it would
		/// be in Unity.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) => GetAssetBundle(uri, crc);
		public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc) => GetAssetBundle(uri, crc);

		public void SetRequestHeader(string name, string value)
		{
			m_headers[name] = value;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var body = uploadHandler?.data;
			if (body != null && uploadHandler.contentType != null && !m_headers.ContainsKey("Content-Type"))
				m_headers["Content-Type"] = uploadHandler.contentType;
			m_fetch = new WebFetch(url, method, body, m_headers, timeout);
			return new UnityWebRequestAsyncOperation { webRequest = this };
		}

		public AsyncOperation Send() => SendWebRequest();

		bool Finish()
		{
			if (m_fetch == null)
				return false;
			m_fetch.Wait();
			if (downloadHandler != null && downloadHandler.m_data == null)
				downloadHandler.m_data = m_fetch.data;
			return true;
		}

		/// <summary>
		/// Unlike Unity, where isDone returns without waiting, this blocks until the fetch ends
		/// once SendWebRequest has run.
		/// </summary>
		public bool isDone => m_aborted || Finish();
		public bool isNetworkError => m_aborted || (Finish() && m_fetch.responseCode == 0 && m_fetch.error != null);
		public string error => m_aborted ? "Request aborted" : Finish() ? m_fetch.error : null;
		public long responseCode => Finish() ? m_fetch.responseCode : 0;
		public ulong downloadedBytes => Finish() ? (ulong)m_fetch.data.Length : 0;
		public float uploadProgress => isDone ? 1f : 0f;

		/// <summary>
		/// Only a flag is set: the HTTP request already started keeps running, unlike Unity's
		/// Abort, which stops the transfer.
		/// </summary>
		public void Abort()
		{
			m_aborted = true;
		}

		public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
		public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");

		public void Dispose()
		{
		}
	}
}
