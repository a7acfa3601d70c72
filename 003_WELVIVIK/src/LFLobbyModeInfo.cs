/*
 * Fills the lobby mode panel's image, title and map name from the current match-making game mode.
 * It runs on Awake and whenever RefreshModeInfo is called again. Map names come from master data
 * when a record exists, otherwise from fixed fallback strings. A mode not handled by the switch
 * leaves all three fields empty.
 */
using UnityEngine;

public class LFLobbyModeInfo : MonoBehaviour 
{
    public UISprite modeImageSprite;
    public UILabel modeNameLabel;
    public UILabel mapNameLabel;

	// Use this for initialization
	void Awake () 
	{
        RefreshModeInfo();
	}

    public void RefreshModeInfo()
    {
        string imgSpriteName = string.Empty;
        string modeName = string.Empty;
        string mapName = string.Empty;

        switch(Singleton<LFMatchMakingManager>.Instance.curGameMode)
        {
            case LFGameManager.GameMode.Survival:
                {
                    imgSpriteName = "robby_info_survival";
                    modeName = "BATTLE ROYAL";

		            // A null survival record falls back to a fixed map name.
		            if (LFMasterData.Instance.survivalData["survival_01"] != null)
		            {
				        mapName = LFMasterData.GetString(LFMasterData.Instance.survivalData["survival_01"].mapname);
		            }
                    else
                    {
                        mapName = "지하감옥 NO5";
                    }
                }
                break;

			case LFGameManager.GameMode.TeamBattle:
				{
					imgSpriteName = "robby_info_team";
					modeName = "TEAM BATTLE";
					mapName = "전사의 대지";
				}
				break;

            case LFGameManager.GameMode.Story:
                {
                    imgSpriteName = "robby_info_story";
                    modeName = "STORY";

					// Story uses the current episode code. A code with master data shows its
					// episode name; a missing "ep1" gets one fallback, and any other missing code
					// gets another.
					if (LFMasterData.Instance.episodeData.ContainsKey(Singleton<LFMatchMakingManager>.Instance.episodeCode))
		            {
						mapName = LFMasterData.GetString(LFMasterData.Instance.episodeData[Singleton<LFMatchMakingManager>.Instance.episodeCode].episode_name);
					}else if(Singleton<LFMatchMakingManager>.Instance.episodeCode == "ep1")
					{
						mapName = "지하감옥 NO7";
					}
					else 
                    {
                        mapName = "지하감옥 NO6";
                    }
                }
                break;
				
			case LFGameManager.GameMode.Squad:
				{
					// Squad reuses the team battle image but has its own title and map record.
					imgSpriteName = "robby_info_team";
					modeName = "SQUAD";

					if (LFMasterData.Instance.squadData["squad_01"] != null)
					{
						mapName = LFMasterData.GetString(LFMasterData.Instance.squadData["squad_01"].mapname);
					}
					else
					{
						mapName = "WARMING UP";
					}
				}
				break;
        }

        // The fields are written after the switch, so an unhandled mode clears them to empty
        // strings.
        modeImageSprite.spriteName = imgSpriteName;
        modeNameLabel.text = modeName;
        mapNameLabel.text = mapName;
    }
}
