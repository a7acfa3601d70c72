/*
 * Registers the item-pickup process, which steers toward the target item until it is gone, used or
 * reached.
 */
using UnityEngine;

public class LFAIProcessItemFactory
{
    //T : 팩토리 객체
    public static void RegistProcess(LFPlayer player)
    {
        LFAIController controller = player.Controller as LFAIController;
        if (controller == null)
            return;

        controller.RegistAIProcess(new LFAIProcessItem_GetItem());
    }
}

//타겟 위치로 이동하는 프로세스
public class LFAIProcessItem_GetItem : LFAIProcessBase
{
    public LFAIProcessItem_GetItem()
    {

    }

    public override bool UpdateLogic(float delta)
    {
        if (mAIData.status != AIPlayerStatus.GETITEM)
            return false;

        LFMapItem item = LFMapItemManager.instance.GetItem(mAIData.targetItemId);
        // A missing or already used item clears the target and forces a new decision.
        if (item == null || item.bUsed)
        {
            mAIData.targetItemId = 0;
            mAIData.immediateThink = true;
            return true;
        }

        Vector3 offsetvector = getPosOffset(item.transform.position);
        // Within 0.1 units the item counts as reached.
        if (offsetvector.magnitude <= 0.1f)
        {
            mAIData.targetItemId = 0;
            mAIData.immediateThink = true;
            return true;
        }

        // The heading is measured from +z and mapped into 0 to 360; an offset of (-1, 0, 0) gives
        // -90, then 270.
        float dir = Mathf.Atan2(offsetvector.x, offsetvector.z) * Mathf.Rad2Deg;
        if (dir < 0f) dir += 360;

        mOwner.Controller.Accel(dir);

        return true;
    }
}
