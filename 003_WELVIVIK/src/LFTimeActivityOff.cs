/*
 * Deactivates its game object once activityOffTime seconds have passed after Start.
 */
using UnityEngine;


public class LFTimeActivityOff : MonoBehaviour
{
    public float activityOffTime;

    void Start()
    {
        Invoke("ActivityOff", activityOffTime);
    }

    void ActivityOff()
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
    }
}
