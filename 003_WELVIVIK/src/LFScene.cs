/// <summary>
/// Base scene component that holds an input control panel and virtual game-flow hooks for start,
/// ready, finish, Photon player disconnect and AI takeover, each with an empty body.
/// </summary>
public class LFScene : UnityEngine.MonoBehaviour
{
    public LFInputControlPanel inputControlPanel;
    public LFScene()
    {
    }
    public virtual void GameStart()
    {
    }
    public virtual void FinishGame(PunTeams.Team winTeam)
    {
    }
    public virtual void GameReadyGo()
    {
    }
    public virtual void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
    }
    public virtual void ChangePlayerToAI(int oldPlayerID, LFPlayer player)
    {
    }
}
