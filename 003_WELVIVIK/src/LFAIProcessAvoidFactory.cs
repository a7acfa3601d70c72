/*
 * Checks that the player has an LFAIController but registers no avoid process.
 */
using UnityEngine;

public class LFAIProcessAvoidFactory
{
    //T : 팩토리 객체
    public static void RegistProcess(LFPlayer player)
    {
        LFAIController controller = player.Controller as LFAIController;
        if (controller == null)
            return;


    }
}
