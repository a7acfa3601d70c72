/*
 * Drives one spawned character through numbered animations and playback speeds, and starts frame
 * recording of it. OnChangeChar replaces the child character, keeps its animator controller and
 * registers OnCharAnimStateExit as its state-exit callback. Key presses and button handlers change
 * animIndex and charAnimSpeedIndex, which then go to the controller and labels. OnCapture resets
 * to animation 0 and, one second later, StartCapture asks the main camera's recorder for frames
 * and restarts the chosen animation. Replays and the capture delay share this component's Invoke
 * queue.
 */
using UnityEngine;

public class CaptureToolCharRoot : MonoBehaviour
{
    /// <summary>
    /// Set only by OnChangeChar, and every animation and speed call goes through it, so
    /// OnChangeChar must succeed first.
    /// </summary>
    LFPlayerAnimatorController charController = null;

    protected int animIndex = 0;
    /// <summary>
    /// True from OnCapture until StartCapture runs. While it is set, OnCharAnimStateExit does not
    /// run CancelInvoke, which would also cancel the pending StartCapture.
    /// </summary>
    protected bool isCapture = false;

    public UILabel charNameLabel = null;
    public UILabel animNameLable = null;
    public UILabel aninSpeedLabel = null;

    public GameObject charPrefab = null;

    int charAnimSpeedIndex = 0;
    void Start()
    {
        OnChangeChar();

        isCapture = false;
    }

    void Update()
    {
        CheckKey();
    }

    void CheckKey()
    {
        if (Input.GetKeyDown(KeyCode.PageUp))
        {
            ChangeAnim(animIndex - 1);
        }

        if (Input.GetKeyDown(KeyCode.PageDown))
        {
            ChangeAnim(animIndex + 1);
        }

        // Digit keys pick animations 0 to 9 directly. Minus picks 10.
        if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            ChangeAnim(0);
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            ChangeAnim(1);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            ChangeAnim(2);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            ChangeAnim(3);
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            ChangeAnim(4);
        }

        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            ChangeAnim(5);
        }

        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            ChangeAnim(6);
        }

        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            ChangeAnim(7);
        }

        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            ChangeAnim(8);
        }

        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            ChangeAnim(9);
        }

        if (Input.GetKeyDown(KeyCode.Minus))
        {
            ChangeAnim(10);
        }
    }

    void OnCharAnimStateExit(AnimatorStateInfo info)
    {
        // Animations 0, 5 and 6 are not replayed from here. Every other animation restarts 1 /
        // speed seconds after its state exits, for example 0.5 s at speed 2.
        if (animIndex == 0 || animIndex == 5 || animIndex == 6)
        {
            return;
        }

        if (isCapture == true)
        {
            return;
        }

        // Clears any earlier pending replay, so only one is queued.
        CancelInvoke();
        Invoke("ChangeCurAnim", 1f / GetAnimSpeed());
    }

    void ChangeCurAnim()
    {        
        charController.ChangeAnimationForCapture(animIndex);
    }

    void ChangeAnim(int index)
    {
        // Clamps the index to 0..11, so PageUp at 0 stays at 0. Index 11 is accepted, but no name
        // exists for it, so the label shows NONE.
        animIndex = Mathf.Max(0, Mathf.Min(11, index));

        ChangeAnimName(animIndex);

        ChangeCurAnimSpeed();

        CancelInvoke();
        charController.ChangeAnimationForCapture(animIndex);
    }

    public void OnChangeChar()
    {
        Debug.Log(@"ChangeChar : " + charPrefab.name);

        CancelInvoke();

        // A prefab without the controller changes nothing, and the current character stays.
        if(charPrefab.GetComponent<LFPlayerAnimatorController>() == null)
        {
            return;
        }

        // The previous character is destroyed before the new one is parented here.
        NGUITools.DestroyChildren(transform);

        GameObject newChar = GameObject.Instantiate(charPrefab);
        newChar.transform.parent = transform;
        newChar.transform.localScale = Vector3.one;
        newChar.transform.localPosition = new Vector3(0f, -0.2f, 0f);
        newChar.transform.localEulerAngles = new Vector3(0f, 180f, 0f);

        charController = newChar.GetComponent<LFPlayerAnimatorController>();
        charController.ChangeAnimationForCapture(0);
        charController.SetStateExitDelegate(OnCharAnimStateExit);        

        animIndex = 0;
        isCapture = false;

        charNameLabel.text = charPrefab.name;

        ChangeCurAnimSpeed();
    }

    public void OnResetTransform()
    {
        transform.localEulerAngles = Vector3.zero;
        transform.localPosition = new Vector3(2.4f, 3.07f, 0.0f);
        transform.localScale = Vector3.one * 2.0f;
    }

    public void OnCapture()
    {
        charController.ChangeAnimationForCapture(0);

        isCapture = true;
        Invoke("StartCapture", 1f);
    }

    void StartCapture()
    {
        // Records at least 24 frames, and more at slow speeds. Speed 0.2 gives (int)(24 / 0.2) =
        // 120, and speed 2 gives 12, which is raised to 24.
        int totalFrames = Mathf.Max(24, (int)(24f / GetAnimSpeed()));

        TransparentBackgroundScreenshotRecorder recorder = Camera.main.GetComponent<TransparentBackgroundScreenshotRecorder>();
        if (recorder != null)
        {
            recorder.StartCapture(charPrefab.name, totalFrames);
            // Restarts the chosen animation as recording begins. With no recorder on the main
            // camera, nothing is recorded and the animation stays on 0.
            ChangeAnim(this.animIndex);
        }
        isCapture = false;
    }

    void ChangeAnimName(int index)
    {
        string[] animNames = { "IDLE", "MOVE", "RUN", "ATTACK", "SKILL", "AIR", "DOWN", "FIREMOVE", "STUN", "KNOCKBACK", "AYA" };
        if (index >= 0 && index < animNames.Length)
        {
            animNameLable.text = animNames[index];
        }
        else
        {
            animNameLable.text = "NONE";
        }
    }

    float GetAnimSpeed()
    {        
        float[] speeds = { 1f, 1.5f, 2f, 4f, 0.2f, 0.5f, 0.8f };
        return speeds[charAnimSpeedIndex];
    }

    public void OnNextChangeAnimSpeed()
    {
        charAnimSpeedIndex++;
        // Cycles through the seven speeds in GetAnimSpeed and wraps from 0.8 back to 1.
        if (charAnimSpeedIndex >= 7)
        {
            charAnimSpeedIndex = 0;
        }

        ChangeCurAnimSpeed();
    }

    void ChangeCurAnimSpeed()
    {
        ChangeAnimSpeed(GetAnimSpeed());
    }

    void ChangeAnimSpeed(float speed)
    {        
        charController.SetAnimSpeed(speed);
        aninSpeedLabel.text = "X " + speed.ToString();
    }
}
