/*
 * Start-of-match banner: its effect object turns on when the panel starts, and SetModeMapName
 * writes the mode and map names into their labels.
 */
using UnityEngine;

public class LFGameStartPanel : MonoBehaviour {

	public GameObject effectGo;

	public GameObject mapNameObj;
	public GameObject modeNameObj;
	public UILabel modeName;
	public UILabel mapName;

	void Start () 
	{
		effectGo.SetActive( true );
	}

	public void SetModeMapName( string mode, string map )
	{		
		modeName.text = mode;
		mapName.text = map;
	}
}
