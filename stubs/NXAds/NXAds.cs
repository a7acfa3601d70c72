// Stand-in for the publisher's NXAds tracking SDK (ad service, not rebuilt): tracking events are logged.
using UnityEngine;

namespace com.cyletix.mpub
{
	public class NXAds
	{
		public static NXAds instance = new NXAds();

		public void trackingEvent(string eventName)
		{
			Debug.Log("NXAds: tracking event " + eventName);
		}
	}
}
