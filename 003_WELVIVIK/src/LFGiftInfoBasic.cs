using UnityEngine;

// 기프트 박스 임무 보기 패널 관리
public class LFGiftInfoBasic : MonoBehaviour {
	
	private UISprite iconItem;
	private UILabel desc;
	private UILabel labelCount;
	
	private void Awake() {
		iconItem = transform.Find("bg/icon").GetComponent<UISprite>();
		
		desc = transform.Find("description").GetComponent<UILabel>();

		labelCount = transform.Find("bg/count").GetComponent<UILabel>();
	}

	// Use this for initialization
	void Start () {
	}
	public void Init() {
	}
	private void OnClickShowMissionDetail() {
	}
}
