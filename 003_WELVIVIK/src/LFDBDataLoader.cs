/*
 * Keeps the master database files in the persistent data folder in step with a file list from the
 * asset server. StartLoad fetches the platform's info.json and deserializes it into
 * ServerFileList. It then deletes local files not in that list and downloads each file whose
 * stored SHA differs or whose copy is missing on disk. Each download is checked with a git-style
 * blob hash, written to disk, and its SHA is recorded in PlayerPrefs. The shared loadingStatus
 * field carries each step's outcome, and only a pass that never stops early reaches readyForRead
 * and then done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Coroutines;
using System.Security.Cryptography;
using System.Text;
using JsonFx.Json;
using UnityEngine.Networking;

/// <summary>
/// Shape of the deserialized info.json, with one entry per file giving its name, git SHA,
/// server-relative path and byte size.
/// </summary>
public class ServerFileList
{
	public class ServerFile
	{
		public string basename;
		public string gitsha;
		public string filePath;
		public int size;
		public string cdnUrl;
	}

	public ServerFile[] files;
	public string gamedata_version;
	public string asset_version;
}

public class LFDBDataLoader
{

	public string url = "http://203.0.113.10:4445/";
	public string infoFile = "info.json";
	private const int timeout = 30;	//기본타임아웃
	/// <summary>
	/// Prefix of the PlayerPrefs key that stores the last verified SHA for each file, e.g. MDB_
	/// followed by the file's basename.
	/// </summary>
	public const string masterDataPlayerPrefKey = "MDB_";

	public ServerFileList serverFileList;
	/// <summary>
	/// Shared progress state: the coroutines write it, and callers read it after each yield to
	/// decide whether to go on.
	/// </summary>
	public LoadingStatus loadingStatus = LoadingStatus.notStart;
	//서버에없고 로컬이면 true
	public bool usingLocalDB = false;

	/// <summary>
	/// Runs the load only from notStart, so any call after the first returns at once.
	/// </summary>
	public IEnumerator Init()
	{
		if (loadingStatus != LoadingStatus.notStart)
			yield break;
		
		yield return StartLoad();
	}


	void OnApplicationQuit()
	{
		LFMasterData.Instance.DestroySqlite();
	}

    /// <summary>
    /// Removes the stored SHA for each key in dic_Sqlite, so the next server load treats those
    /// files as first-run downloads.
    /// </summary>
    public void resetPrefs()
    {
        foreach (var item in LFMasterData.Instance.dic_Sqlite)
        {
            string playerPrefKey = "MDB_" + item.Key;
			PlayerPrefs.DeleteKey(playerPrefKey);
		}
    }
	//게임이 실행되고 처음 시작할때 한번만 호출
	public IEnumerator StartLoad()
	{
		//서버에서 파일을 가져와본다.
		yield return DownloadFromServer();

		// Any status other than readyForRead is a failure or timeout, and it is left in place for
		// the caller to inspect.
		if (loadingStatus != LoadingStatus.readyForRead)
			yield break;

		loadingStatus = LoadingStatus.done;
	}

	
	/// <summary>
	/// Copies the files named in the bundled info.json from streaming assets into the persistent
	/// folder, with no SHA check and no PlayerPrefs update.
	/// </summary>
	public IEnumerator DownloadFromLocal()
	{
		//서버에서 파일 목록 받아옴 info.json
		loadingStatus = LoadingStatus.startDownloadFileList;
		yield return DownloadFileListFromLocal();
		
		if (loadingStatus == LoadingStatus.failDownloadFileList || loadingStatus == LoadingStatus.timeOut)
		{
			Debug.LogError("failDownloadFileList");
			yield break;
		}

		//받아온 파일 목록으로 데이터를 다운로든한다.
		foreach (var fileInfo in serverFileList.files)
		{
			//basename : mysql.db ,masterdb_2018_11_21_mysql.db
			string filePath = Application.persistentDataPath + "/" + fileInfo.basename;

			string streamingPath = Application.streamingAssetsPath + "/" + fileInfo.basename;
			//맥/윈도우코드
			if (Application.platform != RuntimePlatform.Android)
			{
                streamingPath = "file://" + streamingPath;
			}
            loadingStatus = LoadingStatus.startDownloadFile;
			// The callback's code is 0 on success, 1 on timeout and higher for other failures;
			// only code 1 becomes timeOut.
			yield return TinyWWW.getBytes(streamingPath, timeout, 
				delegate(int isSuccess, byte[] bytes)
				{
                    //1은 타임아웃 /  2는  기타
                    if (isSuccess >= 1)
					{
						//실패
						loadingStatus = LoadingStatus.failDownloadFile;
                        //1 타임아웃
                        if (isSuccess == 1)
                        {
                            loadingStatus = LoadingStatus.timeOut;
                            
                        }
						return;
					}
					//에러가 없는 경우
					try{
						//init/masterdata/mysql.db
						string localPath = GetLocalFilePath(filePath);
						if(File.Exists(localPath))
						{
							File.Delete(localPath);
						}
						File.WriteAllBytes(localPath, bytes);
						loadingStatus = LoadingStatus.completeDownload;
					}catch
					{
						loadingStatus = LoadingStatus.failWriteFile;
					}
					
				});

			// A write failure leaves failWriteFile, which neither check stops on, so the loop goes
			// on to the next file.
			if (loadingStatus == LoadingStatus.timeOut)
			{
				yield break;
			}

			//에러가 있는 경우(실패)
			if (loadingStatus == LoadingStatus.failDownloadFile)
				yield break;

			//에러가 없는 경우(성공)
		}

        //다운로드 완료시에그다음은 읽기로넘어간다.
        loadingStatus = LoadingStatus.readyForRead;
	}

	public IEnumerator DownloadFromServer()
	{
		loadingStatus = LoadingStatus.startDownloadFileList;
		yield return DownloadFileListFromServer();

		if (loadingStatus == LoadingStatus.failDownloadFileList || loadingStatus == LoadingStatus.timeOut)
			yield break;

		foreach (var fileInfo in serverFileList.files)
		{
			//import LocalGitsha, 없으면 "First"리턴
			bool needToDownload = false;
			// A missing key yields "First", which forces a download on the first run.
			string localGitSha = PlayerPrefs.GetString(masterDataPlayerPrefKey + fileInfo.basename, "First");

			//속도 "First"라면 무조껀 다운로드
			if (localGitSha == "First")
			{
				needToDownload = true;
			}

			//git sha가 다르다면 무조껀 다운로드
			if (fileInfo.gitsha != localGitSha)
			{
				needToDownload = true;
			}

			Debug.Log(string.Format("filename : {0}, localGitSha : {1}, serverGitSha : {2}", fileInfo.basename, localGitSha, fileInfo.gitsha));
			//이때 needToDownload 판별
			if (needToDownload)
			{
				yield return DownLoadFileFromServer(fileInfo.filePath, fileInfo.basename, fileInfo.gitsha, fileInfo.size);				
			}
			else if (!File.Exists(Application.persistentDataPath + "/" + fileInfo.basename))
			{
				// The SHA matches but the file is gone from disk, so it is fetched again.
				yield return DownLoadFileFromServer(fileInfo.filePath, fileInfo.basename, fileInfo.gitsha, fileInfo.size);
			}
			else
			{
				loadingStatus = LoadingStatus.noNeedDownload;
				Debug.Log("<color=red> No Need Download = Hash Equal </color>");
			}

			// A timeout stops the whole pass, and so does any status other than completeDownload
			// or noNeedDownload, such as uncompletedDownload after a hash mismatch or
			// failWriteFile; later files are then left unchecked.
			if (loadingStatus == LoadingStatus.timeOut)
				yield break;

			//실패면 종료 , 계속 실패하면 서버가 이상한거다. 서버오류
			if (loadingStatus != LoadingStatus.completeDownload && loadingStatus != LoadingStatus.noNeedDownload)
				yield break;
		}

		//모두 완료했다.
		loadingStatus = LoadingStatus.readyForRead;
	}

	/// <summary>
	/// Fetches one file from the asset address plus its server path and verifies it against the
	/// listed SHA and size. It then replaces the local copy and stores the SHA. The SHA is saved
	/// only after the write succeeds, so a failed write means a new download on the next run.
	/// </summary>
	private IEnumerator DownLoadFileFromServer(string svFilePath, string svFileName, string svFileHash, int svFileSize)
	{
		loadingStatus = LoadingStatus.startDownloadFile;

        // The base address is re-read from the server manager on every call, overwriting the url
        // field.
        url = LFGameManager.ServerManager.AssetDownloadAddress;

		string fileUrl = url + svFilePath;

		yield return TinyWWW.getBytes(fileUrl, timeout, delegate(int isSuccess, byte[] bytes)
		{
                //서버에서 download에 문제발생
                if (isSuccess >= 1)
			{
				//실패
				loadingStatus = LoadingStatus.failDownloadFile;

				//타임아웃
				if (isSuccess == 1)
                    {
                        loadingStatus = LoadingStatus.timeOut;
                        
                    }
				return;
				
			}

			//download를 완료했으니 hash를 비교 파일 무결성 검사
			if ( CompleteDownload(bytes, svFileName, svFileHash, svFileSize) )
			{
				//완료
				try{
					//init/masterdata/mysql.db
					string path = GetLocalFilePath(svFileName);
					if(File.Exists(path))
					{
						File.Delete(path);
					}

					File.WriteAllBytes( path,  bytes);
					//write playerpref
					PlayerPrefs.SetString(masterDataPlayerPrefKey + svFileName, svFileHash);
					loadingStatus = LoadingStatus.completeDownload;
				}catch(System.Exception e)
				{
					Debug.LogError("exception occur while downloading masterdb from server. filename : " + svFileName);
					Debug.LogError(e.Message);
					loadingStatus = LoadingStatus.failWriteFile;
				}
			}
			else
			{
				//무결성 검사 실패
				loadingStatus = LoadingStatus.uncompletedDownload;
			}
		});
	}

	/// <summary>
	/// Resolves a name against the persistent data folder and throws IOException if the result
	/// lands outside it, e.g. "../x.db". The trailing separator stops a sibling folder whose name
	/// starts with the same text from passing the prefix check. An absolute path already inside the
	/// folder passes unchanged, and callers turn the exception into failWriteFile.
	/// </summary>
	private static string GetLocalFilePath(string path)
	{
		string baseDir = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string fullPath = Path.GetFullPath(Path.Combine(baseDir, path));
		if (!fullPath.StartsWith(baseDir, System.StringComparison.Ordinal))
			throw new IOException("Invalid file name: " + path);
		return fullPath;
	}

	/// <summary>
	/// Computes the git blob SHA-1 as lowercase hex: the hash of "blob ", the decimal size, one
	/// zero byte and then the content. For a 5-byte file the prefix is "blob 5" plus the zero byte.
	/// The size comes from the file list, not from the received bytes, so a truncated download
	/// changes the hash and the method returns false.
	/// </summary>
	private bool CompleteDownload(byte[] _byte, string _svFileName, string _svFileHash, int _svFileSize)
	{
		byte[] arrHash;
		StringBuilder sb = new StringBuilder();
		SHA1 sha1 = SHA1.Create();

		#region "check with git hash scheme"
		string shahead = "blob " + _svFileSize;	//(저장된 파일의 크기 ,UTF-8 인코딩 문자열 길이)
		byte[] header = Encoding.UTF8.GetBytes(shahead);
		byte[] zeroByte = new byte[1];
		zeroByte[0] = 0;
		sha1.TransformBlock(header, 0, header.Length, null, 0);
		sha1.TransformBlock(zeroByte, 0, zeroByte.Length, null, 0);
		sha1.TransformFinalBlock(_byte, 0, _byte.Length);
		arrHash = sha1.Hash;
		for (int i = 0; i < arrHash.Length; i++)
			sb.Append(arrHash[i].ToString("x2"));
		#endregion

		//hash가 같다면 정상 파일
		if (_svFileHash == sb.ToString())
			return true;

		//hash가 다르다면 이상한 파일
		return false;
	}

	private IEnumerator DownloadFileListFromServer()
	{
		string infoFileUrl = string.Empty;
        url = LFGameManager.ServerManager.AssetDownloadAddress;
        Debug.Log(LFGameManager.ServerManager.AssetDownloadAddress);

        // iOS devices read the ios/ list, and every other platform reads aos/.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			infoFileUrl = url + "ios/" + infoFile;
		}
		else
		{
			infoFileUrl = url + "aos/" + infoFile;
		}
		Debug.Log("InfoFile Url = " + infoFileUrl);

        yield return TinyWWW.getText(infoFileUrl, timeout,
			delegate (int isSuccess, string resultText)
			{
				if (isSuccess >= 1)
				{
					loadingStatus = LoadingStatus.failDownloadFileList;
					if (isSuccess == 1)
						loadingStatus = LoadingStatus.timeOut;
					
					return;
				}
				try
				{
					Debug.Log(resultText);
					//텍스트를 클래스인 ServerFileList로 변환 
					serverFileList = JsonReader.Deserialize<ServerFileList>(resultText);
					Debug.Log("ServerFiles Count :" + serverFileList.files.Length);
					Debug.Log("game data version  : " + serverFileList.gamedata_version);
					Debug.Log("asset version  : " + serverFileList.asset_version);
					DeleteNotExist();
				}
				catch (System.Exception)
				{
					loadingStatus = LoadingStatus.failDownloadFileList;
				}
			});
	}

	private IEnumerator DownloadFileListFromLocal()
	{
		//download json from streaming assets
		string streamingPath = Application.streamingAssetsPath + "/info.json";



		//맥/윈도우 코드
		if (Application.platform != RuntimePlatform.Android)
		{
			streamingPath = "file://" + streamingPath;
		}

		Debug.Log("streamingPath : " + streamingPath);
		yield return TinyWWW.getText(streamingPath, timeout,
			delegate(int isSuccess, string resultText)
			{
				if (isSuccess >= 1)
				{
					loadingStatus = LoadingStatus.failDownloadFileList;
					if (isSuccess == 1)
						loadingStatus = LoadingStatus.timeOut;
					return;
				}

				//텍스트를 클래스인 ServerFileList로 변환 
				serverFileList = JsonReader.Deserialize<ServerFileList>(resultText);
				Debug.Log("LocalFiles Count :" + serverFileList.files.Length);
				DeleteNotExist();
			});
	}

	//서버에 없는 파일은 지운다.
	public void DeleteNotExist()
	{
		// Runs right after the list is parsed and before any download. Each top-level file whose
		// name is not a listed basename is deleted, except names containing output_log, and
		// subfolders are not scanned.
		DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath);
		FileInfo[] files = di.GetFiles();																		//persistentDataPath
		foreach (var file in files)
		{
			//로컬에 output_log가 있을수 있다.
			if (file.Name.Contains("output_log"))
				continue;

			//서버에서 받은 목록과 비교
			bool isExist = false;
			foreach (var svFile in serverFileList.files)
			{
				if (file.Name == svFile.basename)
				{
					isExist = true;
					break;
				}
			}
			//서버에없는파일이라면 지운다.
			if (!isExist)
			{
				Debug.LogFormat("file <color=red>{0}</color> deleted.", file.FullName);
				file.Delete();
			}
		}
	}
}
