/*
 * Picks a server environment and fills in the addresses the client connects to. SetServer reads
 * data/server.json from the asset bundle path into a serializable list indexed by the Server enum.
 * It then takes the API, group and match addresses from that list and the asset download address
 * from a built-in array. SetPhotonServer must be called after SetServer finishes, because it reads
 * the same loaded list and picks one of two host and port pairs by account locale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;


public class LFServerManager : MonoBehaviour
{
    public Server CurrentServer;
    public string ApiServerAddress;
    public string GroupServerAddress;
    public string MatchServerAddress;
    public string PhotonServerAddress;
    public int PhotonPort;

	public string AssetDownloadAddress;

	public string[] arrApiServer = { 	"http://web-dev.example:4002/api/v1","http://fgt-api.example:10082/api/v1",
										"https://game-stage.example/api/v1","https://game-live.example/api/v1",
										"http://web-dev.example:4002/api/v1" };


	public string[] arrGroupApiServer = { "http://10.127.146.187:3000/", "http://203.0.113.10:8080/", "https://group-stage.example/", "https://group-live.example/", "http://10.127.146.187:3000/" };
	public string[] arrMatchServer = { "http://10.127.146.187:3001/", "http://203.0.113.10:10000/", "https://match-stage.example/", "https://match-live.example/", "http://10.127.146.187:3001/" };

	public string[] arrPhotonServer_1 = { "photon-dev.example", "fgt-photon.example", "pvp-stage.example", "pvp-live-kr.example", "photon-dev.example" };
	public int[] arrPhotonServerPort_1 = { 10530, 4530, 4530, 4530, 10530 };
	public string[] arrPhotonServer_2 = { "photon-dev.example", "fgt-photon.example", "pvp-stage.example", "pvp-live-sg.example", "photon-dev.example" };
	public int[] arrPhotonServerPort_2 = { 10530, 4530, 4530, 4530, 10530 };
	
	public string[] arrAssetDownloadServer = {	"http://10.113.188.244:4445/", "https://s3.ap-northeast-2.amazonaws.com/runningman-fgt/patch/",
												"https://s3.ap-northeast-2.amazonaws.com/runningman-fgt/patch/", "https://s3.ap-northeast-2.amazonaws.com/runningman-fgt/patch/",
												"http://10.113.188.244:4445/" };
	public const string InternalAssetDownloadAddress = "";
	public const string ExternalAssetDownloadAddress = "";
	
	/// <summary>
	/// The values index both the built-in arrays and the JSON address array, so each needs one
	/// entry per value before Max.
	/// </summary>
	public enum Server
	{
		Internal = 0,
		External,
		Stage,
		Live,
		Internal_test,

		Max
	};

	/// <summary>
	/// Field names must match the JSON keys because JsonUtility maps by name; keys missing from the
	/// JSON leave default values.
	/// </summary>
	[Serializable]
	public class ServerAddressList
	{
		[Serializable]
		public class ServerAddress
		{
			public string api;
			public string group;
	        public string match;
	        public string photon_ip_1;
			public int photon_port_1;

			public string photon_ip_2;
			public int photon_port_2;
		} 
		public ServerAddress[] address;
	} 

	ServerAddressList downLoadServerNameList;

	public IEnumerator SetServer()
	{
        CurrentServer = Server.Internal;

        if (LFKUMATestFlag.GetFlag(LFKUMATESTDEFINE.INTERNAL_TEST))
        {
            CurrentServer = Server.Internal_test;
		}

        CurrentServer = Server.Live;

		// Waits for the file load so the reads below see the parsed list.
		yield return StartCoroutine(LoadServerAddressCo());
		
        ApiServerAddress = downLoadServerNameList.address[(int)CurrentServer].api;
        GroupServerAddress = downLoadServerNameList.address[(int)CurrentServer].group;
        MatchServerAddress = downLoadServerNameList.address[(int)CurrentServer].match;
        
        // Not taken from the JSON; it comes from arrAssetDownloadServer at the same index.
        AssetDownloadAddress = arrAssetDownloadServer[(int)CurrentServer];

        Debug.Log("CurrentServer : " + CurrentServer);
        Debug.Log("ApiServerAddress : " + ApiServerAddress);
        Debug.Log("GroupServerAddress : " + GroupServerAddress);
        Debug.Log("MatchServerAddress : " + MatchServerAddress);
        Debug.Log("AssetDownloadAddress : " + AssetDownloadAddress);
		
		yield return null;
	}

	private IEnumerator LoadServerAddressCo()
	{
        // Same base path the resource manager uses, with data/ appended.
        string path = G.LFGUtil.GetAssetBundlePathForWWW(LFDataManager.systemInfo.useStreamingAssets) + "data/";
		string filename = string.Format("{0}server.json", path);
		WWW serverNameInfo = new WWW(filename);
		yield return serverNameInfo;

		// On failure the app is asked to quit and downLoadServerNameList is left unassigned.
		if(serverNameInfo.error != null)
		{
			Debug.LogErrorFormat("LoadServerAddressCo - Fail Download : {0}", serverNameInfo.error);
            Application.Quit();
			yield break;
		}

		yield return null;

		// The response bytes are decoded as UTF-8 before JSON parsing.
		string json = Encoding.UTF8.GetString(serverNameInfo.bytes);
		Debug.LogFormat("ServerStateInfo : {0}", json);
		downLoadServerNameList = JsonUtility.FromJson<ServerAddressList>(json);
	}

    public void SetPhotonServer()
    {
		// The Korean locale uses the first host and port pair; any other locale uses the second.
		if(LFGameManager.Instance.toyManager.account.getLocale() == WELVIVIK.NPLocale.KO_KR)
		{
			PhotonServerAddress = downLoadServerNameList.address[(int)CurrentServer].photon_ip_1;
			PhotonPort = downLoadServerNameList.address[(int)CurrentServer].photon_port_1;
		}
		else
		{
			PhotonServerAddress = downLoadServerNameList.address[(int)CurrentServer].photon_ip_2;
			PhotonPort = downLoadServerNameList.address[(int)CurrentServer].photon_port_2;
		}
		
        Debug.Log("PhotonServerAddress : " + PhotonServerAddress);
        Debug.Log("PhotonPort : " + PhotonPort);
    }
}
