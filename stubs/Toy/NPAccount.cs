// Stand-in for the Toy sign-in SDK's NPAccount (sign-in service, not rebuilt): answers each call through the
// listener the caller hands in, on the next frame. The device has one guest account (npsn, token) kept in the
// data folder, so the same data folder signs in as the same npsn. Notice, banner, plate and menu calls close at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace WELVIVIK
{
	public class NPAccount
	{
		private static NPAccount s_instance;

		private NPOptions options = new NPOptions();

		public static NPAccount Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new NPAccount();
				}
				return s_instance;
			}
		}

		public static void ToyDebugLog(string message)
		{
			Debug.Log("[Toy] " + message);
		}

		public void SetOptions(NPOptions options)
		{
			this.options = options;
		}

		/// <summary>Starts the session: the device's guest account is made on first use; after a logout the player must log in again.</summary>
		public void EnterToy(INPListener listener)
		{
			JObject account = LoadAccount();
			if (account == null)
			{
				account = NewAccount(NPLoginType.NPLoginTypeGuest);
			}
			Answer(listener, NPRequestTypeTag.NPRequestTypeEnterToy, (bool)account["loggedIn"] ? 0 : (int)NPErrorCode.CODE_NEED_AUTH, null);
		}

		/// <summary>The login screen: the stand-in's only account is the device's guest account.</summary>
		public void Login(INPListener listener)
		{
			SignIn(NPLoginType.NPLoginTypeGuest, NPRequestTypeTag.NPRequestTypeLogin, listener);
		}

		public void Login(NPLoginType loginType, INPListener listener)
		{
			NPRequestTypeTag tag = NPRequestTypeTag.NPRequestTypeLogin;
			switch (loginType)
			{
			case NPLoginType.NPLoginTypeGuest: tag = NPRequestTypeTag.NPRequestTypeLoginWithGuest; break;
			case NPLoginType.NPLoginTypeGooglePlus: tag = NPRequestTypeTag.NPRequestTypeLoginWithGPlus; break;
			case NPLoginType.NPLoginTypeFaceBook: tag = NPRequestTypeTag.NPRequestTypeLoginWithFB; break;
			}
			SignIn(loginType, tag, listener);
		}

		public void RecoverUser(INPListener listener)
		{
			SignIn(GetLoginType(), NPRequestTypeTag.NPRequestTypeRecoverUser, listener);
		}

		public void ResolveAlreadyLoginedUser(INPListener listener)
		{
			SignIn(GetLoginType(), NPRequestTypeTag.NPRequestTypeLogin, listener);
		}

		public NPLoginType GetLoginType()
		{
			JObject account = LoadAccount();
			return account == null ? NPLoginType.NPLoginTypeGuest : (NPLoginType)(int)account["loginType"];
		}

		public void GetUserInfo(INPListener listener)
		{
			JObject account = LoadAccount();
			if (account == null || !(bool)account["loggedIn"])
			{
				Answer(listener, NPRequestTypeTag.NPRequestTypeGetUserInfo, (int)NPErrorCode.CODE_NEED_AUTH, null);
				return;
			}
			long npsn = (long)account["npsn"];
			Answer(listener, NPRequestTypeTag.NPRequestTypeGetUserInfo, 0, new JObject
			{
				{ "npsn", npsn },
				{ "npToken", account["token"] },
				{ "welvivikCode", npsn.ToString("X") },
				{ "loginType", account["loginType"] },
			});
		}

		public void Logout(INPListener listener)
		{
			JObject account = LoadAccount();
			if (account != null)
			{
				account["loggedIn"] = false;
				SaveAccount(account);
			}
			Answer(listener, NPRequestTypeTag.NPRequestTypeLogout, 0, null);
		}

		/// <summary>Withdraws the account; the next EnterToy makes a new guest account.</summary>
		public void UnregisterService(INPListener listener)
		{
			File.Delete(AccountPath);
			Answer(listener, NPRequestTypeTag.NPRequestTypeUnregisterSVC, 0, null);
		}

		public bool isAuthCrashError(int errorCode)
		{
			return errorCode == (int)NPErrorCode.CODE_NEED_AUTH || errorCode == (int)NPErrorCode.CODE_NOT_FOUND_LOGIN_INFO;
		}

		public void GetAdvertisingId(INPListener listener)
		{
			JObject account = LoadAccount() ?? NewAccount(NPLoginType.NPLoginTypeGuest);
			Answer(listener, NPRequestTypeTag.NPRequestTypeGetAdId, 0, new JObject { { "adId", account["adId"] } });
		}

		public void pushInit(INPListenerType listener, string senderId)
		{
			ToyDebugLog("push registered for sender " + senderId);
		}

		public NPLocale getLocale()
		{
			NPLocale locale;
			string name = CultureInfo.CurrentCulture.Name.Replace('-', '_').ToUpperInvariant();
			return Enum.TryParse(name, out locale) ? locale : NPLocale.EN_US;
		}

		public NPCountry getCountry()
		{
			return getLocale() == NPLocale.KO_KR ? NPCountry.Korea : NPCountry.Unknown;
		}

		/// <summary>Two-letter country code of the device locale, e.g. "US".</summary>
		public string GetCountryLetterCode()
		{
			string name = getLocale().ToString();
			return name.Substring(name.IndexOf('_') + 1);
		}

		public void ShowAccountMenu(INPListener listener)
		{
			Answer(listener, NPRequestTypeTag.NPRequestTypeShowAccountMenu, (int)NPErrorCode.CODE_USER_CANCEL, null);
		}

		public void ShowDataBackup(INPListener listener)
		{
			Answer(listener, NPRequestTypeTag.NPRequestTypeDataBackup, (int)NPErrorCode.CODE_BACKUP_CANCEL, null);
		}

		public void GetPromotion(string placementId, INPListener listener)
		{
			Answer(listener, NPRequestTypeTag.NPRequestTypeGetPromotion, (int)NPErrorCode.CODE_PROMOTION_DATA_EMPTY, null);
		}

		public void ShowBanner(string groupCode, INPBannerListener listener)
		{
			Post(() => listener.OnBannerDismiss());
		}

		public void ShowEndingBanner(INPEndingBannerListener listener)
		{
			Post(() => listener.OnEndingBannerDismiss());
		}

		public void ShowNotice(INPOnCloseListener listener)
		{
			Post(() => listener.OnClose(new NPCloseResult(NPRequestTypeTag.NPRequestTypeShowNotice)));
		}

		public void ShowPlate(int groupCode, NPCSInfo info, INPPlateListener listener)
		{
			Post(() => listener.OnActionPerformedResult(Result(NPRequestTypeTag.NPRequestTypePlateClosed, 0, null)));
		}

		public void ShowWeb(string url, string fallbackUrl)
		{
			ToyDebugLog("web page not shown: " + (string.IsNullOrEmpty(url) ? fallbackUrl : url));
		}

		public void ShowHelpCenter(NPCSInfo info)
		{
			ToyDebugLog("help center not shown");
		}

		public void ShowFAQ()
		{
			ToyDebugLog("FAQ not shown");
		}

		private void SignIn(NPLoginType loginType, NPRequestTypeTag tag, INPListener listener)
		{
			JObject account = LoadAccount() ?? NewAccount(loginType);
			account["loggedIn"] = true;
			account["loginType"] = (int)loginType;
			account["token"] = Guid.NewGuid().ToString("N");
			SaveAccount(account);
			Answer(listener, tag, 0, new JObject { { "npsn", account["npsn"] }, { "loginResultType", 0 } });
		}

		private static string AccountPath
		{
			get { return Path.Combine(Application.persistentDataPath, "NPAccount.json"); }
		}

		private static JObject LoadAccount()
		{
			return File.Exists(AccountPath) ? JObject.Parse(File.ReadAllText(AccountPath)) : null;
		}

		private static JObject NewAccount(NPLoginType loginType)
		{
			byte[] bytes = Guid.NewGuid().ToByteArray();
			JObject account = new JObject
			{
				{ "npsn", 1000000000L + (BitConverter.ToInt64(bytes, 0) & 0x7FFFFFFFFFL) },
				{ "token", Guid.NewGuid().ToString("N") },
				{ "loggedIn", true },
				{ "loginType", (int)loginType },
				{ "adId", Guid.NewGuid().ToString() },
			};
			SaveAccount(account);
			return account;
		}

		private static void SaveAccount(JObject account)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(AccountPath));
			File.WriteAllText(AccountPath, account.ToString(Formatting.None));
		}

		private static NPResult Result(NPRequestTypeTag tag, int errorCode, JObject result)
		{
			JObject json = new JObject { { "errorCode", errorCode }, { "errorText", errorCode == 0 ? string.Empty : ((NPErrorCode)errorCode).ToString() } };
			if (result != null)
			{
				json["result"] = result;
			}
			return new NPResult(tag, SimpleJSON.JSON.Parse(json.ToString(Formatting.None)));
		}

		private static void Answer(INPListener listener, NPRequestTypeTag tag, int errorCode, JObject result)
		{
			NPResult npResult = Result(tag, errorCode, result);
			ToyDebugLog(tag + " -> " + errorCode);
			Post(() => listener.OnResult(npResult));
		}

		private static void Post(Action action)
		{
			ToyFrameQueue.Post(action);
		}
	}

	/// <summary>Runs the SDK's answers on the next frame of the engine loop.</summary>
	internal class ToyFrameQueue : MonoBehaviour
	{
		private static ToyFrameQueue s_queue;
		private readonly List<Action> pending = new List<Action>();

		public static void Post(Action action)
		{
			if (s_queue == null)
			{
				GameObject go = new GameObject("Toy");
				DontDestroyOnLoad(go);
				s_queue = go.AddComponent<ToyFrameQueue>();
			}
			s_queue.pending.Add(action);
		}

		private void Update()
		{
			Action[] actions = pending.ToArray();
			pending.Clear();
			foreach (Action action in actions)
			{
				action();
			}
		}
	}
}
