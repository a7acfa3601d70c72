// The example host: does Unity's part for the start road. Starts the stand-in game server on the port of the shipped
// server.json, loads the first scene and runs frames, tapping the start screen and typing a new account's nickname
// as a player would, until the home screen's Start has run. Debug.Log prints the log.
//   dotnet run --project host -- [SceneName] [Nickname]     (WELVIVIK_DATA names the data folder; unset: a fresh one)
using System;
using System.IO;
using System.Threading;
using Cyletix.Pub.Native;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WELVIVIK.Host
{
	public static class Program
	{
		public const string DefaultNickname = "Welvi";

		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : Scenes.Logo;
			string nickname = args.Length > 1 ? args[1] : DefaultNickname;
			GameServer server = new GameServer(ApiPort()).Start();
			Environment.SetEnvironmentVariable(GameServerPlugin.ApiVariable, server.BaseUrl);
			try
			{
				Scenes.Register();
				SceneManager.LoadScene(scene);
				if (!Run(nickname))
				{
					Debug.LogError("The home screen was not reached.");
					return 1;
				}
				LFMainUIScene home = LFMainUIScene.instance;
				Debug.Log(string.Format("Home screen: {0}, badge {1}, materion {2}", home.userProfile.transform.Find("user_name").GetComponent<UILabel>().text,
					home.panelWallet.labelCountBadge.text, home.panelWallet.labelCountMaterion.text));
				return 0;
			}
			finally
			{
				server.Stop();
			}
		}

		/// <summary>The port of the API address LFServerManager selects in the shipped server.json.</summary>
		public static int ApiPort()
		{
			string json = File.ReadAllText(Path.Combine(NXPatcherNative.SourceDirectory(), "data", "server.json"));
			LFServerManager.ServerAddressList list = JsonUtility.FromJson<LFServerManager.ServerAddressList>(json);
			return new Uri(list.address[(int)LFServerManager.Server.Live].api).Port;
		}

		/// <summary>Runs frames until the home screen's Start has run: taps the start screen while it shows
		/// the tap prompt, and types the nickname when the nickname panel opens.</summary>
		public static bool Run(string nickname, int maxFrames = 3000)
		{
			bool typed = false;
			int homeFrames = 0;
			return RunUntil(() =>
			{
				LFStartScene start = UnityEngine.Object.FindObjectOfType<LFStartScene>();
				if (start != null && start.tapImg.activeSelf)
					start.SendMessage("OnClick");
				LFNicknamePanel panel = UnityEngine.Object.FindObjectOfType<LFNicknamePanel>();
				if (!typed && panel != null && panel.okBtn.onClick.Count > 0)
				{
					TypeNickname(panel, nickname);
					typed = true;
				}
				// Start sets up the profile and wallet, then ends within a few frames.
				if (LFMainUIScene.instance != null && LFMainUIScene.instance.panelWallet.labelCountBadge.text != "")
					homeFrames++;
				return homeFrames > 10;
			}, maxFrames);
		}

		/// <summary>Frames with a short pause between them, so the server's replies arrive within a few frames as
		/// they do at a device's frame rate.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
			{
				EngineLoop.RunFrame();
				Thread.Sleep(3);
			}
			return done();
		}

		/// <summary>The player types the name into the open nickname panel and presses OK.</summary>
		public static void TypeNickname(LFNicknamePanel panel, string nickname)
		{
			panel.nicknameInput.value = nickname;
			panel.okBtn.OnClick();
		}
	}
}
