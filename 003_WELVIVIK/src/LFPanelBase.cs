/*
 * Base for menu panels: opening activates the object, and closing does nothing by default.
 */
using UnityEngine;

public class LFPanelBase : MonoBehaviour {

	public virtual void onOpen()
	{
		gameObject.SetActive(true);
	}
	
	public virtual void onClose()
	{

	}

	
}
