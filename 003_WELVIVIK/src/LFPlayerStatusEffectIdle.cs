/*
 * While active, checks that the owner has a view that is an LFActor3DView with an animator
 * controller, and returns early at each missing step. It does not call the base update.
 */
using UnityEngine;

public class LFPlayerStatusEffectIdle : LFPlayerStatusEffectBase
{
    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    UpdateStatusEffect()
    {
        if (mActiveStatusEffect == false)
            return;

        if (mOwner.View == null)
            return;

        LFActor3DView view = mOwner.View as LFActor3DView;
        if (view == null ||
            view.animatorContoller == null)
            return;
    }
}
