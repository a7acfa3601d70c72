/*
 * Gacha shop panel that, on Start, subscribes the normal and premium gacha buttons to this panel's
 * click handlers; it also holds references to the coin and ruby buttons and the main UI scene.
 */
using UnityEngine;
using IO.Swagger.Model;


public class LFShopPanel : MonoBehaviour
{
    public UIButton mNormalGachaBtn;
    public UIButton mPremiumGachaBtn;
    public UIButton mCoinBtn;
    public UIButton mRubyBtn;

    public LFMainUIScene mainUIScene;

    private void Start()
    {
        mNormalGachaBtn.onClick.Add(new EventDelegate(OnClickNormalGachaBtn));
        mPremiumGachaBtn.onClick.Add(new EventDelegate(OnClickPremiumGachaBtn));
    }

    private void OnClickNormalGachaBtn()
    {

    }

    private void OnClickPremiumGachaBtn()
    {

    }
}
