/*
 * Confirmation popup that also shows a cost: an item icon looked up in master data and an "X"
 * count. Set fills the popup and activates it, and OK runs the stored callback with the stored
 * arguments before closing. Both buttons close by clearing the animator flag and notifying
 * LFPopupManager. The object is later deactivated by on_complete_anim or destroyed by
 * OnCompleteAnimationFadeOut.
 */
using UnityEngine;

public class LFPopupYesNoDetail : MonoBehaviour {
	
	public UILabel mDescription;
	public UIButton mOKBtn;
	public UIButton mNoBtn;

    public UISprite iconSprite;
    public UILabel costCountLabel;

	private Popup.OnClickOk m_OnClickOKBtn;
	private Popup.OnClickNo m_OnClickNoBtn;
	private object[] m_args;

	public Animator anim;
	
	// Use this for initialization
	void Start () {
		mOKBtn.onClick.Add( new EventDelegate( OnClickOKBtn ) );
		mNoBtn.onClick.Add( new EventDelegate( OnClickNoBtn ) );
	}
	
	public void Set(string description, string itemCode, int itemCount, Popup.OnClickOk onClickOKBtn = null, Popup.OnClickNo onClickNoBtn = null, params object[] args)
	{
        gameObject.SetActive(true);

        // The codes "badge" and "materion" are swapped for their "_f" variants before lookup. An
        // unknown code leaves the previous icon unchanged.
        if (itemCode == "badge")
        {
            itemCode = "badge_f";
        }
        else if (itemCode == "materion")
        {
            itemCode = "materion_f";
        }

        LFDBitemdata item = LFMasterData.Instance.GetItemData(itemCode);
        
        if(item != null)
        {
            iconSprite.spriteName = item.ui_item_m;
            iconSprite.MakePixelPerfect();
        }

        // For example, itemCount 5 shows "X5".
        costCountLabel.text = string.Format("X{0}", itemCount);

        mDescription.text = description;
		m_OnClickOKBtn = onClickOKBtn;
		m_OnClickNoBtn = onClickNoBtn;
		m_args = args;
	}

    public void Open()
    {
        gameObject.SetActive(true);
        anim.SetBool("on", true);
    }

	public void ShowAlert(string description)
	{
		gameObject.SetActive(true);
		mDescription.text = description;
	}
	
	private void OnClickOKBtn()
	{
		if(m_OnClickOKBtn != null)
		{
			m_OnClickOKBtn(m_args);
			m_OnClickOKBtn = null;
		}
		
		closePopup();
	}
	
	public void OnClickNoBtn()
	{
		closePopup();
	}

    public void closePopup()
    {
        anim.SetBool("on", false);
        // The manager is told at once, before the closing animation finishes.
        SingletonMonoBehaviour<LFPopupManager>.Instance.OnPopupClosed();
    }
	
	public void OnCompleteAnimationFadeOut()
	{
		Debug.Log("OnCompleteAnimationFadeOut");
		Destroy(gameObject);
	}

    private void on_complete_anim()
    {
        gameObject.SetActive(false);
    }
}
