/*
 * Tests the patcher's static entry points: a configuration missing a delegate is refused with a
 * log message while the earlier one stays, and a version check whose result handler starts the
 * download runs frame by frame to completion. The flow test points the patch source at a fresh
 * temp directory through an environment variable and restores the old value afterwards. Files
 * arrive under persistentDataPath/PUB/Resource at their relative paths. Each test sets its own
 * configuration before acting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyletix.Pub;
using UnityEngine;
using Xunit;

namespace WELVIVIK.Tests
{
	public class PatcherFlowTests
	{
		/// <summary>
		/// Sets all six delegates so the configuration is complete. Only the check-result and
		/// download-complete handlers belong to the caller; the rest do nothing, and a test can
		/// clear one afterwards.
		/// </summary>
		private static NXPatcherConfig FullConfig(Action<PatchInformation> onCheck, Action<Dictionary<string, string>> onComplete)
		{
			NXPatcherConfig config = new NXPatcherConfig();
			config.SetCheckVersionResultOnResultDelegate(onCheck);
			config.SetCheckVersionResultOnErrorDelegate(e => { });
			config.SetDownloadResultOnProgressDelegate(p => { });
			config.SetDownloadResultOnCompleteDelegate(onComplete);
			config.SetDownloadResultOnStopDelegate(() => { });
			config.SetDownloadResultOnErrorDelegate((e, f) => { });
			return config;
		}

		[Fact]
		public void SetConfigLogsAndKeepsTheOldConfigWhenADelegateIsMissing()
		{
			// A complete configuration goes in first, so there is a known one that must survive
			// the refused call.
			NXPatcherConfig kept = FullConfig(p => { }, f => { });
			NXPatcher.SetConfig(kept);
			NXPatcherConfig lacking = FullConfig(p => { }, f => { });
			// Only the stop delegate is cleared, so its own message is the one expected in the
			// log.
			lacking.SetDownloadResultOnStopDelegate(null);
			List<string> logs = new List<string>();
			Application.LogCallback log = (message, stackTrace, type) => logs.Add(message);
			Application.logMessageReceived += log;
			try
			{
				NXPatcher.SetConfig(lacking);
			}
			finally
			{
				// Unsubscribed in finally, so the handler cannot collect messages from later tests
				// even if SetConfig throws.
				Application.logMessageReceived -= log;
			}

			// Same checks the reference: the refused configuration must not have replaced it.
			Assert.Same(kept, NXPatcher.GetConfig());
			Assert.Contains(CommonStrings.DownloadResultOnStopDelegateIsNull, logs);
		}

		[Fact]
		public void CheckVersionThenDownloadCompletesWithTheFilesInPlace()
		{
			string source = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(source, "data"));
			// GUID contents make the later byte comparison meaningful, since no stale copy can
			// match them.
			File.WriteAllText(Path.Combine(source, "data", "server.json"), "{\"id\":\"" + Guid.NewGuid() + "\"}");
			File.WriteAllText(Path.Combine(source, "RM_Test.db"), Guid.NewGuid().ToString());
			// The old value is kept so the finally block can restore it; null there removes the
			// variable.
			string before = Environment.GetEnvironmentVariable("WELVIVIK_PATCH_SOURCE");
			Environment.SetEnvironmentVariable("WELVIVIK_PATCH_SOURCE", source);
			try
			{
				PatchInformation checkedInfo = null;
				Dictionary<string, string> completed = null;
				// As LFNxPatcher does: a patch that is not up to date starts the download.
				NXPatcher.SetConfig(FullConfig(info => { checkedInfo = info; NXPatcher.StartDownload(); }, files => completed = files));
				NXPatcher.CheckVersion();

				// Waits at most 100 frames and fails if the complete handler never ran.
				Assert.True(EngineLoop.RunUntil(() => completed != null, 100));
				Assert.Equal(Status.Build.UP_TO_DATE, checkedInfo.BuildStatus);
				Assert.Equal(Status.Patch.UPDATE, checkedInfo.PatchStatus);
				Assert.Equal(2, checkedInfo.TotalFileCount);
				// Keys are relative paths with forward slashes. Under ordinal order "RM_Test.db"
				// sorts first because 'R' (0x52) comes before 'd' (0x64).
				Assert.Equal(new[] { "RM_Test.db", "data/server.json" }, completed.Keys.OrderBy(k => k, StringComparer.Ordinal));
				string resource = Path.Combine(Application.persistentDataPath, "PUB", "Resource");
				Assert.Equal(File.ReadAllText(Path.Combine(source, "data", "server.json")), File.ReadAllText(Path.Combine(resource, "data", "server.json")));
				Assert.Equal(Path.Combine(resource, "RM_Test.db"), NXPatcher.GetFilePath("RM_Test.db"));
			}
			finally
			{
				Environment.SetEnvironmentVariable("WELVIVIK_PATCH_SOURCE", before);
			}
		}
	}
}
