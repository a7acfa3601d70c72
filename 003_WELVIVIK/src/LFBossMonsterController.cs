/*
 * Each logic update, the controller looks for the nearest living player inside a square box
 * centred on itself and makes its actor attack that player, at most once every delay seconds. The
 * cooldown clock restarts only when a target is actually chosen, so a search that finds nobody is
 * tried again on the next update.
 */
using UnityEngine;

public class LFBossMonsterController : LFAIController {
    float lastShootTime = 0;
    float delay = 5f;

    public override void OnInit(LFActor player)
    {
        base.OnInit(player);

        GetComponent<BoxCollider2D>().isTrigger = true;

    }

    public override void Attack () {
        base.Attack();
    }

    public override void UpdateLogic (float delta) {
        base.UpdateLogic(delta);

        LFPlayer targetPlayer = GetTargetPlayerForShoot();
        if(targetPlayer) {
            Shoot(targetPlayer);
        }
    }

    LFPlayer GetTargetPlayerForShoot() {
        // Cooldown check against Time.time: with delay 5 and a last shot at 12.0, no target is
        // sought before 17.0.
        if(lastShootTime + delay > Time.time) {
            return null;
        }

        var result = Physics2D.BoxCastAll(transform.position, Vector2.one * 30, 0, Vector2.zero);
        if(result == null) {
            return null;
        }

        int selectIndex = -1;
        // Starting distance, so a hit 1000 units or farther away is never chosen.
        float dis = 1000;

        for(int i=0;i<result.Length;i++) {
            var target = result[i];
            var p = target.transform.GetComponent<LFPlayer>();
            if(p == null) {
                continue;
            }

            if(p.statusEffectManager.CurrentDie()) {
                continue;
            }

            var tmp = Vector3.Distance(transform.position, target.transform.position);
            if(tmp < dis) {
                dis = tmp;
                selectIndex = i;
            }
        }

        if(selectIndex < 0) {
            return null;
        }

        var playerTargt = result[selectIndex].transform.GetComponent<LFPlayer>();
        if(playerTargt) {
            lastShootTime = Time.time;
            return playerTargt;
        }
        return null;
    }

    void Shoot(LFPlayer targetPlayer) {
        actor.OnAttack(targetPlayer);
    }

    void OnTriggerStay2D(Collider2D collision) {
    }


    
}
