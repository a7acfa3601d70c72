using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// API를 통해 Request를 보낼 때 사용
/// </summary>
public class LFAPIRequest : SingletonMonoBehaviour<LFAPIRequest>
{
	/// <summary>
	/// Non-null only while Sending runs; SendRequest uses it so that at most one send loop is
	/// active.
	/// </summary>
	private Coroutine sendingCoroutine = null;
	
	/// <summary>
	/// 패킷 전송 대기중인 Request
	/// </summary>
	private Queue<SendingContext> pendingQ = new Queue<SendingContext>();

	/// <summary>
	/// Response Header
	/// </summary>
	private Dictionary<string, string> headers = new Dictionary<string, string>();

	/// <summary>
	/// Sending 실행 시 Callback
	/// </summary>
	public Action onSendingStart = null;
	/// <summary>
	/// Sending 끝 Callback
	/// </summary>
	public Action onSendingEnd = null;
	/// <summary>
	/// Response 결과 Callback
	/// </summary>
	public Action<ResBase> onResponse = null;
	/// <summary>
	/// Sending 결과 프로토콜 Error Callback
	/// </summary>
	public Action<ResBase> onError = null;

	/// <summary>
	/// Request 전송 큐에 추가
	/// sendingCoroutine == null 일 경우 실행
	/// </summary>
	/// <param name="req"></param>
	/// <param name="resHandler"></param>
	public void SendRequest(ReqBase req, Action<ResBase> resHandler = null)
    {
		LFAPIRequest.SendingContext context = new LFAPIRequest.SendingContext();
		context.request = req;
		context.responseHandler = resHandler;

		pendingQ.Enqueue(context);

		// A request added while the loop is running is picked up by the same loop through the
		// shared queue.
		if (sendingCoroutine == null)
			sendingCoroutine = StartCoroutine(Sending());
    }

	/// <summary>
	/// Request Queue Clear
	/// </summary>
	public void ClearRequest()
	{
		// Stopping the coroutine skips the rest of Sending, so onSendingEnd is not raised for a
		// cleared queue.
		if (sendingCoroutine != null)
			StopCoroutine(sendingCoroutine);
		sendingCoroutine = null;

		pendingQ.Clear();
	}

	/// <summary>
	/// Request Send Coroutine
	/// </summary>
	/// <returns></returns>
	IEnumerator Sending()
	{
		//sending start
		yield return null;

		if (onSendingStart != null)
			onSendingStart();

		// Requests are taken out in the order they were added, first in, first out.
		while (pendingQ.Count > 0)
		{
			LFAPIRequest.SendingContext context = pendingQ.Dequeue();
		}

		// Cleared before onSendingEnd so a handler that calls SendRequest starts a new loop.
		sendingCoroutine = null;

		if (onSendingEnd != null)
			onSendingEnd();
		//queue empty -> sending end
	}

	/// <summary>
	/// Send Context Class
	/// </summary>
	private class SendingContext
	{
		public ReqBase request;
		
		public Action<ResBase> responseHandler;
    }
}
