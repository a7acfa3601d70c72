/*
 * Coroutine helpers that run a callback on a timer, or report the time left until a deadline
 * measured against the server clock of the user-data singleton. Each method returns an IEnumerator
 * meant to run as a Unity coroutine. The string overloads parse the end time with DateTime.Parse,
 * which throws on text it cannot read.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Coroutines
{
	public class Timing
	{
		/// <summary>
		/// Waits period seconds before every call to func, and a false result stops the loop. A
		/// negative repeatCnt never stops by count; otherwise repeatCnt 3 allows three calls, and 0
		/// still allows one.
		/// </summary>
		public static IEnumerator timeSpan ( float period, int repeatCnt, Func< bool > func) {

			var currentExcuteCnt = 0;
			while (true) {
				
				yield return new WaitForSeconds (period);

				bool result = func();

				if (result == false)
					break;

				currentExcuteCnt++;

				if ( repeatCnt >= 0 && repeatCnt <= currentExcuteCnt) {
					break;
				}
			}
		}

		public static IEnumerator timeNotify ( String endTimeStr, Action< TimeSpan > onRefresh, Action onTimeEnd)
		{
			float refreshFreq = 1.0f;
			var endTime = DateTime.Parse(endTimeStr);

			while (true) {
				TimeSpan remainTime = endTime - Singleton< LFUserData >.Instance.CurrentServerTime;

				// Once the end is reached, onRefresh gets a zero span, and onTimeEnd runs after
				// the loop.
				if (G.LFGUtil.isTimeReached(endTime)) {
					if (onRefresh != null) onRefresh (new TimeSpan (0));
					break;
				}

				if (onRefresh != null) onRefresh (remainTime);

				//시간의 차이에 따른 텀 조절   업데이트.
				if (remainTime.Days > 0)
				{
					refreshFreq = 120.0f;

				} else if (remainTime.Hours > 0) {
					refreshFreq = 10.0f;
				} else {
					refreshFreq = 1.0f;
				}
				yield return new WaitForSeconds(refreshFreq);
			}

			if (onTimeEnd != null) onTimeEnd ();
		}

		public static IEnumerator timeNotifyFor3Depth ( DateTime endTime, Action< TimeSpan > onRefresh, Action onTimeEnd)
		{
			float refreshFreq = 1.0f;
			while (true) {
				TimeSpan remainTime = endTime - Singleton< LFUserData >.Instance.CurrentServerTime;

				if (G.LFGUtil.isTimeReached(endTime)) {
					if (onRefresh != null) onRefresh (new TimeSpan (0));
					break;
				}

				if (onRefresh != null) onRefresh (remainTime);

				//시간의 차이에 따른 텀 조절   업데이트.
				if (remainTime.Days > 0)
				{
					refreshFreq = 10.0f;

				} 
				else 
				{
					refreshFreq = 1.0f;
				}
				yield return new WaitForSeconds(refreshFreq);
			}

			if (onTimeEnd != null) onTimeEnd ();
		}

		public static IEnumerator timeNotifyFor3Depth ( String endTimeStr, Action< TimeSpan > onRefresh, Action onTimeEnd)
		{
			var endTime = DateTime.Parse(endTimeStr);
			yield return timeNotifyFor3Depth(endTime, onRefresh, onTimeEnd);
		}
	}
}
