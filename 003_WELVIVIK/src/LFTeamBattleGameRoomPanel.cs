/*
 * Wires the back and match buttons in Start and passes chat lines on to the chat panel. In Update,
 * keys 1 and 2 post a fixed greeting as the player's own line or as another player's line.
 */
using UnityEngine;

public class LFTeamBattleGameRoomPanel : MonoBehaviour
{
	public LFChatPanel chatPanel;
	public UIButton backBtn;//돌아가기버튼
	public UIButton matchBtn;//게임대기버튼

	private void Start()
	{
		backBtn.onClick.Add (new EventDelegate (OnClickBackBtn));
		matchBtn.onClick.Add (new EventDelegate (OnClickMatchBtn));
	}

	//챗메세지를 보내는 역할을 한다
	public void Chat( bool isMine, string message) {
		chatPanel.Chat (isMine, message);
	}

	private void OnClickBackBtn()
	{
	}

	private void OnClickMatchBtn()
	{
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			Chat (true, "안녕하세요");
		}
		if (Input.GetKeyDown (KeyCode.Alpha2)) {
			Chat (false, "안녕하세요");
		}
	}
}
