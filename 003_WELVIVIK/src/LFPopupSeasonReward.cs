/*
 * Plays the open and close animation of a season reward popup. Open activates the object and sets
 * the animator's "on" flag, Close clears the flag, and on_complete_anim deactivates the object.
 */
using UnityEngine;

public class LFPopupSeasonReward : MonoBehaviour
{
    UIButton btnClose;
    Animator animOpenClose;

    void Awake()
    {
        animOpenClose = GetComponent<Animator>();

        btnClose = transform.Find("frame/btn_close").GetComponent<UIButton>();
    }

    // Start is called before the first frame update
    void Start()
    {
        btnClose.onClick.Add(new EventDelegate(OnClickClose));
    }

    void OnClickClose()
    {
        Close();
    }

    public void Open()
    {
        gameObject.SetActive(true);
        animOpenClose.SetBool("on", true);
    }

    void Close()
    {
        animOpenClose.SetBool("on", false);
    }

    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

}
