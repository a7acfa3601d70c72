/*
 * Text-only twin of the icon toast. Show spawns one prefab under the first UI root with the
 * message, and OnCompleteMove clears the shared reference and destroys it two seconds later.
 */
using UnityEngine;

public class LFSimpleToast : MonoBehaviour {
	public UILabel label;
	/// <summary>
	/// While this is set, further Show calls are dropped.
	/// </summary>
	static GameObject toastObj = null;

	public static void Show(string msg, float delay = 0f)
	{
        // 중복 안됨.
        if (toastObj != null)
            return;

        toastObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Popup/SimpleToast"));

        toastObj.transform.SetParent(UIRoot.list[0].transform);
        toastObj.transform.localPosition = Vector3.zero;
        toastObj.transform.localScale = Vector3.one;

        LFSimpleToast lFSimpleToast = toastObj.GetComponent<LFSimpleToast>();
        lFSimpleToast.label.text = msg;
        toastObj.GetComponent<LFSimpleToast>().Invoke("OnCompleteMove", 2f);
	}

	public void OnCompleteMove()
	{
		toastObj = null;
		GameObject.Destroy(gameObject);
	}
}
