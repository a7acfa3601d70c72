/*
 * Creates itself as a singleton at startup and shows shared popups. The OK, yes/no and item-detail
 * popup prefabs are loaded from Resources and instantiated once in Awake, then reused by every
 * Popup call. Each call fills in the text and callback and passes the object to OnPopupOpened,
 * which activates it and moves it under the first UIRoot at the origin with unit scale. The
 * nickname popup is shown only in StartScene. Toast plays a short scale animation on a separate
 * object, with a flag that ignores new toasts while one is running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using IO.Swagger.Model;
using G;

public class LFPopupManager : SingletonMonoBehaviour<LFPopupManager>
{
    public UIRoot uiRoot;
    public GameObject popupTemplate;
    public GameObject PopupInputNickname;

	public UnityStandardAssets.ImageEffects.BlurOptimized cameraBlur;
	public Camera cameraPopup;	

    private static bool initialized = false;

    // 이미 드로우 된 팝업의 뎁스
    private static int lastHighestDepthPrev = 100;
    /// <summary>
    /// Both start at 100; OnPopupOpened copies Next into Prev on each open.
    /// </summary>
    private static int lastHighestDepthNext = lastHighestDepthPrev;

	private GameObject popupOK;
	private GameObject popupYesNo;
	private GameObject popupYesNoDetail;
	private GameObject popupToast;

	private Transform transformParent;

	public GameObject toastPopup;
	private Dictionary<Type, object> datas = new Dictionary<Type, object>();

    public List<LFPopupManager> listPopup = new List<LFPopupManager>();

	void Awake() 
	{
		// Each prefab is instantiated once, and every later request reuses that same instance, so
		// there is one popup of each kind and a new request sets its text and callback again.
		this.popupOK = Resources.Load ("Prefabs/UI/Popup/popup_ok") as GameObject;
		this.popupOK = GameObject.Instantiate (this.popupOK);

		this.popupYesNo = Resources.Load ("Prefabs/UI/Popup/popup_yes_no") as GameObject;
		this.popupYesNo = GameObject.Instantiate (this.popupYesNo);

		this.popupYesNoDetail = Resources.Load ("Prefabs/UI/Popup/popup_yes_no_detail") as GameObject;
		this.popupYesNoDetail = GameObject.Instantiate (this.popupYesNoDetail);

		// Popups are parented to the first registered UIRoot; the detail popup is parented here,
		// and the others are parented each time OnPopupOpened runs.
		this.transformParent = UIRoot.list[0].transform;

		popupYesNoDetail.transform.SetParent( transformParent, false );
	}

    /// <summary>
    /// Runs automatically when the runtime loads; the static flag keeps the singleton from being
    /// created twice.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void Init()
    {
        if (initialized) return;

        initialized = true;

        // SingletonMonoBehaviour이다.
        SingletonMonoBehaviour<LFPopupManager>.MakeInstance();
    }

	public void Popup(string description = null, Popup.Type_Popup type = global::Popup.Type_Popup.Warning, Popup.Type_Select typeBtn = global::Popup.Type_Select.OK_Popup, Popup.OnClickOk onClickBtn = null, Transform parentDest = null)
	{
		GameObject popup = null;
		// OK_Popup uses the OK popup's Open. Yes_No activates the yes/no popup and passes no No
		// callback. Any other selection falls back to the OK popup.
		if (typeBtn == global::Popup.Type_Select.OK_Popup) {
			LFPopupOK po = this.popupOK.GetComponent<LFPopupOK> ();
			po.Open ();
            po.Set(description, onClickBtn);
			popup = po.gameObject;
		} else if (typeBtn == global::Popup.Type_Select.Yes_No) {
			LFPopupYesNo po = this.popupYesNo.GetComponent<LFPopupYesNo> ();
			po.gameObject.SetActive (true);
			po.Set (description, onClickBtn, null);
			popup = po.gameObject;
		} else {
			LFPopupOK po = this.popupOK.GetComponent<LFPopupOK> ();
			po.gameObject.SetActive (true);
            po.Set(description, onClickBtn);
			popup = po.gameObject;
		}
        
        popup.transform.localScale = Vector3.one;

        OnPopupOpened(popup);
	}

	public void PopupDetail(string description, string itemCode, int itemCount, Popup.OnClickOk onClickOKBtn=null, Popup.OnClickNo onClickNoBtn=null, params object [] args)
	{
		LFPopupYesNoDetail po = this.popupYesNoDetail.GetComponent<LFPopupYesNoDetail> ();
		po.Open ();
        po.Set(description, itemCode, itemCount, onClickOKBtn, onClickNoBtn, args);
	}

	public void Popup(Popup.Type_Popup Objected_Popup, GameObject popupObject, Transform parentDest = null)
	{
        popupObject.SetActive(true);
        OnPopupOpened(popupObject);
	}

    public GameObject Popup(Popup.Type_Popup type, Transform parentDest = null)
    {
        GameObject popup = null;

        // Only the nickname type is handled, and only while StartScene is active; in every other
        // case the method returns null and shows nothing.
        if (type == global::Popup.Type_Popup.Typed_Input_Nickname)
        {
            string curScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            Debug.Log("LFGameManager : "+curScene);
            if (curScene.Equals("StartScene"))
            {
                OnPopupOpened(PopupInputNickname.gameObject);
                popup = PopupInputNickname.gameObject;
            }
        }

        return popup;
    }

    /// <summary>
    /// Keeps the first occurrence of each value in the original order, checking each item against
    /// the result with Contains, so the cost grows with the square of the count. Example: [5, 3, 5,
    /// 1] gives [5, 3, 1].
    /// </summary>
    public List<T> GetDistinctValues<T>(List<T> array)
    {
        List<T> result = new List<T>();
        for (int i = 0; i < array.Count; i++)
        {
            if (!result.Contains(array[i]))
            {
                result.Add(array[i]);
            }
        }

        return result;
    }

	void SortDepth(Transform tr)
	{		
        List<int> sortDepth;
	}

    /// <summary>
    /// Walks the hierarchy depth-first and appends the depth of each UIWidget on every descendant;
    /// a widget on tr itself is not included.
    /// </summary>
    void AddDepth(Transform tr, List<int> depthList)
    {   
        foreach (Transform child in tr.transform)
        {
            UIWidget widget = child.gameObject.GetComponent<UIWidget>();

            if (widget)
            {
                depthList.Add(widget.depth);
            }            

            AddDepth(child, depthList);
        }
    }

    void ResetDepth(Transform tr, List<int> depthList)
    {
        foreach (Transform child in tr.transform)
        {
            UIWidget widget = child.gameObject.GetComponent<UIWidget>();

            if (widget)
            {
                // Gives each widget its one-based position in depthList, so depthList must be
                // sorted and contain every depth. Example: for the list [3, 7, 10], depth 7
                // becomes 2. A depth missing from the list gives a negative search result, and
                // therefore a depth of zero or below.
                int depthTmp = depthList.BinarySearch(widget.depth) + 1;
                Debug.Log("depthTmp: " + depthTmp);
                widget.depth = depthTmp;                
            }

            ResetDepth(child, depthList);
        }
    }   

    void SetDepth(Transform tr)
    {   
        
    }

    public void PopupUserInfo(UserInfo user)
    {
        Popup(global::Popup.Type_Popup.Typed_User_Info);
    }

    private void OnPopupOpened(GameObject newPopup)
	{
		newPopup.SetActive(true);

		SortDepth(newPopup.transform);

        SetDepth(newPopup.transform);

		// 이전 뎁스 저장
		lastHighestDepthPrev = lastHighestDepthNext;

		// The popup is moved under the shared parent and reset to the origin with unit scale,
		// wherever it was before.
		newPopup.transform.parent = transformParent;
		newPopup.transform.localPosition = Vector3.zero;
        newPopup.transform.localScale = Vector3.one;
	}

    public void OnPopupClosed()
    {
    }

	bool isToastOn;
    public void Toast(string description = null) 
	{
	  	// While a toast is running, further calls return at once. Toggling the object off and on
	  	// restarts it. The sequence grows it from zero to full scale in 0.1 s, holds for 1.2 s,
	  	// snaps back to zero, and only then clears the flag.
	  	if(this.isToastOn)
				return;
			this.isToastOn = true;
			this.toastPopup.SetActive (false);
			this.toastPopup.SetActive (true);
			this.toastPopup.transform.localPosition = new Vector3 (0, 0, 0);
			this.toastPopup.transform.localScale = new Vector3 (0, 0, 0);
			Sequence toastSQ = DOTween.Sequence();
			toastSQ.Append(this.toastPopup.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutBack));
			toastSQ.AppendInterval(1.2f);
			toastSQ.Append(this.toastPopup.transform.DOScale(Vector3.zero, 0.000001f).SetEase(Ease.InBack).OnComplete(this.onCompleteToast));
			toastSQ.Play();
    }

	void onCompleteToast()
	{
		this.isToastOn = false;
	}
}
