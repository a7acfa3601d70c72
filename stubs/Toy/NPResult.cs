// Stand-in for the Toy sign-in SDK's result and option types (sign-in service, not rebuilt), as the game's listeners read them.
using System.Collections.Generic;

namespace WELVIVIK
{
	/// <summary>Marker of every listener the SDK calls back.</summary>
	public interface INPListenerType
	{
	}

	public class NPResult
	{
		public NPRequestTypeTag requestTag;

		/// <summary>{"errorCode": int, "errorText": string, "result": {...}}</summary>
		public SimpleJSON.JSONNode resultJson;

		public NPResult(NPRequestTypeTag requestTag, SimpleJSON.JSONNode resultJson)
		{
			this.requestTag = requestTag;
			this.resultJson = resultJson;
		}
	}

	public class NPCloseResult
	{
		public NPRequestTypeTag requestTag;

		public NPCloseResult(NPRequestTypeTag requestTag)
		{
			this.requestTag = requestTag;
		}
	}

	public enum NPRequestTypeTag
	{
		NPRequestTypeEnterToy,
		NPRequestTypeLogin,
		NPRequestTypeLoginWithGuest,
		NPRequestTypeLoginWithGPlus,
		NPRequestTypeLoginWithFB,
		NPRequestTypeLoginWithGameCenter,
		NPRequestTypeLoginWithTwitter,
		NPRequestTypeRecoverUser,
		NPRequestTypeGetUserInfo,
		NPRequestTypeLogout,
		NPRequestTypeUnregisterSVC,
		NPRequestTypeShowAccountMenu,
		NPRequestTypeMigrationForGcid,
		NPRequestTypeDataBackup,
		NPRequestTypeDataRestore,
		NPRequestTypeGetPromotion,
		NPRequestTypePromotionMeta,
		NPRequestTypeGetAdId,
		NPRequestTypeShowNotice,
		NPRequestTypePlateClosed,
		NPRequestTypeShowPushMenu,
		NPRequestTypeSetPushPolicy,
	}

	public enum NPLoginType
	{
		NPLoginTypeDefault,
		NPLoginTypeGuest,
		NPLoginTypeGooglePlus,
		NPLoginTypeFaceBook,
	}

	public enum NPLocale
	{
		EN_US,
		KO_KR,
		ZH_TW,
		TH_TH,
		VI_VN,
		HI_IN,
		EN_IN,
		MS_MY,
	}

	public enum NPCountry
	{
		Unknown,
		Korea,
	}

	/// <summary>Customer-service fields passed to the plate and help center.</summary>
	public class NPCSInfo : Dictionary<string, string>
	{
	}
}
