// Stand-in for the native patcher (the device-side Java library and its patch server): "downloads" the files of a local
// patch source folder into the resource folder NXPatcherAndroid gives it, answering through the receiver's On... messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;

namespace Cyletix.Pub.Native
{
	/// <summary>
	/// Answers the static calls NXPatcherAndroid makes on JavaClassName. The build is always
	/// current; the patch is current when every source file stands byte for byte in the resource
	/// folder. The patch source folder is WELVIVIK_PATCH_SOURCE, else the shipped
	/// 003_WELVIVIK/PUB/Resource found above the program's folder or the working folder. Answers
	/// come a frame later, as UnitySendMessage delivers them, from a runner object this class adds.
	/// </summary>
	public class NXPatcherNative : MonoBehaviour
	{
		public const string JavaClassName = "com.cyletix.pub.NXPatcherPlugin";
		public const string SourceVariable = "WELVIVIK_PATCH_SOURCE";

		/// <summary>Sent when the patch source folder is missing or a file can't be copied.</summary>
		public const int FileErrorCode = 80001;

		private const int BuildUpToDate = 0;
		private const int PatchUpToDate = 0;
		private const int PatchUpdate = 1;
		private const int PatchPaused = 3;

		private static NXPatcherNative runner;
		private static string receiverName;
		private static string resourceDirectory;
		private static bool downloading;
		private static bool stopRequested;
		private static bool paused;

		[ModuleInitializer]
		internal static void Register()
		{
			AndroidJavaRegistry.Register(JavaClassName, Call);
		}

		private static object Call(string method, object[] args)
		{
			switch (method)
			{
				case "<init>":
					return null;
				case "setConfig":
					// (receiver object name, resource folder, appId, packageName, autoMoveToMarket,
					// debugMode, maxDownload, maxDownloadBackground, three notification texts,
					// allowsCellular): only the first two matter on this machine.
					receiverName = (string)args[0];
					resourceDirectory = (string)args[1];
					return null;
				case "checkVersion":
					Run().StartCoroutine(CheckVersionCo());
					return null;
				case "startDownload":
				case "resumeDownload":
					NXPatcherNative current = Run();
					if (!downloading)
					{
						downloading = true;
						stopRequested = false;
						current.StartCoroutine(DownloadCo());
					}
					return null;
				case "stopDownload":
					stopRequested = downloading;
					return null;
				case "removeAllPatch":
					if (resourceDirectory != null && Directory.Exists(resourceDirectory))
						Directory.Delete(resourceDirectory, true);
					paused = false;
					return null;
				case "moveToMarket":
					Debug.Log("NXPatcherNative: no market on this machine.");
					return null;
			}
			throw new MissingMethodException(JavaClassName, method);
		}

		private static NXPatcherNative Run()
		{
			if (runner == null)
			{
				// A download dies with its runner (EngineLoop.Reset destroys every object).
				downloading = false;
				runner = new GameObject("NXPatcherNative").AddComponent<NXPatcherNative>();
				DontDestroyOnLoad(runner.gameObject);
			}
			return runner;
		}

		public static string SourceDirectory()
		{
			string source = Environment.GetEnvironmentVariable(SourceVariable);
			if (!string.IsNullOrEmpty(source))
				return source;
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					string shipped = Path.Combine(dir.FullName, "003_WELVIVIK", "PUB", "Resource");
					if (Directory.Exists(shipped))
						return shipped;
				}
			}
			return Path.Combine(Directory.GetCurrentDirectory(), "003_WELVIVIK", "PUB", "Resource");
		}

		private static IEnumerator CheckVersionCo()
		{
			yield return null;
			string source = SourceDirectory();
			if (!Directory.Exists(source))
			{
				SendError("OnCheckVersionResultOnError", "patch source not found: " + source);
				yield break;
			}
			long totalByte = 0, currentByte = 0;
			int currentCount = 0;
			string[] files = SourceFiles(source);
			foreach (string file in files)
			{
				long length = new FileInfo(file).Length;
				totalByte += length;
				if (IsCurrent(file, Destination(source, file)))
				{
					currentByte += length;
					currentCount++;
				}
			}
			int patchStatus = currentCount == files.Length ? PatchUpToDate : (paused ? PatchPaused : PatchUpdate);
			Send("OnCheckVersionResultOnResult", Info(totalByte, currentByte, files.Length, currentCount, patchStatus));
		}

		private static IEnumerator DownloadCo()
		{
			yield return null;
			string source = SourceDirectory();
			if (!Directory.Exists(source))
			{
				downloading = false;
				SendError("OnDownloadResultOnError", "patch source not found: " + source);
				yield break;
			}
			string[] files = SourceFiles(source);
			long totalByte = files.Sum(f => new FileInfo(f).Length);
			long downloadedByte = 0;
			Dictionary<string, string> done = new Dictionary<string, string>();
			foreach (string file in files)
			{
				if (stopRequested)
				{
					downloading = false;
					paused = true;
					Send("OnDownloadResultOnStop", "stopped");
					yield break;
				}
				string destination = Destination(source, file);
				try
				{
					if (!IsCurrent(file, destination))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(destination));
						File.Copy(file, destination, true);
					}
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
				{
					downloading = false;
					SendError("OnDownloadResultOnError", e.Message);
					yield break;
				}
				downloadedByte += new FileInfo(file).Length;
				done[Relative(source, file)] = destination;
				Send("OnDownloadResultOnProgress", Info(totalByte, downloadedByte, files.Length, done.Count, PatchUpdate));
				yield return null;
			}
			downloading = false;
			paused = false;
			Send("OnDownloadResultOnComplete", JsonSerializer.Serialize(done));
		}

		private static string[] SourceFiles(string source)
		{
			string[] files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			return files;
		}

		private static string Relative(string source, string file)
		{
			return Path.GetRelativePath(source, file).Replace('\\', '/');
		}

		private static string Destination(string source, string file)
		{
			return Path.Combine(resourceDirectory, Path.GetRelativePath(source, file));
		}

		private static bool IsCurrent(string file, string destination)
		{
			return File.Exists(destination) && new FileInfo(destination).Length == new FileInfo(file).Length
				&& File.ReadAllBytes(destination).AsSpan().SequenceEqual(File.ReadAllBytes(file));
		}

		private static string Info(long totalByte, long downloadedByte, int totalFileCount, int downloadedFileCount, int patchStatus)
		{
			return JsonSerializer.Serialize(new Dictionary<string, long>
			{
				{ "_totalByte", totalByte },
				{ "_downloadedByte", downloadedByte },
				{ "_totalFileCount", totalFileCount },
				{ "_downloadedFileCount", downloadedFileCount },
				{ "_buildStatus", BuildUpToDate },
				{ "_patchStatus", patchStatus }
			});
		}

		private static void SendError(string method, string msg)
		{
			Send(method, JsonSerializer.Serialize(new Dictionary<string, object> { { "_code", FileErrorCode }, { "_msg", msg } }));
		}

		private static void Send(string method, string json)
		{
			GameObject receiver = receiverName == null ? null : GameObject.Find(receiverName);
			if (receiver == null)
			{
				Debug.LogWarning("NXPatcherNative: no receiver object '" + receiverName + "' for " + method);
				return;
			}
			receiver.SendMessage(method, json);
		}
	}
}
