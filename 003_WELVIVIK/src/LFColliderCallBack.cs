/*
 * Creates child trigger objects under a parent and relays their trigger events to it. Each factory
 * makes a new GameObject parented under the given object with a reset local transform, then adds a
 * collider and a kinematic, gravity-free Rigidbody. OnTriggerEnter and OnTriggerStay then forward
 * the other collider to callbackObj by SendMessage.
 */
using UnityEngine;
using LFExtensionMethods;

public class LFColliderCallBack : MonoBehaviour
{
    public GameObject	callbackObj;

    public static LFColliderCallBack CreateBoxColliderObj(GameObject parent, Vector3 center, Vector3 size)
    {
        LFColliderCallBack collObj = NexColliderObj(parent);
        if (collObj != null)
        {
            BoxCollider bc = Util.GetOrAddComponent<BoxCollider>(collObj.transform);
            bc.center = center;
            bc.size = size;

            Rigidbody rb = Util.GetOrAddComponent<Rigidbody>(collObj.transform);
			rb.isKinematic = true;
			rb.useGravity = false;
			rb.angularDrag = 0;
        }

        return collObj;
    }

    public static LFColliderCallBack CreateCapsuleCollider(GameObject parent, float radius)
    {
        LFColliderCallBack collObj = NexColliderObj(parent);
        if (collObj != null)
        {
            CapsuleCollider cc = Util.GetOrAddComponent<CapsuleCollider>(collObj.transform);
            cc.radius = radius;
            cc.height = LFSYSTEMCONST.mainCameraDistance;
            // Direction 1 aligns the capsule with the Y axis; its height matches the camera
            // distance.
            cc.direction = 1;
           
            Rigidbody rb = Util.GetOrAddComponent<Rigidbody>(collObj.transform);
            rb.isKinematic = true;
            rb.useGravity = false;
            rb.angularDrag = 0;
        }

        return collObj;
    }

    protected static LFColliderCallBack NexColliderObj(GameObject parent)
    {
        GameObject obj = new GameObject();
        if (obj == null) return null;
        LFColliderCallBack callback = obj.AddComponent<LFColliderCallBack>();
        if (callback == null) return null;
        callback.callbackObj = parent;
        // Parenting before ResetTransformation makes the reset apply to the child's position
        // relative to the parent.
        callback.transform.parent = parent.transform;
		callback.gameObject.ResetTransformation();
        return callback;
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (callbackObj)
            callbackObj.SendMessage("OnTriggerEnter", other);
    }

    protected void OnTriggerStay(Collider other)
    {
        if (callbackObj)
			callbackObj.SendMessage("OnTriggerStay", other);
    }
}
