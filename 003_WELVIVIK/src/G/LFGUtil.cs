/*
 * Static helpers shared by UI and gameplay code: delayed activation through coroutines, and layer,
 * gray-material, alpha and tween changes across a GameObject's hierarchy. They also cover render
 * queue overrides, enum and number formatting, countdown strings measured against the server clock
 * in Singleton<LFUserData>, and asset bundle paths. The time helpers chain together: the string
 * and int overloads turn their input into a TimeSpan and hand it to the TimeSpan overload, and
 * setupRemainTime polls those formatters until the end time passes. The path helpers chain the
 * same way, each adding a prefix or a platform folder to GetAssetBundlePath. The shared state is
 * the lazily loaded gray material and the two public folder strings.
 */
using G;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace G
{
	public static class LFGUtil
	{
		/// <summary>
		/// Loaded from Resources on the first SetGray call and then shared by every grayed widget;
		/// it stays null, and the load is retried, for as long as loading fails.
		/// </summary>
		static Material grayMat = null;

		/// <summary>
		/// Coroutine body behind SetActive; go is toggled first and onComplete runs afterwards, so
		/// the callback sees the new active state.
		/// </summary>
		public static IEnumerator SetActiveDelay( GameObject go, bool active, float delaySecond, Action onComplete )
		{
			// A zero delay skips the yield, and StartCoroutine runs a coroutine up to its first
			// yield, so the toggle and the callback then happen before SetActive returns.
			if ( delaySecond != 0f )
			{
				yield return new WaitForSeconds( delaySecond );
			}
			go.SetActive( active );

			if ( null != onComplete )
				onComplete();
		}

		/// <summary>
		/// The delay runs on mb, so the pending toggle belongs to mb: stopping mb's coroutines or
		/// destroying mb cancels it. The returned Coroutine can be passed to StopCoroutine.
		/// </summary>
		public static Coroutine SetActive( this MonoBehaviour mb, GameObject go, bool active, float delaySec = 0f, Action onComplete = null )
		{
			return mb.StartCoroutine( SetActiveDelay( go, active, delaySec, onComplete ) );
		}

		/// <summary>
		/// Depth-first: sets go, then each child transform and its subtree, inactive children
		/// included.
		/// </summary>
		public static void SetLayerRecursive( this GameObject go, int layer )
		{
			go.layer = layer;
			foreach( Transform tr in go.transform )
			{ 
				SetLayerRecursive( tr.gameObject, layer );
			}
		}

		public static void SetGray( this GameObject go )
		{
			// GetComponentsInChildren without true skips inactive widgets, so widgets activated
			// later keep their old material; UnsetGray and SetAlpha collect widgets the same way.
			UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
			foreach( UIWidget widget in widgets )
			{
				SetGray( widget );
			}
		}
		public static void UnsetGray( this GameObject go )
		{
			UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
			foreach( UIWidget widget in widgets )
			{
				UnsetGray( widget );
			}
		}

		public static void SetGray( this UIWidget widget )
		{
			if (grayMat == null)
				grayMat = Resources.Load("GrayMat") as Material;

			widget.material = grayMat;
		}

		public static void UnsetGray( this UIWidget widget )
		{
			// Assigning null removes the override that SetGray installed.
			widget.material = null;
		}

		public static void SetAlpha( this GameObject go, float alpha )
		{
			UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
			foreach( UIWidget widget in widgets )
			{
				SetAlpha( widget, alpha );
			}
		}

		public static void SetAlpha( this UIWidget widget, float alpha )
		{
			// Replaces the whole colour with white at the given alpha, so any tint is lost: a
			// colour of (1, 0.5, 0.5, 1) with alpha 0.3 becomes (1, 1, 1, 0.3).
			widget.color = new Color( 1f, 1f, 1f, alpha );
		}

		public static void PlayTweenAnimation( GameObject go, bool forward = true )
		{
			// Passing true includes inactive tweeners, unlike the gray and alpha helpers.
			UITweener[] tweenners = go.GetComponentsInChildren<UITweener>( true );
			for( int i = 0 ; i < tweenners.Length ; ++i )
			{
				if ( forward )
					tweenners[i].PlayForward();
				else
					tweenners[i].PlayReverse();

				// ResetToBeginning comes after the direction is chosen because it rewinds to the
				// start of that direction, so forward plays restart from the from value and
				// reverse plays from the to value.
				tweenners[i].ResetToBeginning();
			}
		}

		public static void StopTweenAnimation( GameObject go )
		{
			UITweener[] tweenners = go.GetComponentsInChildren<UITweener>( true );
			for( int i = 0 ; i < tweenners.Length ; ++i )
			{
				// Only rewinds each tweener to the start of its current direction; the direction
				// itself is left as it was.
				tweenners[i].ResetToBeginning();
			}
		}

		public static void ChangeRenderQueue( UnityEngine.GameObject gameObject, int renderQueue, int sortingOrder = 0 )
		{
			Renderer[] arr = gameObject.GetComponentsInChildren<Renderer>( true );
			for( int i = 0 ; i < arr.Length ; ++i )
			{
				// Renderer.material gives each renderer its own material instance, so the queue
				// change does not reach other objects that share the asset.
				arr[i].material.renderQueue = renderQueue;
				// Zero means keep the current sorting order, so this method cannot set an order of
				// 0.
				if ( sortingOrder != 0 )
					arr[i].sortingOrder = sortingOrder;
			}
		}

		public static T ParseEnum<T>( string val )
		{
			// Enum.Parse is case-sensitive, accepts numeric strings and throws ArgumentException
			// for an unknown name or a non-enum T.
			return (T)Enum.Parse( typeof( T ), val );
		}

		public static string toMonetaryString( int targetNumber )
		{
			// N0 groups thousands with no decimals in the current culture; 1234567 becomes
			// 1,234,567 under an English culture.
			return string.Format( "{0:N0}", targetNumber );
		}

		public static string toMonetaryString( long targetNumber )
		{
			return string.Format( "{0:N0}", targetNumber );
		}

		#region >>>>>>>> time
		public static bool isTimeReached( DateTime time )
		{
			// True only when time is strictly earlier than the server clock; an equal time still
			// counts as not reached.
			return time < Singleton<LFUserData>.Instance.CurrentServerTime;
		}

		public static bool isTimeReached( string timeStr )
		{
			// Null or empty means there is no deadline, which counts as never reached; any other
			// string that DateTime.Parse rejects throws.
			if ( string.IsNullOrEmpty( timeStr ) )
			{
				return false;
			}

			return isTimeReached( DateTime.Parse( timeStr ) );
		}

		public static string getRemainTimeString( int sec )
		{
			// The seconds become a TimeSpan, so 3725 normalises to 1 h 2 m 5 s before formatting.
			TimeSpan time = new TimeSpan( 0, 0, sec );
			return getRemainTimeString( time );
		}

		public static string getRemainTimeString( string expireAt )
		{
			// There is no empty check here: a null or empty expireAt reaches DateTime.Parse and
			// throws, whereas the 3Dpeth version returns "--".
			return getRemainTimeString( DateTime.Parse( expireAt ) - Singleton<LFUserData>.Instance.CurrentServerTime );
		}

		public static string getRemainTimeString( TimeSpan timeSpan )
		{
			// Shows the two largest units starting at the first nonzero one, each zero-padded:
			// 90061 s gives 01d 01h, 3725 s gives 01h 02m, 65 s gives 01m 05s and 5 s gives 05s. A
			// negative span fails every test and lands in the seconds branch.
			if ( timeSpan.Days > 0 )
			{
				return string.Format( "{0:D2}d {1:D2}h", timeSpan.Days, timeSpan.Hours );
			}
			else if ( timeSpan.Hours > 0 )
			{
				return string.Format( "{0:D2}h {1:D2}m", timeSpan.Hours, timeSpan.Minutes );
			}
			else if ( timeSpan.Minutes > 0 )
			{
				return string.Format( "{0:D2}m {1:D2}s", timeSpan.Minutes, timeSpan.Seconds );
			}
			else
			{
				return string.Format( "{0:D2}s", timeSpan.Seconds );
			}
		}

		public static string getRemainTimeString3Dpeth( int sec )
		{
			TimeSpan time = new TimeSpan( 0, 0, sec );
			return getRemainTimeString3Dpeth( time );
		}

		public static string getRemainTimeString3Dpeth( string expireAt )
		{
			if ( string.IsNullOrEmpty( expireAt ) )
				return "--";

			return getRemainTimeString3Dpeth( DateTime.Parse( expireAt ) - Singleton<LFUserData>.Instance.CurrentServerTime );
		}

		public static string getRemainTimeString3Dpeth( TimeSpan timeSpan )
		{
			// Shows three units where available: 90061 s gives 01d 01h 01m and 3725 s gives 01h
			// 02m 05s; below an hour the output matches getRemainTimeString.
			if ( timeSpan.Days > 0 )
			{
				return string.Format( "{0:D2}d {1:D2}h {2:D2}m", timeSpan.Days, timeSpan.Hours, timeSpan.Minutes );
			}
			else if ( timeSpan.Hours > 0 )
			{
				return string.Format( "{0:D2}h {1:D2}m {2:D2}s", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds );
			}
			else if ( timeSpan.Minutes > 0 )
			{
				return string.Format( "{0:D2}m {1:D2}s", timeSpan.Minutes, timeSpan.Seconds );
			}
			else
			{
				return string.Format( "{0:D2}s", timeSpan.Seconds );
			}
		}

		/// <summary>
		/// 자동으로 남은 시간을 설정하고 종료된 이후 콜백을 호출함
		/// </summary>
		/// <returns>The remain time.</returns>
		/// <param name="targetLabel">Target label.</param>
		/// <param name="endAt">End at.</param>
		/// <param name="threeDepthStr">If set to <c>true</c> three depth string.</param>
		/// <param name="onTimeEnd">On time end.</param>
		public static IEnumerator setupRemainTime( UILabel targetLabel, string endAt, bool threeDepthStr, Action onTimeEnd )
		{
			// The end time is parsed once, while every pass re-reads CurrentServerTime, so the
			// countdown follows the server clock.
			DateTime endTime = DateTime.Parse( endAt );
			while( true )
			{
				TimeSpan remainTime = endTime - Singleton<LFUserData>.Instance.CurrentServerTime;
				bool isEnd = false;

				// A passed deadline is clamped to zero so the label ends on 00s rather than a
				// negative value; exactly zero remaining is not yet the end and waits one more
				// tick.
				if ( remainTime.TotalSeconds < 0 )
				{
					// 종료된 상태
					remainTime = new TimeSpan( 0 );
					isEnd = true;
				}

				if ( threeDepthStr )
					targetLabel.text = getRemainTimeString3Dpeth( remainTime );
				else
					targetLabel.text = getRemainTimeString( remainTime );

				// The label is written before this check, so the final zero is shown before the
				// loop exits and onTimeEnd runs once.
				if ( isEnd )
					break;

				float waitTime = 60.0f;

				// The three-unit form refreshes every 60 s while days remain and every second
				// after that; the two-unit form refreshes every 60 s while days remain, every 10 s
				// while hours remain and every second otherwise.
				if ( threeDepthStr )
				{
					if ( remainTime.Days <= 0 )
						waitTime = 1.0f;
				}
				else
				{
					// days
					if ( remainTime.Days > 0 )
						waitTime = 60.0f;
					// hours
					else if ( remainTime.Hours > 0 )
						waitTime = 10.0f;
					// min, sec
					else
						waitTime = 1.0f;
				}

				yield return new WaitForSeconds( waitTime );
			}
			if ( null != onTimeEnd )
				onTimeEnd();
		}

		public static bool isExpired( string expireAt )
		{
			// Same test as the DateTime overload of isTimeReached, with the comparison made on
			// TotalSeconds; null or empty input reaches DateTime.Parse, which throws.
			TimeSpan remainTime = DateTime.Parse( expireAt ) - Singleton<LFUserData>.Instance.CurrentServerTime;

			if ( remainTime.TotalSeconds < 0 )
			{
				// 종료된 상태		
				return true;
			}

			return false;
		}
		#endregion

		#region >>>>>>>> Util

		/// <summary>
		/// Public and mutable: changing it redirects every streaming-assets path built below.
		/// </summary>
		public static string s_CurrentFolderName = "./AssetBundles/";
		public static string s_CurrentFolderNameLive = "../../output/Live/AssetBundles/"; // 라이브 테스트용 폴더

		public static string GetAssetBundlePath( bool streamingAssetsPath )
		{
			// true gives Application.streamingAssetsPath + "/./AssetBundles/"; false gives
			// persistentDataPath + "/PUB/Resource/".
			if ( streamingAssetsPath )
				return Application.streamingAssetsPath + "/" + s_CurrentFolderName;
			else
				return Application.persistentDataPath + "/PUB/Resource/";
		}

		public static string GetAssetBundlePathToPlatform( bool streamingAssetsPath )
		{
			// On Android the result ends in /AssetBundles/Android/; on an unlisted platform
			// GetPlatformName returns null, which concatenates as an empty string.
			return GetAssetBundlePath( streamingAssetsPath ) + GetPlatformName() + "/";
		}

		public static string GetAssetBundlePathForWWW( bool streamingAssetsPath )
		{
			if ( streamingAssetsPath )
			{
				if ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsPlayer )
					return "file:///" + GetAssetBundlePathToPlatform( streamingAssetsPath );
				else
					return GetAssetBundlePathToPlatform( streamingAssetsPath );
			}
			else
				return "file:///" + GetAssetBundlePath( streamingAssetsPath );
		}

		public static string GetPersistentDataPath()
		{
			return Application.persistentDataPath + "/";
		}

		public static string GetPlatformName()
		{
			return GetPlatformFolderForAssetBundles( Application.platform );
		}

		public static string GetPlatformFolderForAssetBundles( RuntimePlatform platform )
		{
			switch ( platform )
			{
				case RuntimePlatform.Android:
					return "Android";
				case RuntimePlatform.IPhonePlayer:
					return "iOS";
				case RuntimePlatform.WSAPlayerX86:
				case RuntimePlatform.WSAPlayerX64:
				case RuntimePlatform.WSAPlayerARM:
					return "WSA";
				case RuntimePlatform.WebGLPlayer:
					return "WebGL";
				case RuntimePlatform.WindowsPlayer:
					return "Windows";
				case RuntimePlatform.OSXPlayer:
					return "OSX";
				default:
					// Any other platform, the editor included, yields null.
					return null;
			}
		}
		#endregion
	}
}
