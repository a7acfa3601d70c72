using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kill feed: newest entry on top, each entry removed after 2.5 s.
/// </summary>
public class LFKillStatusPanel : MonoBehaviour {

	private const float PANEL_HEIGHT = 72f;

	public GameObject killObject;

	public GameObject killerObj;
	public UISprite killerNPCSprite;
	public UILabel killerNameLabel;
	public UISprite killerIcon;
	public UISprite killerFrame;		//kill, die 이미지

	public GameObject dieObj;
	public UILabel dieNameLabel;
	public UISprite dieIcon;
	public UISprite dieFrame;

	private List<GameObject> killObjectList = new List<GameObject>();

	void Start () {
		
	}
	
	void Update () 
	{
#if UNITY_EDITOR
		// In the editor, pressing A spawns a sample kill entry for trying out the layout.
		if( Input.GetKeyDown( KeyCode.A ) )
		{
			ShowKill( PunTeams.Team.A, "Killer", "kg", PunTeams.Team.B, "Die", "pp" );
		}
#endif
	}

	public void ShowKill( PunTeams.Team killerTeam, string killerName, string killerRace, PunTeams.Team dieTeam, string dieName, string dieRace )
	{
		LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		// Nothing is shown until the local player exists, because colours depend on its name and
		// team.
		if( myPlayer == null)
		{
			return;
		}

		GameObject newObj = Instantiate( killObject, killObject.transform.parent );
		newObj.SetActive( true );

		//이상하게 프리팹 연결 안되서 먹통...,....
		killerObj = newObj.transform.Find("Tween/Killer").gameObject;
		killerFrame = killerObj.GetComponent< UISprite >();
		killerNameLabel = killerObj.transform.Find("Name").GetComponent< UILabel >();
		killerIcon = killerObj.transform.Find("KillerIcon").GetComponent< UISprite >();



		killerNPCSprite = newObj.transform.Find("Tween/KillerNPC").GetComponent< UISprite >();

		dieObj = newObj.transform.Find("Tween/Die").gameObject;
		dieFrame = dieObj.GetComponent< UISprite >();
		dieNameLabel = dieObj.transform.Find("Name").GetComponent< UILabel >();
		dieIcon = dieObj.transform.Find("DieIcon").GetComponent< UISprite >();

		bool amIKiller = ( killerName == myPlayer.userName );
		bool amIDie = ( dieName == myPlayer.userName );

		// Team none never counts as the same team, so free-for-all kills use the enemy colours.
		bool isTeamKiller = ( killerTeam != PunTeams.Team.none && killerTeam == myPlayer.team );
		bool isTeamDie = ( dieTeam != PunTeams.Team.none && dieTeam == myPlayer.team );

		//NPC or other
		if( killerName.Length > 0 )
		{
			killerNPCSprite.gameObject.SetActive( false );
			killerNameLabel.text = killerName;
			killerNameLabel.color = ( amIKiller == true ? LFColorDefine.GREEN : ( isTeamKiller == true ? LFColorDefine.BLUE : LFColorDefine.ORANGE ) );

			killerIcon.spriteName = string.Format( "battle_profile_{0}", killerRace );
			killerObj.gameObject.SetActive( true );
		}
		else
		{
			killerNPCSprite.gameObject.SetActive( true );
			killerObj.gameObject.SetActive( false );
		}

		killerFrame.spriteName = amIKiller == true ? "status_thumb_my" : ( isTeamKiller == true ? "status_thumb_team" : "status_thumb_enemy" );
		dieFrame.spriteName = amIDie == true ? "status_thumb_my" : ( isTeamDie == true ? "status_thumb_team" : "status_thumb_enemy" );

		dieNameLabel.text = dieName;
		dieNameLabel.color = ( amIDie == true ? LFColorDefine.GREEN : ( isTeamDie == true ? LFColorDefine.BLUE : LFColorDefine.ORANGE ) );

		dieIcon.spriteName = string.Format( "battle_profile_{0}", dieRace );

		killObjectList.Insert( 0, newObj );
		SetPostion();
		// One removal per entry shown; each call takes the oldest entry left, so entries leave in
		// arrival order.
		Invoke( "RemoveLast", 2.5f );
	}

	//개별 포지션 세팅
	private void SetPostion()
	{
		for( int i = 0; i < killObjectList.Count; ++i )
		{
			// Stacks entries downward, PANEL_HEIGHT apart, with index 0 at the top.
			killObjectList[ i ].transform.localPosition = new Vector3( 0f, -PANEL_HEIGHT * i );
		}
	}

	private void RemoveLast()
	{
		GameObject last = killObjectList[ killObjectList.Count - 1 ];

		//아래로 내리는 애니메이션이 있는데 바로 삭제해서 애니메이션 제거. ( 근데 이 방법은 유니티 5.4.1f1용 )
		TweenPosition tweenPos = last.GetComponentInChildren< TweenPosition >( true );
		float removeTime = 0.2f;
		if( tweenPos != null )
		{
			tweenPos.PlayReverse();
			tweenPos.ResetToBeginning();
			// Destruction waits for the tween's duration, or 0.2 s if there is no tween.
			removeTime = tweenPos.duration;
		}

		Destroy( last, removeTime );

		// Taken out of the list immediately so the next removal finds the next-oldest entry.
		killObjectList.Remove( last );
	}
}
