/*
 * Debug console panel. Text typed into the input is submitted as a command word plus up to two
 * numeric arguments, and a switch applies it to game-wide state: LFDataManager.systemInfo flags,
 * the current game rule, end-of-game network messages, the boss HP or user currencies. Start wires
 * the close button and the submit handler, and closing destroys the whole panel object.
 * ShowFPSCounter adds or removes an on-screen FPS, memory and device-info overlay on the main
 * camera.
 */
using UnityEngine;

public class LFCheatPanel : MonoBehaviour {
    public UIButton close;
    public UIToggle off, on;
    public UIInput cheatInput;
    
    void Start () {
        close.onClick.Add(new EventDelegate(OnClickCloseBtn));
        cheatInput.onSubmit.Add(new EventDelegate(OnCheatInput));
    }

    void OnClickCloseBtn()
    {
        Destroy(gameObject);
    }

    void OnCheatInput()
    {
        // Inputs shorter than two characters are ignored and, unlike every other path, are not
        // cleared from the box.
        if (cheatInput.value.Length < 2)
            return;

        // Splits on single spaces: "bosshp 500" gives cmd "bosshp" and arg 500. A missing or
        // non-numeric argument leaves arg at 0, because TryParse writes 0 on failure. A double
        // space makes str[1] empty, so arg is 0 there too.
        var str = cheatInput.value.Split(' ');
        string cmd = str[0];
        string param = string.Empty;
        int arg=0;
        if (str.Length > 1)
        {
            param = str[1];
            int.TryParse(param, out arg);
        }
        string param2 = string.Empty;
        int arg2 = 0;
        if (str.Length > 2)
        {
            param2 = str[2];
            int.TryParse(param2, out arg2);
        }

        switch (cmd)
        {
            // Toggle commands treat 0 as off and any other number as on, so "god" alone or "god x"
            // turns invincibility off.
            case "god":
                LFDataManager.systemInfo.invincible = arg == 0 ? false : true;
                break;
            case "timestop":
                LFDataManager.systemInfo.timeStop = arg == 0 ? false : true;
                break;
            case "die":
                LFGameManager.GetCurTestPlayer().statusEffectManager.ApplyStatus(PlayerStatus.Die, 1f);
                break;
            case "skillon":
                LFDataManager.systemInfo.skillOn = arg == 0 ? false : true;
                break;
            case "restart":
                UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
                break;
            case "showfps":
                ShowFPSCounter(arg == 0 ? false : true);
                break;

            // <---  Online Cheat  --->
            case "gamefinish":
                // Ends the match according to the game mode. Story finishes locally, while
                // Survival, Squad and TeamBattle send an end message through LFNetworkManager. Any
                // other mode does nothing.
                switch (LFGameManager.Instance.gameMode)
                {
                    case LFGameManager.GameMode.Story:
                        LFGameManager.Instance.GameFinishEventStory(1, LFGameRule.RESULT.TIMEOVER);       // Cheat: Input 1, losing team
                        break;
                    case LFGameManager.GameMode.Survival:
                        LFNetworkManager.Instance.SendServerPluginSurvivalGameEnd(1);   // Cheat: Input 1, losing team
                        break;
                    case LFGameManager.GameMode.Squad:
                        LFNetworkManager.Instance.SendServerPluginSquadEnd(PunTeams.Team.A, 1);
                        break;
                    case LFGameManager.GameMode.TeamBattle:
                        LFNetworkManager.Instance.SendServerPluginTeamBattleEnd(PunTeams.Team.A);
                        break;
                }
                break;
            case "sleepmode":
                // Flips sleep mode to the opposite of its current state; arguments are ignored.
                LFGameManager.Instance.SleepModeActive(!LFGameManager.Instance.IsSleepModeActive());
                break;
            case "endtutorial":
                // Acts only when the running rule is a tutorial rule. In any other mode the cast
                // yields null and nothing happens.
                LFTutorialRule rule = LFGameManager.Instance.Rule as LFTutorialRule;
                if (rule != null)
                {
                    rule.EndTutorial();
                }
                break;
            case "chapterend":
                LFStoryRule rule2 = LFGameManager.Instance.Rule as LFStoryRule;
                if (rule2 != null)
                {
                    // Inside a Photon room, the chapter end goes out as a trigger event carrying
                    // the current chapter code. Offline, the story rule ends the chapter directly.
                    if (PhotonNetwork.inRoom)
                    {
                        LFNetworkManager.Instance.SendTriggerEvent(1, rule2.curChapterData.chapter_code, 0, string.Empty, string.Empty);
                    }
                    else
                    {
                        rule2.ChapterEnd();
                    }
                }
                break;
            case "bosshp":
                var boss = LFGameManager.Instance.ActorManager.BossPlayer;
                // Sets the boss HP to the argument, so a missing argument sets it to 0. Nothing
                // happens when there is no boss.
                if (boss != null)
                    boss.SetHp(arg);
                break;
            case "servertime":
                Debug.Log(LFUserData.Instance.CurrentServerTime.ToLongTimeString());
                break;
            case "testplayer":
                LFGameManager.testPlayerIndex = arg;
                break;
            case "addbadge":
                LFUserData.Instance.CheatBadge(arg);
                break;
            case "addmaterion":
                LFUserData.Instance.CheatMaterion(arg);
                break;
            case "addticket":
                LFUserData.Instance.CheatTicket(arg);
                break;
        }
        // Cleared after every accepted input, including unknown commands, which fall through the
        // switch with no effect.
        cheatInput.value = string.Empty;
    }

    /// <summary>
    /// A GUILayer on the main camera marks that the overlay is present. Showing does nothing if it
    /// already exists, and hiding does nothing if it does not.
    /// </summary>
    public void ShowFPSCounter(bool show)
    {
        var cam = Camera.main;
        var guiLayer = cam.GetComponent<GUILayer>();
        if (show)
        {                     
            if (guiLayer == null)
            {
                // Adds the marker GUILayer, then the counter, with FPS, memory and device info all
                // anchored at the lower centre in font size 32.
                cam.gameObject.AddComponent<GUILayer>();
                var fps = CodeStage.AdvancedFPSCounter.AFPSCounter.AddToScene();
                fps.FontSize = 32;
                fps.fpsCounter.Enabled = true;
                fps.fpsCounter.Anchor = CodeStage.AdvancedFPSCounter.Labels.LabelAnchor.LowerCenter;

                fps.memoryCounter.Enabled = true;
                fps.memoryCounter.PreciseValues = true;
                fps.memoryCounter.MonoUsage = true;
                fps.memoryCounter.Anchor = CodeStage.AdvancedFPSCounter.Labels.LabelAnchor.LowerCenter;

                fps.deviceInfoCounter.Enabled = true;
                fps.deviceInfoCounter.Color = Color.black;
                fps.deviceInfoCounter.Anchor = CodeStage.AdvancedFPSCounter.Labels.LabelAnchor.LowerCenter;
            }
        }
        else
        {
            if (guiLayer != null)
            {
                // Removes both the marker layer and the counter, so a later show adds them again.
                Destroy(guiLayer);
                CodeStage.AdvancedFPSCounter.AFPSCounter.Dispose();
            }
        }
    }
}
