/*
 * A debug driver that bypasses pattern selection. On each frame UpdateLogicFrame checks key
 * presses and triggers boss actions directly against the local player. Z attacks that player by
 * target with pattern 1. X, C, V and B attack at the angle from the boss to that player with
 * patterns 2 to 5. N sets the BossEnd status with 6, and Home and PageUp switch the phase by name.
 */
using UnityEngine;

public class LFBossAIThinkDV2_Test : LFBossAIThinkBase
{
    public LFBossAIThinkDV2_Test()
        : base()
    {
    }

    public override void UpdateLogicFrame(float delta)
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer() as LFPlayer;
            bossPlayer.OnAttackByTarget(1, myplayer);

        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer() as LFPlayer;
            // The angle is measured again on each press from the boss's current position to the
            // player's current position, so the attack aims where the player stands at that
            // moment.
            float angle = Util.GetDegreeFromVectors(bossPlayer.transform.position, myplayer.transform.position);
            bossPlayer.OnAttackByAngle(2, angle);
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer() as LFPlayer;
            float angle = Util.GetDegreeFromVectors(bossPlayer.transform.position, myplayer.transform.position);
            bossPlayer.OnAttackByAngle(3, angle);
        }

        if (Input.GetKeyDown(KeyCode.V))
        {
            LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer() as LFPlayer;
            float angle = Util.GetDegreeFromVectors(bossPlayer.transform.position, myplayer.transform.position);
            bossPlayer.OnAttackByAngle(4, angle);
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer() as LFPlayer;
            float angle = Util.GetDegreeFromVectors(bossPlayer.transform.position, myplayer.transform.position);
            bossPlayer.OnAttackByAngle(5, angle);
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            bossPlayer.statusEffectManager.SetPlayerStatus(PlayerStatus.BossEnd, 6);
        }

        if (Input.GetKeyDown(KeyCode.Home))
        {
            bossPlayer.customLogic.ChangePhase("BOSS_DV2_MASKOFF");
        }

        if (Input.GetKeyDown(KeyCode.PageUp))
        {
            bossPlayer.customLogic.ChangePhase("BOSS_DV2_BERSERKER");
        }

    }
}
