using ExitGames.Client.Photon;
using UnityEngine;


// 인게임 콜백
public class LFGameNetworkCallback : Photon.PunBehaviour
{
	/// <summary>
	/// Empty in-game callback holder; it overrides no Photon events yet.
	/// </summary>
	private void Awake()
	{

	}

	// Use this for initialization
	void Start ()
	{
	}
}
