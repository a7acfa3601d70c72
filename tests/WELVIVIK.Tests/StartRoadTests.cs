/*
 * Drives the game from the logo scene through patching, master data loading and login, against a
 * local GameServer. xUnit builds a new instance per test, so the constructor's fresh server,
 * process, device and logo scene give each test a clean start. Dispose resets the engine loop and
 * stops the server. Tests advance frames with bounded Program.RunUntil waits. Results are compared
 * with the shipped files, reading tables directly through SQLite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyletix.Pub.Native;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using WELVIVIK.Host;
using Xunit;

namespace WELVIVIK.Tests
{
	/// <summary>The start road as the example host drives it: its scene builders, the stand-in server on the
	/// port of the shipped server.json, the game's own code from the splash on.</summary>
	public class StartRoadTests : IDisposable
	{
		private readonly GameServer server;

		public StartRoadTests()
		{
			server = TestWorld.StartServer();
			TestWorld.NewProcess();
			TestWorld.NewDevice();
			// The scene loads last, after the server, process and device are ready.
			SceneManager.LoadScene(Scenes.Logo);
		}

		public void Dispose()
		{
			EngineLoop.Reset();
			server.Stop();
		}

		private static T Find<T>() where T : UnityEngine.Object
		{
			return TestWorld.Find<T>();
		}

		private static string ShippedFile(string name)
		{
			// Shipped files are read from the patch source, not the patched copies, so the checks
			// compare against the originals.
			return Path.Combine(NXPatcherNative.SourceDirectory(), "data", name);
		}

		[Fact]
		public void SplashShowsBothLogosThenLoadsTheStartScene()
		{
			LFLogoScene logo = Find<LFLogoScene>();
			// After one frame only the first logo is showing.
			EngineLoop.RunFrame();
			Assert.True(logo.cyletixLogo.gameObject.activeSelf);
			Assert.False(logo.daltetecLogo.gameObject.activeSelf);

			// Each wait is capped at 90 frames; the first logo must be hidden once the second
			// shows.
			Assert.True(Program.RunUntil(() => logo.daltetecLogo.gameObject.activeSelf, 90));
			Assert.False(logo.cyletixLogo.gameObject.activeSelf);
			Assert.True(Program.RunUntil(() => SceneManager.GetActiveScene().name == Scenes.Start, 90));
			Assert.NotNull(Find<LFStartScene>());
		}

		[Fact]
		public void PatchCompletesWithTheShippedFilesInPlace()
		{
			// Find is checked for null first because the patcher object exists only after the
			// start scene loads; the wait is capped at 600 frames.
			Assert.True(Program.RunUntil(() => Find<LFNxPatcher>() != null && Find<LFNxPatcher>().step == LFNxPatcher.PatchStep.PatchComplete, 600));

			string source = NXPatcherNative.SourceDirectory();
			string resource = Path.Combine(Application.persistentDataPath, "PUB", "Resource");
			// Every shipped file must appear at the same relative path under Resource with
			// identical bytes; a missing copy makes ReadAllBytes throw and fails the test.
			string[] shipped = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
			Assert.Contains(shipped, f => f.EndsWith("server.json"));
			foreach (string file in shipped)
				Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(resource, Path.GetRelativePath(source, file))));
		}

		[Fact]
		public void ServerListAndMasterDataTablesAreLoadedWithTheShippedRows()
		{
			Assert.True(Program.RunUntil(() => LFMasterData.Instance.isLoaded, 900));

			// StartsWith is used because the address may carry a path after the host and port.
			Assert.StartsWith("http://127.0.0.1:" + server.Port, LFGameManager.ServerManager.ApiServerAddress);
			// Each table's sorted keys must equal its key column, so a missing or extra row fails.
			Assert.Equal(Column("RM_playdata.db", "SELECT playertier FROM LFDBPlayertier"), LFMasterData.Instance.playerTierData.Keys.OrderBy(k => k));
			Assert.Equal(Column("RM_chardata.db", "SELECT costumecode FROM LFDBcostume"), LFMasterData.Instance.costumeData.Keys.OrderBy(k => k));
			Assert.Equal(Column("RM_stringtabledata.db", "SELECT StringKey FROM LFDBstringdatanew"), LFMasterData.Instance.stringTableData.Keys.OrderBy(k => k));
		}

		/// <summary>
		/// Opens the shipped database read-only and returns the first column sorted, matching the
		/// OrderBy applied to the dictionary keys.
		/// </summary>
		private static IEnumerable<string> Column(string db, string sql)
		{
			List<string> values = new List<string>();
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + ShippedFile(db) + ";Mode=ReadOnly"))
			{
				connection.Open();
				using (SqliteCommand command = new SqliteCommand(sql, connection))
				using (SqliteDataReader reader = command.ExecuteReader())
					while (reader.Read())
						values.Add(reader.GetString(0));
			}
			return values.OrderBy(v => v);
		}

		[Fact]
		public void AReturningUserReachesTheHomeScreenWithTheServersWallet()
		{
			Assert.True(Program.Run("Returner"));

			// With null, no nickname step is expected, and the panel is then checked to be absent.
			Assert.True(TestWorld.ReachHome(null));
			Assert.Equal(Scenes.MainUI, SceneManager.GetActiveScene().name);
			Assert.Null(Find<LFNicknamePanel>());
			Assert.Equal("Returner", LFMainUIScene.instance.userProfile.transform.Find("user_name").GetComponent<UILabel>().text);
			Assert.Equal(MasterValues.StartMaterion.ToString(), LFMainUIScene.instance.panelWallet.labelCountMaterion.text);
			Assert.Equal(MasterValues.StartBadge.ToString(), LFMainUIScene.instance.panelWallet.labelCountBadge.text);
		}

		[Fact]
		public void ANewUsersNicknameIsRegisteredAndAnEmptyOrTakenOneIsRefused()
		{
			// Seeds "Taken" under another device, so the server refuses that name later.
			server.SeedUser("other-device", "Taken", out _);
			// Typing waits until the OK button has a click handler, meaning the panel is wired.
			Assert.True(Program.RunUntil(() => Find<LFNicknamePanel>() != null && Find<LFNicknamePanel>().okBtn.onClick.Count > 0, 900));
			LFNicknamePanel panel = Find<LFNicknamePanel>();

			Program.TypeNickname(panel, "");
			// A condition that is never true just runs 30 frames so the toast can show; the result
			// is ignored.
			Program.RunUntil(() => false, 30);
			Assert.Equal(LFMasterData.GetString("Alertpopup_makenickname"), Find<LFSimpleToast>().label.text);
			Assert.True(panel.gameObject.activeSelf);
			Assert.False(LFUserData.Instance.DidLogin);

			// A taken name: the server refuses it, an OK popup says so, and the panel asks again.
			Program.TypeNickname(panel, "Taken");
			UILabel text = null;
			// The label is captured inside the condition so its text can be asserted after the
			// wait.
			Assert.True(Program.RunUntil(() => Find<LFPopupOK>() != null && !string.IsNullOrEmpty((text = Find<LFPopupOK>().transform.Find("frame/text").GetComponent<UILabel>()).text), 300));
			Assert.Equal(LFMasterData.GetString("servererror_11002"), text.text);
			// Tapping OK returns to the panel with its input cleared.
			text.transform.parent.Find("btn_ok").GetComponent<UIButton>().OnClick();
			Assert.True(panel.gameObject.activeSelf);
			Assert.Equal("", panel.nicknameInput.value);

			Program.TypeNickname(panel, "Newcomer");
			Assert.True(Program.Run(null));
			Assert.Equal("Newcomer", LFUserData.Instance.UserInfoV2.Nickname);
			Assert.Equal("Newcomer", LFMainUIScene.instance.userProfile.transform.Find("user_name").GetComponent<UILabel>().text);
		}
	}
}
