using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Cyletix.Pub.Native;
using UnityEngine;
using UnityEngine.SceneManagement;
using WELVIVIK.Host;

namespace WELVIVIK.Tests
{
	/// <summary>What the job tests share: a new start of the app on this device, the stand-in game server on the port
	/// of the shipped server.json, and the start road driven by the example host up to the home screen.</summary>
	public static class TestWorld
	{
		/// <summary>A new start of the app: the engine drops every object, the game's scripts start from their first
		/// values as a new process loads them, and the in-process socket server forgets its users. (A type with
		/// readonly statics keeps them: compiled code may hold their objects.)</summary>
		public static void NewProcess()
		{
			EngineLoop.Reset();
			Assembly game = typeof(LFGameManager).Assembly;
			HashSet<Type> done = new HashSet<Type>();
			foreach (Type type in game.GetTypes())
				for (Type t = type; t != null && (t.Assembly == game || t.IsConstructedGenericType); t = t.BaseType)
				{
					FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
					if (t.ContainsGenericParameters || !done.Add(t) || fields.Any(f => f.IsInitOnly))
						continue;
					foreach (FieldInfo field in fields)
						if (!field.IsLiteral)
							field.SetValue(null, null);
					if (t.TypeInitializer != null)
						RunTypeInitializer(t.TypeInitializer);
				}
			socket.io.GroupSocketServer.Reset();
			Scenes.Register();
		}

		/// <summary>Runs a type initializer again: invoked by reflection the runtime skips it once it has run, so its
		/// code is called through its entry point.</summary>
		private static void RunTypeInitializer(ConstructorInfo initializer)
		{
			DynamicMethod call = new DynamicMethod("cctor", null, Type.EmptyTypes, typeof(TestWorld).Module, true);
			ILGenerator il = call.GetILGenerator();
			il.Emit(OpCodes.Ldc_I8, (long)initializer.MethodHandle.GetFunctionPointer());
			il.Emit(OpCodes.Conv_I);
			il.EmitCalli(OpCodes.Calli, CallingConventions.Standard, typeof(void), null, null);
			il.Emit(OpCodes.Ret);
			((Action)call.CreateDelegate(typeof(Action)))();
		}

		/// <summary>The stand-in game server where the shipped server.json points, its address handed to the battle server
		/// plugin as the host does; Stop it when done.</summary>
		public static GameServer StartServer()
		{
			GameServer server = new GameServer(Program.ApiPort()).Start();
			Environment.SetEnvironmentVariable(GameServerPlugin.ApiVariable, server.BaseUrl);
			return server;
		}

		/// <summary>A survival game the signed-in player won, as the battle server records it with the player's token.</summary>
		public static void RecordWin(GameServer server)
		{
			var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, server.BaseUrl + "/game/survival/over");
			request.Headers.TryAddWithoutValidation("Authorization", LFUserData.Instance.Token);
			request.Content = new System.Net.Http.StringContent("{\"room_id\":\"survival_001\",\"game_result\":{\"user_idx\":" + LFUserData.Instance.UserInfoV2.UserIdx + ",\"rank\":1}}",
				System.Text.Encoding.UTF8, "application/json");
			if (!new System.Net.Http.HttpClient().Send(request).IsSuccessStatusCode)
				throw new InvalidOperationException("the game server refused the result");
		}

		/// <summary>A device that never ran the app: its data folder is emptied.</summary>
		public static void NewDevice()
		{
			if (Directory.Exists(Application.persistentDataPath))
				Directory.Delete(Application.persistentDataPath, true);
		}

		/// <summary>A device that has patched: the shipped data stands where the patcher puts it.</summary>
		public static void Patched()
		{
			string data = Path.Combine(Application.persistentDataPath, "PUB", "Resource", "data");
			Directory.CreateDirectory(data);
			foreach (string file in Directory.GetFiles(Path.Combine(NXPatcherNative.SourceDirectory(), "data")))
				File.Copy(file, Path.Combine(data, Path.GetFileName(file)), true);
		}

		/// <summary>Starts the app from the splash and plays the start road to the home screen, as the host does;
		/// a new account takes the nickname. Returns whether the home screen's Start has run.</summary>
		public static bool ReachHome(string nickname = Program.DefaultNickname)
		{
			NewProcess();
			SceneManager.LoadScene(Scenes.Logo);
			return Program.Run(nickname);
		}

		public static T Find<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectOfType<T>();
		}
	}
}
