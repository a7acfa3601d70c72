/*
 * Coroutine wrappers around Unity's WWW that fetch text or bytes, or post data with headers, and
 * hand the outcome to a callback. Each one polls once per frame until the request finishes,
 * reports an error or runs out of time. It then checks for a timeout, then a transport error, then
 * a 401 or 500 status read from the response headers. The using block disposes the WWW object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Coroutines
{
    public class TinyWWW
    {
	    /// <summary>
	    /// Reports 0 with the text on success, 1 on timeout, and 2 on an error or a 401 or 500
	    /// status; any other status, including an unreadable one, counts as success.
	    /// </summary>
	    public static IEnumerator getText ( string url, float timeout, Action< int, string > result )
        {
            using (WWW www = new WWW(url))
            {
	            // Timeout is the sum of frame deltas, so it follows Time.deltaTime rather than
	            // wall-clock time.
	            float elapsed = 0f;
	            while ( !www.isDone && string.IsNullOrEmpty(www.error) && elapsed < timeout) {
		            elapsed += Time.deltaTime;
		            yield return null;
	            }

	            // Timeout is checked before the error, so a request that failed just as time ran
	            // out reports 1.
	            if (elapsed >= timeout) {
		            if (result != null) result (1, null);
		            yield break;
	            }

	            if (!string.IsNullOrEmpty(www.error))
	            {
					if (result != null) result (2, null);
		            yield break;
	            }

	            var responseCode = GetResponceCode (www);
	            if (responseCode == 401)
	            {
					if (result != null) result (2, null);
		            yield break;
	            }
	            else if (responseCode == 500)
	            {
		            if (result != null) result (2, null);
		            yield break;
	            }

                if (result != null) result (0, www.text);
            }
        }

		public static IEnumerator getBytes ( string url, float timeout, Action< int, byte[] > result )
		{
			using (WWW www = new WWW(url))
			{
				float elapsed = 0f;
				while ( !www.isDone && string.IsNullOrEmpty(www.error) && elapsed < timeout) {
					elapsed += Time.deltaTime;
					yield return null;
				}

				if (!string.IsNullOrEmpty(www.error)) {
					Debug.Log("getBytes error" + www.error);
				}

				if (elapsed >= timeout) {
					if (result != null) result (1, null);
					yield break;
				}

				if (!string.IsNullOrEmpty(www.error))
				{
					if (result != null) result (2, null);
					yield break;
				}

				var responseCode = GetResponceCode (www);
				if (responseCode == 401)
				{
					if (result != null) result (2, null);
					yield break;
				}
				else if (responseCode == 500)
				{
					if (result != null) result (2, null);
					yield break;
				}

				if (result != null) result (0, www.bytes);
			}
		}

	    /// <summary>
	    /// Reads the STATUS header; "HTTP/1.1 200 OK" splits into three parts and yields 200.
	    /// Returns -1 when the header is absent or an exception is thrown, and 0 when the line has
	    /// fewer than three parts or its second part is not a number.
	    /// </summary>
	    private static int GetResponceCode (WWW www)
	    {
		    try {
			    int responseCode = 0;

			    if (www.responseHeaders.ContainsKey ("STATUS") == false)
				    return -1;

			    string responceStr = www.responseHeaders ["STATUS"];
			    string[] temp = responceStr.Split (new char[]{ ' ' });
			    if (temp.Length < 3) {
				    Debug.Log ("invalid response status: " + responceStr);
			    } else if (!int.TryParse (temp [1], out responseCode)) {
				    Debug.Log ("invalid response code: " + temp [1]);
			    }
			    return responseCode;
		    } catch (Exception e) {
			    Debug.LogException (e);
		    }
		    return -1;
	    }

		/// <summary>
		/// Posts data with the given headers; the callback gets true with the text on success, and
		/// false with null on timeout, error, 401 or 500.
		/// </summary>
		public static IEnumerator getText ( string url, byte[] data, Dictionary<string, string> header, float timeout, Action< bool, string > result )
		{
			using (WWW www = new WWW(url, data, header))
			{
				float elapsed = 0f;
				while ( !www.isDone && string.IsNullOrEmpty(www.error) && elapsed < timeout) {
					elapsed += Time.deltaTime;
					yield return null;
				}

				if (elapsed >= timeout) {
					if (result != null) result (false, null);
					yield break;
				}

				if (!string.IsNullOrEmpty(www.error))
				{
					if (result != null) result (false, null);
					yield break;
				}

				var responseCode = GetResponceCode (www);
				if (responseCode == 401)
				{
					if (result != null) result (false, null);
					yield break;
				}
				else if (responseCode == 500)
				{
					if (result != null) result (false, null);
					yield break;
				}

				if (result != null) result (true, www.text);
			}
		}
    }
}
