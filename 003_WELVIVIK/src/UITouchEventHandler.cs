using UnityEngine;


/// <summary>
/// Forwards the press and drag callbacks this object receives to eventReceiver through SendMessage,
/// and does nothing until Init or the inspector sets a receiver.
/// </summary>
public class UITouchEventHandler : MonoBehaviour
{
	public GameObject eventReceiver;

	
	public void Init(GameObject receiver) 
	{
		eventReceiver = receiver;
	}

	void OnPress(bool isPressed)
	{
		if (eventReceiver != null)
		{
			eventReceiver.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDrag(Vector2 pos)
	{
		if (eventReceiver != null)
		{
			eventReceiver.SendMessage("OnDrag", pos, SendMessageOptions.DontRequireReceiver);
		}
	}

}
