/*
 * Base class for placed traps. Offline, Init takes its id by pre-incrementing
 * LFTrapManager.curLocalViewID, so the first id is 1. On the network, OnPhotonInstantiate finds
 * the owner from instantiation data index 0, calls Init, takes the Photon view id, registers the
 * trap with LFTrapManager and parents it under the manager. OnDestroy removes the trap from the
 * manager's list.
 */
using UnityEngine;

public class LFTrapBase : LFEffectResourceRoot
{
    public int viewID = -1;

    public virtual void Init(LFPlayer owner, Vector3 pos)
    {
        mOwner = owner;

        if (!PhotonNetwork.inRoom)
        {
            viewID = ++LFTrapManager.curLocalViewID;
        }
    }

    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        base.OnPhotonInstantiate(info);

        PhotonView view = GetComponent<PhotonView>();

        if (view == null)
            return;

        int ownerid = (int)view.instantiationData[0];
        LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(ownerid);

        Init(player, transform.position);
        // In a room Init leaves viewID unchanged, so the Photon view id set here becomes the
        // trap's id.
        viewID = view.viewID;
        LFTrapManager.instance.AddTrapList(this);
        transform.parent = LFTrapManager.instance.transform;
    }

    protected virtual void OnDestroy()
    {
        Debug.Log("Remove Trap");
        LFTrapManager.instance.RemoveTrapList(this);
    }
}
