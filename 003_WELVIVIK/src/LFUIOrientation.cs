/*
 * Switches the UI between a portrait and a landscape scene root. Set activates one root, sets the
 * matching screen orientation and UIRoot reference resolution, and registers that root as the game
 * manager's UI scene. Update polls the device orientation unless orientation is locked, and asks
 * the game manager to apply any change. Only Portrait and LandscapeLeft are acted on; any other
 * reading leaves the current layout as it is.
 */
using UnityEngine;

public class LFUIOrientation : MonoBehaviour
{
    public LFGameScene portrait;
    public LFGameScene landscape;

    private UIRoot uiRoot;

    /// <summary>
    /// The float literal forces float division: 16 / 9f is about 1.778, whereas integer 16 / 9
    /// would be 1.
    /// </summary>
    public static readonly float landscapeRatio = 16 / 9f;

    public DeviceOrientation currentOrientation;

    private void Awake()
    {
        this.uiRoot = transform.GetComponentInParent<UIRoot>();
    }

    public void Set(LFGameManager.Orientation orientation)
    {
        switch (orientation)
        {
            case LFGameManager.Orientation.Portrait:
                Screen.orientation = ScreenOrientation.Portrait;
                this.portrait.gameObject.SetActive(true);
                this.landscape.gameObject.SetActive(false);
                // The reference size is 1080 by 1920 in portrait and 1920 by 1080 in landscape,
                // with both fit flags on.
                this.uiRoot.manualWidth = 1080;
                this.uiRoot.manualHeight = 1920;
                this.uiRoot.fitWidth = true;
                this.uiRoot.fitHeight = true;
                LFGameManager.Instance.uiScene = this.portrait;
                break;
            case LFGameManager.Orientation.Landscape:
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                this.portrait.gameObject.SetActive(false);
                this.landscape.gameObject.SetActive(true);
                this.uiRoot.manualWidth = 1920;
                this.uiRoot.manualHeight = 1080;
                this.uiRoot.fitWidth = true;
                this.uiRoot.fitHeight = true;
                LFGameManager.Instance.uiScene = this.landscape;
                break;
        }

        // The camera size is reapplied from the game manager after every switch.
        Camera.main.orthographicSize = LFGameManager.Instance.CameraSize;
    }

    public void OnClickToggle()
    {
        LFGameManager.Instance.ToggleOrientation();
    }

    private void Update()
    {
        if(LFDataManager.systemInfo.orientationLock)
        {
            return;
        }

        if(Input.deviceOrientation == DeviceOrientation.Portrait && 
            currentOrientation != DeviceOrientation.Portrait)
        {
            LFGameManager.Instance.currentOrientation = LFGameManager.Orientation.Portrait;
            LFGameManager.Instance.ApplyOrientation();
            // Recording the applied orientation makes each change fire once instead of on every
            // frame the device is held that way.
            currentOrientation = DeviceOrientation.Portrait;
        }
        else if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft && 
                currentOrientation != DeviceOrientation.LandscapeLeft)
        {
            LFGameManager.Instance.currentOrientation = LFGameManager.Orientation.Landscape;
            LFGameManager.Instance.ApplyOrientation();
            currentOrientation = DeviceOrientation.LandscapeLeft;
        }
    }
}
