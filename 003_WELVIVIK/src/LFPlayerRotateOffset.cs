/*
 * When inversion is enabled, tilts this transform 60 degrees and turns it 180 degrees in inverse
 * view.
 */
using UnityEngine;

public class LFPlayerRotateOffset : MonoBehaviour
{
    private LFActor mOwner;

    public void Init(LFActor owner)
    {
        mOwner = owner;

        if (LFDataManager.systemInfo.enableInverse)
            transform.localEulerAngles = LFGameManager.Instance.isInverseView ? new Vector3(60f, 180f) : new Vector3(60f, 0f);
    }

    void Update()
    {

    }
}
