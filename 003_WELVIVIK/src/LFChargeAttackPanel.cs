/*
 * Drives the charge-attack gauge. InitPanel finds the ChargePanel child under a parent and makes
 * it the static Instance, and OnStartCharge records the press position. Each frame, Update reads
 * the current test player's charge percent, fills the progress bar, swaps the normal and max gauge
 * sprites, rotates the direction indicator toward the drag and keeps the panel over the player on
 * screen. Update does nothing until the game has started and a charge is in progress, and
 * OnEndCharge empties the gauge and stops that work.
 */
using UnityEngine;

public class LFChargeAttackPanel : MonoBehaviour
{
    public GameObject rotateRoot;
    public UIProgressBar progressBar;
    public UISprite gaugeSprite;
	public UISprite gaugeMaxSprite;

    protected bool isStartCharge;
    protected Vector3 curInputPos = Vector3.zero;
	private Vector3 chargeStartPostion = Vector3.zero;
	
	/// <summary>
	/// Set only by Init, so Instance stays null until InitPanel finds the panel.
	/// </summary>
	private static LFChargeAttackPanel instance = null;
        
    public static LFChargeAttackPanel Instance
    {
        get { return instance; }
    }

    public static void InitPanel(GameObject parent)
    {
        LFChargeAttackPanel component = null;
        if(parent == null)
        {
            return;
        }

        Transform findTrans = Util.FindDeepChild(parent.transform, "ChargePanel");

        if (findTrans != null)
        {
            component = findTrans.gameObject.GetComponent<LFChargeAttackPanel>();
        }

        if(component)
        {
            component.Init();
        }
    }
    
    public void Init()
    {
        LFChargeAttackPanel.instance = this;
        OnEndCharge();
    }

    public void OnStartCharge(Vector3 pos)
    {
        // Resets first so a new press starts from an empty gauge; the indicator stays hidden until
        // Update sees at least 10 percent.
        OnEndCharge();
        isStartCharge = true;
        curInputPos = pos;
        chargeStartPostion = pos;
		gameObject.SetActive(true);
		rotateRoot.SetActive(false);
    }

    private void StartCharge(float value)
    {
        rotateRoot.SetActive(true);
		
        if (progressBar)
        {
            progressBar.value = value;
        }
		gaugeMaxSprite.gameObject.SetActive(false);
    }

    public void OnUpdateCharge(Vector3 pos)
    {
        curInputPos = pos;
        if (!gameObject.activeSelf)
        {
            StartCharge(getChargeValue());
        }
    }

    public void OnEndCharge()
    {
        if (progressBar)
        {
            progressBar.value = 0.0f;
        }
		gaugeMaxSprite.gameObject.SetActive(false);
        isStartCharge = false;
    }

    protected float getChargeValue()
    {
        var player = LFGameManager.GetCurTestPlayer();
        if (player == null)
        {
            return 0.0f;
        }
        // Clamped to 1 so the bar never overfills; for example, a controller value of 1.3 shows as
        // a full gauge.
        return Mathf.Min(player.Controller.GetChargePercent(), 1.0f);
    }

    void Update()
    {
        if(!LFGameManager.Instance.isGameStart)
        {
            return;
        }

        if(!isStartCharge)
        {
            return;
        }
        var player = LFGameManager.GetCurTestPlayer();
        if (player == null)
        {
            return;
        }
        var percent = getChargeValue();

        // A zero percent ends the charge: the gauge is reset and isStartCharge is cleared, so
        // later frames return early until OnStartCharge is called again.
        if(percent == 0.0f)
        {
            OnEndCharge();
            return;
        }

        // The indicator appears only once the charge reaches 0.1; below that, the frame returns
        // with the gauge untouched.
        if(!rotateRoot.activeSelf)
        {
            if(percent < 0.1f)
            {
                return;
            }
            StartCharge(percent);
        }
        
        if (progressBar)
        {
            progressBar.value = percent;
        }

        gaugeSprite.gameObject.SetActive(percent < 1.0f);
        gaugeMaxSprite.gameObject.SetActive(percent >= 1.0f);
        // Drag vector in world space from where the press began to the current input, with both
        // points converted through the main camera.
        Vector3 dir = Camera.main.ScreenToWorldPoint(curInputPos) - Camera.main.ScreenToWorldPoint(chargeStartPostion);
        Vector3 v = dir;
		v = dir;
		// The direction is negated only when inverse view is enabled in both the system settings
		// and the current game.
		if(LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
		{
			v = v *-1;
		}
        // Atan2(x, -z) gives the angle in the ground plane; for example, a drag with x=1 and z=0
        // gives 90 degrees, which the -90 offset below turns into a Z rotation of 0.
        float angle =  Mathf.Atan2(v.x, -v.z) * Mathf.Rad2Deg;
        Quaternion q = rotateRoot.transform.rotation;
        q.eulerAngles = new Vector3(0, 0, angle - 90);
        rotateRoot.transform.rotation = q;
        // Projects the player to screen space, then back through the UI camera, so the panel sits
        // on the player in UI coordinates; z is zeroed to keep it on the UI plane.
        Vector3 playerPosScreen = Camera.main.WorldToScreenPoint(player.transform.position);
        playerPosScreen = UICamera.mainCamera.ScreenToWorldPoint(playerPosScreen);
        playerPosScreen.z = 0;
        transform.position = playerPosScreen;
    }
}
