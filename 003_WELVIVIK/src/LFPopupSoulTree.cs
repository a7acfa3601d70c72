using UnityEngine;
using G;

/// <summary>
/// Popup that does nothing but hide itself when the close button is pressed.
/// </summary>
public class LFPopupSoulTree : MonoBehaviour
{
    public UIButton btnClose = null;

    private void Awake()
    {
        // Handler is added in Awake, so btnClose must be set in the inspector before the object
        // wakes.
        btnClose.onClick.Add(new EventDelegate(OnClickBtnClose));
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnClickBtnClose()
    {
        gameObject.SetActive(false);
    }
}
