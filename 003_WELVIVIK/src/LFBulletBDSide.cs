/*
 * Animates four feather children of a pooled effect so they slide outward from where they started.
 * Each feather follows its own heading, fanned 5 degrees either side of the root's facing, by the
 * same distance the root has moved across the ground. Start caches the feathers, headings and
 * start positions, and Update repositions the feathers each frame. The pool callbacks rerun Start
 * on reuse and reset the feathers on release.
 */
using Photon;
using UnityEngine;

public class LFBulletBDSide : PhotonObjectPoolItem
{
    private GameObject[] feather = new GameObject[4];
    private Vector2[] direction = new Vector2[4];
    private Vector3[] oldPosition = new Vector3[4];
    private Vector3 oldOwnerPosition;
    private bool enableEffect = false;
    private float ownerRotation;

    private void Start()
    {
        enableEffect = false;
        ownerRotation = transform.localEulerAngles.y + 90f;
        for(int i = 0; i < feather.Length; i++)
        {
            // Even-indexed feathers tilt +5 degrees and odd ones -5, so feathers 1 and 3 fan one
            // way and feathers 2 and 4 the other.
            float angle = (i % 2 == 0) ? 5f : -5f;
            feather[i] = Util.FindDeepChild(transform, "feather" + (i + 1)).gameObject;
            direction[i] = Util.DegreeToVector2(ownerRotation + angle).normalized;
            feather[i].transform.localEulerAngles = angle * Vector3.up;
            oldPosition[i] = feather[i].transform.position;
        }
        oldOwnerPosition = transform.position;
        enableEffect = true;
    }

    private void Update()
    {
        if (!enableEffect)
        {
            return;
        }


        Vector3 currentOwnerPosition = transform.position;

        // Copying the current height makes the distance purely horizontal; e.g. a move from
        // (0,0,0) to (3,2,4) counts as 5.
        oldOwnerPosition.y = currentOwnerPosition.y;
        float ownerMoveDelta = (currentOwnerPosition - oldOwnerPosition).magnitude;

        for(int i = 0; i < feather.Length; i++)
        {
            if(feather[i] == null)
            {
                continue;
            }

            Vector3 featherPosition = oldPosition[i] + new Vector3(direction[i].y, 0f, direction[i].x).normalized * ownerMoveDelta;
            featherPosition.y = oldOwnerPosition.y;
            feather[i].transform.position = featherPosition;
        }
    }

    public override void OnActivePoolItem()
    {
        base.OnActivePoolItem();
        // Rerunning Start on activation recomputes the headings from the root's current rotation
        // and re-records start positions for each reuse.
        Start();
    }

    public override void OnDeactivePoolItem()
    {
        enableEffect = false;
        base.OnDeactivePoolItem();
        for(int i = 0; i < feather.Length; i++)
        {
            if(feather[i] == null)
            {
                continue;
            }
            feather[i].transform.localPosition = Vector3.zero;
            feather[i].transform.localEulerAngles = Vector3.up;
        }
    }
}
