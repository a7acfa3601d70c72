/*
 * Registers the warning-area avoidance process only when the game mode is Survival; other modes
 * get nothing.
 */
using UnityEngine;

public class LFAIProcessRuleSurvivalFactory
{
    //T : 팩토리 객체
    public static void RegistProcess(LFPlayer player)
    {
        LFAIController controller = player.Controller as LFAIController;
        if (controller == null)
            return;

        if (LFGameManager.Instance.gameMode != LFGameManager.GameMode.Survival)
            return;

        controller.RegistAIProcess(new LFAIProcess_AvoidWarningBlock());
    }
}
