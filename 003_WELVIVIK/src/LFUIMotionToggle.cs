/*
 * Switch control whose knob slides between two positions. Each click flips isOn, swaps the on and
 * off labels, animates the knob and greys it when off. It then runs the on or off callback that
 * was supplied to InitToggle.
 */
using G;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LFUIMotionToggle : MonoBehaviour
{
    //버튼
    public UISprite sprBtn;
    public UIButton btnBackGround;
    public Transform labelOn;
    public Transform labelOff;

    private EventDelegate delegateOn;
    private EventDelegate delegateOff;

    public bool isOn = true;

    void Awake()
    {
        // Awake replaces any inspector assignments with this object's button and the named
        // children.
        btnBackGround = this.GetComponent<UIButton>();
        sprBtn = transform.Find("img_btn").GetComponent<UISprite>();
        labelOn = transform.Find("name_on");
        labelOff = transform.Find("name_off");
    }
    
	void Start()
	{
        btnBackGround.onClick.Add(new EventDelegate(Toggle));
	}

    /// <summary>
    /// Applies the state straight away, so the matching callback fires during this call.
    /// </summary>
    public void InitToggle(bool isOn_, EventDelegate delOn, EventDelegate delOff)
    {
        isOn = isOn_;
        delegateOn = delOn;
        delegateOff = delOff;

        SetToggleValue(isOn);
    }

    void Toggle()
    {
        Debug.Log("Toggle");
        isOn = !isOn;

        SetToggleValue(isOn);
    }

    //OFF값	-50 x축
    //ON 값	50 x축
    //Duration : 0.3sec.

    private void SetToggleValue(bool ison)
    {
        Sequence sequence = DOTween.Sequence();
        
        labelOn.gameObject.SetActive(false);
        labelOff.gameObject.SetActive(false);
        
        if (ison)
        {
            labelOn.gameObject.SetActive(true);
            labelOff.gameObject.SetActive(false);
            
            // The true argument snaps the move to whole units; the sequence holds only this one
            // tween.
            sequence.Append(sprBtn.transform.DOLocalMoveX(50.0f, 0.3f, true).SetEase(Ease.InOutCirc));
            G.LFGUtil.UnsetGray(sprBtn);
            OnChangeValue(true);
        }
        else
        {
            labelOff.gameObject.SetActive(true);
            labelOn.gameObject.SetActive(false);

            sequence.Append(sprBtn.transform.DOLocalMoveX(-50.0f, 0.3f, true).SetEase(Ease.InOutCirc));
            G.LFGUtil.SetGray(sprBtn);
            OnChangeValue(false);
        }
    }
    
    /// <summary>
    /// A null callback is skipped, so InitToggle can pass null for either state.
    /// </summary>
    private void OnChangeValue(bool isOn)
    {
        if(isOn)
        {
            if (delegateOn != null)
                delegateOn.Execute();
        }
        else
        {
            if (delegateOff != null)
                delegateOff.Execute();
        }
    }
}
