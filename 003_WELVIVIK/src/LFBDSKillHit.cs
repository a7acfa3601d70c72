/*
 * Carries an effect from the hit target's center back to the owner's left-hand bone over
 * effectDuration (0.5 s), then spawns a heal effect at the hand and removes itself. StartEffect
 * must run first, because it sets mOwner, the start point and the hand bone that OnUpdate reads
 * every frame. OnUpdate re-reads the hand position each frame so the effect follows a moving hand,
 * and it destroys the effect early if the owner is dead.
 */
using UnityEngine;

//Effect를 통해 범위탐지와 시간을 컨트롤

public class LFBDSKillHit : LFEffectResourceRoot
{
    protected Vector3 targetPosition;    

    Transform handTransform = null;
    float effectDuration = 0.5f;

    public void StartEffect(LFActor owner, LFActor target)
    {
        mOwner = owner;
        targetPosition = target.GetCenterTransform().position;

        //이펙트의 시작좌표를 타겟에 위치 시킴
        ChangePosition(target.transform.position);
        curDuration = 0f;
        // This is a 1.5 s timer. If mOwner is null, OnUpdate returns before its own destroy calls,
        // so this timer is what removes the effect.
        SetSelfDelete(effectDuration + 1f);

        CheckAndSetEnemyEffect(owner);


        handTransform = Util.FindDeepChild(mOwner.transform, "Bip001 L Hand");
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        //소유자 이벤트
        if(mOwner == null)
            return;

        //소유자가 죽었을 경우
        if (mOwner.statusEffectManager.CurrentDie())
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject);
            return;
        }

        Vector3 handPosition = handTransform.position;

        //위치 이동
        curDuration += Time.deltaTime;

        //이펙트 최대 시간에 도달하였을 경우        
        if (curDuration >= effectDuration)
        {
            //회복 이펙트를 소환 시킴
            MakeHealEffect(handPosition);
            // 이펙트 소멸
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject);
            return;
        }

        // t = curDuration / effectDuration, so 0.25 s in gives t = 0.5, halfway between the target
        // point and the hand's current position.
        handPosition = Vector3.Slerp(targetPosition, handPosition , curDuration / effectDuration);

        ChangePosition(handPosition);

    }
    
    void MakeHealEffect(Vector3 pos)
    {
        //자신을 중심지로 하여 회복 이펙트를 소환함
        GameObject self = LFGameManager.EffectPrefabs.CreateGameObject("BD/BD_SkillHeal", Vector3.zero, Vector3.zero, 0);

        if (self)
        {
            var effectRoot = self.GetComponent<LFEffectResourceRoot>();
            if (effectRoot)
            {
                effectRoot.ChangePosition(pos);
                effectRoot.CheckAndSetEnemyEffect(mOwner);
                effectRoot.SetSelfDelete(2f);
            }
        }
    }
}
