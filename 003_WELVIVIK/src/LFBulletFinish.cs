using UnityEngine;

/// <summary>
/// Timer that calls OnBulletFinish exactly once, bulletDuration seconds after Start.
/// </summary>
public class LFBulletFinish : MonoBehaviour {

    public float bulletDuration = 1.0f; //총알의 생존시간
    protected float curDuration;    //총알이 끝나려면 현재 시간이 어느정도 되었나?
    private bool isStarted = false;
    // Use this for initialization
    virtual protected void Start ()
    {
        isStarted = true;
        curDuration = 0.0f;
    }
	
	// Update is called once per frame
	virtual protected void Update ()
    {
        if (!isStarted)
        {
            return;
        }
        curDuration += Time.deltaTime;
        if (curDuration >= bulletDuration)
        {
            OnBulletFinish();
            isStarted = false;
        }
    }

    virtual protected void OnBulletFinish()
    {

    }
}
