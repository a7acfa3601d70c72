/*
 * Starts the game four seconds after Start, then hides this panel one second later.
 */
using UnityEngine;

public class LFStartCountPanel : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Invoke ("RealGo", 4f);
	}
	
	void RealGo(){
		LFGameManager.Instance.GameStart();
		Invoke ("Hide", 1f);
	}
	
	void Hide(){
		this.gameObject.SetActive(false);
	}
}
