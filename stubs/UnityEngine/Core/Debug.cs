// Stand-in for the Unity engine (UnityEngine.dll): Debug (log to standard output) and Application (paths under the data folder named by WELVIVIK_DATA).
using System;
using System.IO;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{

		/// <summary>
		/// The context argument is ignored, whereas Unity uses it to pick out the object in the
		/// editor; every message goes to standard output and then to logMessageReceived.
		/// </summary>
		static void Write(LogType type, object message, Object context = null)
		{
			string text = message is Exception ex ? ex.ToString() : message?.ToString() ?? "Null";
			string prefix = type == LogType.Log ? "" : type + ": ";
			lock (typeof(Debug))
				Console.Out.WriteLine(prefix + text);
			Application.Report(text, type == LogType.Exception && message is Exception e2 ? e2.StackTrace : "", type);
		}

		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message, context);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, context);
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message, context);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception);
		public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception, context);

		public static void Assert(bool condition)
		{
			if (!condition)
				Write(LogType.Assert, "Assertion failed");
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
				Write(LogType.Assert, message);
		}

		public static void Assert(bool condition, string message)
		{
			if (!condition)
				Write(LogType.Assert, message);
		}

		public static void Assert(bool condition, object message, Object context)
		{
			if (!condition)
				Write(LogType.Assert, message, context);
		}

		/// <summary>
		/// The drawing methods and Break do nothing here, whereas Unity draws the lines in the
		/// scene view and Break pauses the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
		public static void Break() { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17,
		WSAPlayerX86 = 18,
		WSAPlayerX64 = 19,
		WSAPlayerARM = 20
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
		Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = 18
	}

	public static class Application
	{
		static string s_data;

		// The data folder: WELVIVIK_DATA, or a fresh temp folder for this process.
		internal static string DataFolder
		{
			get
			{
				if (s_data == null)
				{
					var env = Environment.GetEnvironmentVariable("WELVIVIK_DATA");
					s_data = !string.IsNullOrEmpty(env) ? Path.GetFullPath(env)
						: Path.Combine(Path.GetTempPath(), "welvivik-" + Environment.ProcessId + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
				}
				return s_data;
			}
		}

		static string Folder(string sub)
		{
			var path = Path.Combine(DataFolder, sub);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string persistentDataPath => Folder("persistent");
		public static string streamingAssetsPath => Folder("StreamingAssets");
		public static string dataPath => Folder("Data");

		/// <summary>
		/// This is fixed to Android, whereas Unity reports the platform that is actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isPlaying => true;
		public static string version { get; set; } = "1.0.0";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void Report(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace ?? "", type);
		}

		/// <summary>
		/// Unlike Unity, this does not end the process: it calls OnApplicationQuit on each
		/// registered behaviour, saves PlayerPrefs and logs.
		/// </summary>
		public static void Quit()
		{
			foreach (var b in EngineLoop.s_behaviours.ToArray())
				b.CallIfPresent("OnApplicationQuit");
			PlayerPrefs.Save();
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			// The URL is only logged, whereas Unity opens it.
			Debug.Log("Application.OpenURL: " + url);
		}
	}
}
