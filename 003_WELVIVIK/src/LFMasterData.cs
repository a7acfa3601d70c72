/*
 * Loads game master tables from a set of SQLite files into dictionaries and lists on one shared
 * instance, then answers lookups and stat calculations against them. Connections are opened first,
 * either from a server file list or from a fixed bundled list, into dic_Sqlite keyed by file name.
 * loadDataFromSqlite then reads the tables from those connections and builds the race-to-costume
 * grouping, and DestroySqlite closes the connections. Most lookup and stat methods read the tables
 * without null checks, so they assume loading has finished. Localized text is looked up in the
 * string table for the current system language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LFMasterData
{
    private static LFMasterData _instance;

    /// <summary>
    /// Open connections keyed by file name such as "RM_chardata.db". ReadSqlite and ReadSqlitePUB
    /// add to this map, and DestroySqlite closes every entry and replaces it with an empty map.
    /// </summary>
    public Dictionary<string, Sqlite> dic_Sqlite = new Dictionary<string, Sqlite>();

    /// <summary>
    /// Set only as the last step of loadDataFromSqlite. Once it is true, both loadDataFromSqlite
    /// and ReadSqlite return without doing anything.
    /// </summary>
    public bool isLoaded;

    // chardata
    public Dictionary<string, LFDBrace> raceData;
    /// <summary>
    /// Stat methods sum the first n rows for level n, so the row order is the level order and the
    /// row count is the maximum level.
    /// </summary>
    public List<LFDBracelevel> raceLevelData;
    public Dictionary<string, LFDBcostume> costumeData;
    /// <summary>
    /// Keyed by the "costume" column. Stat methods look rows up with keys built by
    /// GetCostumeGradeCode, such as "lu_101_03".
    /// </summary>
    public Dictionary<string, LFDBcostumegrow> costumeGrowData;
    /// <summary>
    /// Holds rows for all costumes. GetCostumeStatByCostumeCode filters them by costume code, and
    /// the first n matches give the bonus for costume level n.
    /// </summary>
    public List<LFDBcostumestat> costumeStatData;
    public List<LFDBcostumelevel> costumeLevelData;
    public Dictionary<string, LFDBskill> skillData;
    /// <summary>
    /// Indexed by grade minus one in GetCostumeGradeData, so row order must follow grade order
    /// starting at grade 1.
    /// </summary>
    public List<LFDBcostumegrade> costumeGradeData;
    /// <summary>
    /// Derived from costumeData by InitRaceCostumeData rather than read from a table.
    /// </summary>
    public Dictionary<string, List<LFDBcostume>> raceCostumeData;
    // playdata
    public Dictionary<string, LFDBsurvival> survivalData;
    public Dictionary<string, LFDBteambattle> teambattleData;
    public Dictionary<string, LFDBstory> storyData;
    public Dictionary<string, LFDBsquad> squadData;

    /// <summary>
    /// Read by GetConfigData, which returns -1 for a missing key.
    /// </summary>
    public Dictionary<string, LFDBcharconfig> charConfigData;

    // stringtable
    public Dictionary<string, LFDBstringdata> stringTableData;
    // chardata
    public Dictionary<string, LFDBcharge> chargeData;
    // npcchardata
    public Dictionary<string, LFDBbossdata> bossData;
    public List<LFDBbossphasedata> bossPhaseData;
    public Dictionary<string, LFDBbosspattern> bossPatternData;
    public Dictionary<string, LFDBbossconfigdata> bossConfigData;

    public Dictionary<string, LFDBenemydata> enemydata;
    // dialog
    public Dictionary<string, LFDBstorymodedialog> storymodedialogData;
    //episode
    public Dictionary<string, LFDBepisode> episodeData;
    public List<LFDBep_difficulty> ep_difficultyData;
    public Dictionary<string, LFDBchapter> chapterData;
    public Dictionary<string, LFDBrandom_ratio> randRatioData;
    public Dictionary<string, LFDBrandom_type> randTypeData;
    // shopgacha
    public List<LFDBshopdata> shopData;
    public List<LFDBshopgachalist> shopgachalistData;
    public List<LFDBgacha> freeGachaData;
    public List<LFDBgacha> badgeGachaData;
    public List<LFDBgacha> materionGachaData;
    // playdata
    public Dictionary<string, LFDBitemdata> itemData;
    public Dictionary<string, LFDBPlayertier> playerTierData;
    //building
    public Dictionary<string, LFDBbuilding> buildingData;
    public List<LFDBbuilding_level> buildingLevelData;
    public List<LFDBbuilding_product> buildingProductData;
    // dialog
    public Dictionary<string, LFDBuitutorialdialog> uiTutorialDialogData;
    // eventdata
    public Dictionary<string, LFDBcbtmission> cbtMissionData;
    // playdata
    public Dictionary<string, LFDBgamesettdata> gameSettData;
    // missiondata
    public Dictionary<string, LFDBcard> cardData;

    /// <summary>
    /// Creates the instance on first access and returns that same object on every later access.
    /// </summary>
    public static LFMasterData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LFMasterData();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Expects every file name used below to be present as a key in the map. A missing key throws
    /// KeyNotFoundException, and isLoaded then stays false, so a later call starts the whole load
    /// again.
    /// </summary>
    public void loadDataFromSqlite(Dictionary<string, Sqlite> sqlite)
    {
        if (isLoaded)
        {
            return;
        }

        // chardata
        raceData = SqliteHelper.GetTableToDictionary<string, LFDBrace>(sqlite["RM_chardata.db"], "LFDBrace", "racecode");
        raceLevelData = SqliteHelper.GetTableToList<LFDBracelevel>(sqlite["RM_chardata.db"], "LFDBracelevel");
        costumeData = SqliteHelper.GetTableToDictionary<string, LFDBcostume>(sqlite["RM_chardata.db"], "LFDBcostume", "costumecode");
        costumeGrowData = SqliteHelper.GetTableToDictionary<string, LFDBcostumegrow>(sqlite["RM_chardata.db"], "LFDBcostumegrow", "costume");
        costumeStatData = SqliteHelper.GetTableToList<LFDBcostumestat>(sqlite["RM_chardata.db"], "LFDBcostumestat");
        costumeLevelData = SqliteHelper.GetTableToList<LFDBcostumelevel>(sqlite["RM_chardata.db"], "LFDBcostumelevel");
        skillData = SqliteHelper.GetTableToDictionary<string, LFDBskill>(sqlite["RM_chardata.db"], "LFDBskill", "skillcode");
        costumeGradeData = SqliteHelper.GetTableToList<LFDBcostumegrade>(sqlite["RM_chardata.db"], "LFDBcostumegrade");
        // playdata
        survivalData = SqliteHelper.GetTableToDictionary<string, LFDBsurvival>(sqlite["RM_playdata.db"], "LFDBsurvival", "modecode");
        teambattleData = SqliteHelper.GetTableToDictionary<string, LFDBteambattle>(sqlite["RM_playdata.db"], "LFDBteambattle", "modecode");
        storyData = SqliteHelper.GetTableToDictionary<string, LFDBstory>(sqlite["RM_playdata.db"], "LFDBstory", "modecode");
        squadData = SqliteHelper.GetTableToDictionary<string, LFDBsquad>(sqlite["RM_playdata.db"], "LFDBsquad", "modecode");

        charConfigData =
            SqliteHelper.GetTableToDictionary<string, LFDBcharconfig>(sqlite["RM_chardata.db"], "LFDBcharconfig",
                "config_key");
        // stringtable
        stringTableData = SqliteHelper.GetTableToDictionary<string, LFDBstringdata>(sqlite["RM_stringtabledata.db"], "LFDBstringdatanew", "StringKey");
        // chardata
        chargeData = SqliteHelper.GetTableToDictionary<string, LFDBcharge>(sqlite["RM_chardata.db"], "LFDBcharge", "chargecode");
        // npcchardata
        bossData = SqliteHelper.GetTableToDictionary<string, LFDBbossdata>(sqlite["RM_npcchardata.db"], "LFDBbossdata", "Bosscode");
        bossPhaseData = SqliteHelper.GetTableToList<LFDBbossphasedata>(sqlite["RM_npcchardata.db"], "LFDBbossphasedata");
        bossPatternData = SqliteHelper.GetTableToDictionary<string, LFDBbosspattern>(sqlite["RM_npcchardata.db"], "LFDBbosspattern", "patterncode");
        bossConfigData = SqliteHelper.GetTableToDictionary<string, LFDBbossconfigdata>(sqlite["RM_npcchardata.db"],"LFDBbossconfigdata", "config_key");
        //new monster config
        enemydata = SqliteHelper.GetTableToDictionary<string, LFDBenemydata>(sqlite["RM_npcchardata.db"], "LFDBenemydata", "enemycode");
        // dialog
        storymodedialogData = SqliteHelper.GetTableToDictionary<string, LFDBstorymodedialog>(sqlite["RM_dialogdata.db"], "LFDBstorymodedialog", "dialog_code");
        //episode
        episodeData = SqliteHelper.GetTableToDictionary<string, LFDBepisode>(sqlite["RM_episodedata.db"], "LFDBepisode", "episode_code");
        ep_difficultyData = SqliteHelper.GetTableToList<LFDBep_difficulty>(sqlite["RM_episodedata.db"], "LFDBep_difficulty");
        chapterData = SqliteHelper.GetTableToDictionary<string, LFDBchapter>(sqlite["RM_episodedata.db"], "LFDBchapter", "chapter_code");
        // Keyed by chapter_code, the same column that chapterData uses.
        randRatioData = SqliteHelper.GetTableToDictionary<string, LFDBrandom_ratio>(sqlite["RM_episodedata.db"], "LFDBrandom_ratio", "chapter_code");
        randTypeData = SqliteHelper.GetTableToDictionary<string, LFDBrandom_type>(sqlite["RM_episodedata.db"], "LFDBrandom_type", "scene_code");
        // shopgacha
        shopData = SqliteHelper.GetTableToList<LFDBshopdata>(sqlite["RM_shopgachadata.db"], "LFDBproductlist");
        shopgachalistData = SqliteHelper.GetTableToList<LFDBshopgachalist>(sqlite["RM_shopgachadata.db"], "LFDBshopgachalist");
        freeGachaData = SqliteHelper.GetTableToList<LFDBgacha>(sqlite["RM_shopgachadata.db"], "LFDBfreegacha");
        badgeGachaData = SqliteHelper.GetTableToList<LFDBgacha>(sqlite["RM_shopgachadata.db"], "LFDBbadgegacha");
        materionGachaData = SqliteHelper.GetTableToList<LFDBgacha>(sqlite["RM_shopgachadata.db"], "LFDBmateriongacha");
        //building
        buildingData = SqliteHelper.GetTableToDictionary<string, LFDBbuilding>(sqlite["RM_buildingdata.db"], "LFDBbuilding", "building_code");
        buildingLevelData = SqliteHelper.GetTableToList<LFDBbuilding_level>(sqlite["RM_buildingdata.db"], "LFDBbuilding_level");
        buildingProductData = SqliteHelper.GetTableToList<LFDBbuilding_product>(sqlite["RM_buildingdata.db"], "LFDBbuilding_product");
        // dialog
        uiTutorialDialogData = SqliteHelper.GetTableToDictionary<string, LFDBuitutorialdialog>(sqlite["RM_dialogdata.db"], "LFDBuitutorialdialog", "dialog_code");
        // playdata
        itemData = SqliteHelper.GetTableToDictionary<string, LFDBitemdata>(sqlite["RM_playdata.db"], "LFDBitemdata", "itemcode");
        playerTierData = SqliteHelper.GetTableToDictionary<string, LFDBPlayertier>(sqlite["RM_playdata.db"], "LFDBPlayertier", "playertier");
        // eventdata
        cbtMissionData = SqliteHelper.GetTableToDictionary<string, LFDBcbtmission>(sqlite["RM_eventdata.db"], "LFDBcbtmission", "ev_missioncode");
        // playdata
        gameSettData = SqliteHelper.GetTableToDictionary<string, LFDBgamesettdata>(sqlite["RM_playdata.db"], "LFDBgamesettdata", "setting_key");
        // missiondata
        cardData = SqliteHelper.GetTableToDictionary<string, LFDBcard>(sqlite["RM_missiondata.db"], "LFDBcard", "cardcode");

        // Must run after costumeData has been filled, because it groups the rows of that table.
        InitRaceCostumeData();

        isLoaded = true;
    }

    /// <summary>
    /// Fills the placeholders of the localized text with the arguments. For example, the text
    /// "Lv.{0}" with argument 5 gives "Lv.5". A missing key gives "nostr - key" from GetString, and
    /// that fallback text is formatted in the same way.
    /// </summary>
    public static string Format(string key, params object[] arg)
    {
        var str = GetString(key);
        if (str == null)
        {
            return null;
        }

        return string.Format(str, arg);
    }

    /// <summary>
    /// Returns the text of the row in the current system language, or null after logging when the
    /// key or the table is missing. Any language without its own case falls back to the EN column.
    /// </summary>
    public static string FindString(string key)
    {
        if (null != Instance && null != Instance.stringTableData)
        {
            LFDBstringdata data;
            if (Instance.stringTableData.TryGetValue(key, out data))
            {
                switch (LFDataManager.systemInfo.typeLanguage)
                {
                    case LFSystemInfo.TypeLanguage.KR:
                    
                            // When user info is present, "%nickname%" in the text is replaced with
                            // the user's nickname before the text is returned. The same step is
                            // repeated in each language case.
                            if (Singleton<LFUserData>.Instance.UserInfoV2 != null)
                            {
                                data.KR =   data.KR.Replace("%nickname%" , Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
                            }
                            return data.KR;
                    case LFSystemInfo.TypeLanguage.EN:
                        if (Singleton<LFUserData>.Instance.UserInfoV2 != null)
                        {
                            data.EN =   data.EN.Replace("%nickname%" , Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
                        }
                        
                        return data.EN;
                    case LFSystemInfo.TypeLanguage.TW:
                    
                            if (Singleton<LFUserData>.Instance.UserInfoV2 != null)
                            {
                                data.TW =   data.TW.Replace("%nickname%" , Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
                            }
                            return data.TW;
                        
                    case LFSystemInfo.TypeLanguage.TH:
                        
                            if (Singleton<LFUserData>.Instance.UserInfoV2 != null)
                            {
                                data.TH =   data.TH.Replace("%nickname%" , Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
                            }
                            return data.TH;
                        
                    case LFSystemInfo.TypeLanguage.VN:
                    
                            if (Singleton<LFUserData>.Instance.UserInfoV2 != null)
                            {
                                data.VN =   data.VN.Replace("%nickname%" , Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
                            }
                            return data.VN;
                        
                    case LFSystemInfo.TypeLanguage.ID:
                        if (Singleton<LFUserData>.Instance.UserInfoV2 != null)
                        {
                            data.ID =   data.ID.Replace("%nickname%" , Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
                        }
                        return data.ID;
                    
                    case LFSystemInfo.TypeLanguage.MY:
                    
                            if (Singleton<LFUserData>.Instance.UserInfoV2 != null)
                            {
                                data.MY =   data.MY.Replace("%nickname%" , Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
                            }
                            return data.MY;
                        
                    // Covers every language value that has no case above, so they read the EN
                    // column.
                    default:
                        if (Singleton<LFUserData>.Instance.UserInfoV2 != null)
                        {
                            data.EN =   data.EN.Replace("%nickname%" , Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
                        }
                        return data.EN;
                }
            }
            else
            {
                Debug.LogWarning(string.Format("No string data : {0}", key));
            }
        }
        else
        {
            Debug.LogError("Instance of LFMasterData is not exist");
        }
        

        return null;
    }
    
    /// <summary>
    /// Never returns null or an empty string. A missing or empty text becomes a marker that shows
    /// the key, for example "nostr - title_main".
    /// </summary>
    public static string GetString(string key)
    {
        var str = FindString(key);
        if (string.IsNullOrEmpty(str))
        {
            return "nostr - " + key;
        }

        return str;
    }

    /// <summary>
    /// Groups costume rows by their racecode field, and a race's list keeps the order in which the
    /// costume dictionary enumerates. ContainsKey throws on a null racecode.
    /// </summary>
    private void InitRaceCostumeData()
    {
        raceCostumeData = new Dictionary<string, List<LFDBcostume>>();
        foreach (KeyValuePair<string , LFDBcostume> keyValue in costumeData)
        {
            var raceCode = keyValue.Value.racecode;
            if (raceCostumeData.ContainsKey(raceCode))
            {
                raceCostumeData[raceCode].Add(keyValue.Value);
            }
            else
            {
                var dataList = new List<LFDBcostume>();
                dataList.Add(keyValue.Value);
                raceCostumeData.Add(raceCode , dataList);
            }
        }
        
        Debug.Log(raceCostumeData.Count);
    }

    #region charconfig
    /// <summary>
    /// Lets callers tell a missing key apart from a stored value, because GetConfigData returns -1
    /// in both cases.
    /// </summary>
    public bool HasCofigData(string key)
    {
        return charConfigData.ContainsKey(key);
    }
    /// <summary>
    /// Logs an error and returns -1 when the key is absent.
    /// </summary>
    public int GetConfigData(string key)
    {
        LFDBcharconfig data;
        if (charConfigData.TryGetValue(key, out data))
        {
            return data.value;
        }

        Debug.LogError(key + " : No Config data key");

        return -1;
    }
    /// <summary>
    /// Scales the stored integer by 1/1000, so 1500 gives 1.5 and a missing key gives -0.001.
    /// </summary>
    public float GetConfigDataToFloat(string key)
    {
        return GetConfigData(key) * 0.001f;
    }

    #endregion
    
    /// <summary>
    /// Same contract as GetConfigData, but reads the game setting table: -1 plus an error log for a
    /// missing key.
    /// </summary>
    public int GetGameSettingData(string key)
    {
        LFDBgamesettdata data;
        if (gameSettData.TryGetValue(key, out data))
        {
            return data.value;
        }

        Debug.LogError(key + " : No GameSetting data key");
        return -1;
    }

    /// <summary>
    /// Parses endTime with DateTime.Parse, subtracts the current server time and truncates the
    /// difference to whole seconds. An end time that has already passed gives negative seconds.
    /// </summary>
    public int GetMaterionPriceByTime(string endTime)
    {
        DateTime time = DateTime.Parse(endTime);
        var remainSec = time - Singleton<LFUserData>.Instance.CurrentServerTime;
        

        return GetMaterionCountPerSec((int) remainSec.TotalSeconds);
    }

    /// <summary>
    /// Divides the seconds by the "timepermaterion_sec" setting and truncates toward zero. For
    /// example, 3599 seconds with a term of 600 gives 5.998, which becomes 5.
    /// </summary>
    public int GetMaterionCountPerSec(int sec)
    {
        int term = Instance.GetGameSettingData("timepermaterion_sec");
        float materionFloat = (float)sec / (float)term;

        return (int) materionFloat;
    }

    /// <summary>
    /// Opens one connection for each server file whose base name contains ".db", and stores it
    /// under that base name, which is the key that loadDataFromSqlite looks up. It only opens the
    /// connections and does not load any tables.
    /// </summary>
    public void ReadSqlite(ServerFileList serverFileList)
    {
        if (isLoaded)
        {
            return;
        }

        try
        {
            string[] db_name = null;
            if (serverFileList != null)
            {
                db_name = new string[serverFileList.files.Length];

                for (int i = 0; i < serverFileList.files.Length; i++)
                {
                    ServerFileList.ServerFile file = serverFileList.files[i];
                    db_name[i] = file.basename;
                }
            }

            foreach (string d in db_name)
            {
                if (d.Contains(".db") == true)
                {
                    // The file is expected directly under Application.persistentDataPath.
                    string connection = "URI=file:" + Application.persistentDataPath + "/" + d;
                    Sqlite sqlite = new Sqlite();
                    sqlite.OpenSqlite(connection);

                    dic_Sqlite[d] = sqlite;
                }
            }
        }
        catch (Exception e)
        {
            // Closes everything opened so far and empties dic_Sqlite before rethrowing, so a later
            // open through this instance can fill the map again.
            DestroySqlite();

            Debug.LogError("master data loading error. exception : " + e.Message);
            throw e;
        }
    }

    /// <summary>
    /// Opens a fixed set of files from the "PUB/Resource/data" folder under persistentDataPath. It
    /// does not check isLoaded, and each entry overwrites any connection already stored under the
    /// same name.
    /// </summary>
    public void ReadSqlitePUB()
    {
        string[] db_name =
        {
            "RM_mapdata.db",
            "RM_missiondata.db",
            "RM_episodedata.db",
            "RM_npcchardata.db",
            "RM_buildingdata.db",
            "RM_dialogdata.db",
            "RM_eventdata.db",
            "RM_chardata.db",
            "RM_shopgachadata.db",
            "RM_playdata.db",
            "RM_stringtabledata.db"
        };

        for (int i = 0; i < db_name.Length; i++)
        {
            string connection = "URI=file:" + Application.persistentDataPath + "/PUB/Resource/data/" + db_name[i];
            Sqlite sqlite = new Sqlite();
            sqlite.OpenSqlite(connection);

            dic_Sqlite[db_name[i]] = sqlite;
        }
    }

    // access the data base ( close connection ) 
    public void DestroySqlite()
    {
        // After this dic_Sqlite is an empty map, so ReadSqlite and ReadSqlitePUB can fill it again.
        if (null != dic_Sqlite)
        {
            foreach (var sqlite in dic_Sqlite)
            {
                sqlite.Value.CloseSqlite();
            }

            dic_Sqlite = new Dictionary<string, Sqlite>();
        }
    }

    /// <summary>
    /// Maps a character code to a race code. Unknown codes give null.
    /// </summary>
    public string GetRaceCode(string characterCode)
    {
        switch (characterCode)
        {
            case "lu":
                return "lu";
            case "kg":
                return "kg";
            case "lk":
                return "lk";
            case "my":
                return "my";
            case "pp":
                return "PP";
            case "gi":
                return "gi";
            case "pl":
                return "pl";
            case "cg":
                return "cg";
        }

        return null;
    }

    /// <summary>
    /// Returns the code itself for the listed race codes and null for any other value.
    /// </summary>
    public string GetRaceName(string raceCode)
    {
        switch (raceCode)
        {
            case "lu":
                return "lu";
            case "kg":
                return "kg";
            case "lk":
                return "lk";
            case "my":
                return "my";
            case "pp":
                return "pp";
            case "gi":
                return "gi";
            case "pl":
                return "pl";
            case "cg":
                return "cg";
        }

        return null;
    }

    /// <summary>
    /// Maps a costume name to its three-digit code, for example "ranger" to "104". An unknown name
    /// throws instead of returning null.
    /// </summary>
    public string GetCostumeCode(string costumeName)
    {
        switch (costumeName)
        {
            case "trainee":
                return "101";
            case "student":
                return "102";
            case "sportsman":
                return "103";
            case "ranger":
                return "104";
            case "basic":
                return "201";
            case "secretagent":
                return "202";
            case "devils":
                return "301";
            default:
                throw new Exception("No costume code");
        }
    }

    /// <summary>
    /// The inverse of GetCostumeCode. It also throws for an unknown code.
    /// </summary>
    public string GetCostumeName(string costumeCode)
    {
        switch (costumeCode)
        {
            case "101":
                return "trainee";
            case "102":
                return "student";
            case "103":
                return "sportsman";
            case "104":
                return "ranger";
            case "201":
                return "basic";
            case "202":
                return "secretagent";
            case "301":
                return "devils";
            default:
                throw new Exception("No costume code");
        }
    }

    /// <summary>
    /// Takes the part after the first underscore, so "lu_301" gives "301", which maps to "devils"
    /// and returns true. A code without an underscore throws IndexOutOfRangeException, and an
    /// unknown middle part throws through GetCostumeName.
    /// </summary>
    public bool IsDevils(string costumeCode)
    {
        string costumeCodeParsing = costumeCode.Split('_')[1];
        
        return (LFMasterData.Instance.GetCostumeName(costumeCodeParsing) == "devils");
    }
    
    /// <summary>
    /// Builds the costume key from the race code and the costume code. For example, "lu" with
    /// "ranger" gives "lu_104". A key that is not in the table throws KeyNotFoundException.
    /// </summary>
    public LFDBcostume GetCostumeData(string characterName, string costumeName)
    {
        string raceCode = GetRaceCode(characterName);
        string costumeCode = GetCostumeCode(costumeName);

        Debug.Log(string.Format("{0}_{1}", raceCode, costumeCode));

        return costumeData[string.Format("{0}_{1}", raceCode, costumeCode)];
    }

    /// <summary>
    /// Returns the costume's borngrade, or 1 when the lookup gives null.
    /// </summary>
    public int GetCostumeGrade(string costumecode)
    {
        var costumeData = GetCostumeDataWithCostumeCode(costumecode);

        if (costumeData != null)
        {
            return costumeData.borngrade;
        }

        return 1;
    }


    /// <summary>
    /// Uses the dictionary indexer, so an unknown code throws KeyNotFoundException rather than
    /// returning null.
    /// </summary>
    public LFDBcostume GetCostumeDataWithCostumeCode(string costumeCode)
    {
        return costumeData[costumeCode];
    }

    /// <summary>
    /// Matches rows on their costumecode field rather than on the dictionary key, scanning every
    /// row on each call.
    /// </summary>
    public List<LFDBcostumegrow> GetCostumeGrowDataByCostumeCode(string costumeCode)
    {
        return costumeGrowData.Values.Where(s => s.costumecode.Equals(costumeCode)).ToList();
    }

    // raceData 를 바탕으로 raceLevel을 추가하여 hp를 리턴
    public int GetHp(string raceCode, int raceLevel, string costumeCode = "", int costumeLevel = 0, int costumeGrade = 0)
    {
        // raceLevel 에 따른 증가 값
        int raceLevelAdd = 0;
        // Stops at the end of the table, so a level above GetMaxLevel adds only the rows that
        // exist. For example, level 2 with hpup values of 10 and 15 adds 25.
        for (int i = 0; i < raceLevel; i++)
        {
            if (raceLevelData.Count < i + 1)
            {
                break;
            }
            raceLevelAdd += raceLevelData[i].hpup;
        }

        // costumeGrade 에 따른 고정 증가 값
        LFDBcostumegrow growData;
        // Uses TryGetValue, so a missing grow row adds nothing. This includes the default
        // arguments, which build the key "_00".
        if (costumeGrowData.TryGetValue(GetCostumeGradeCode(costumeCode, costumeGrade), out growData))
        {
            raceLevelAdd += growData.hp_bonus;
        }

        // costumeLevel 에 따른 증가 값
        List<LFDBcostumestat> costumeStatList = GetCostumeStatByCostumeCode(costumeCode);
        Debug.Log("count of costumeStatList : " + costumeStatList.Count());
        for (int i = 0; i < costumeLevel; i++)
        {
            if (costumeStatList.Count < i + 1)
            {
                break;
            }
            raceLevelAdd += costumeStatList[i].hpup;
        }

        // An unknown raceCode throws KeyNotFoundException here, after all the bonuses have been
        // summed.
        return raceData[raceCode].stat_hp + raceLevelAdd;
    }

    // raceData 를 바탕으로 raceLevel 을 추가하여 AimRate 리턴
    public int GetAimRate(string raceCode, int level)
    {
        int add = 0;
        for (int i = 0; i < level; i++)
        {
            if (raceLevelData.Count < i + 1)
            {
                break;
            }
            add += raceLevelData[i].aimup;
        }

        return raceData[raceCode].stat_aim_rate + add;
    }

    // raceData 를 바탕으로 raceLevel 을 추가하여 AvoRate 리턴
    public int GetAvoRate(string raceCode, int level)
    {
        int add = 0;
        for (int i = 0; i < level; i++)
        {
            if (raceLevelData.Count < i + 1)
            {
                break;
            }
            add += raceLevelData[i].avoup;
        }

        return raceData[raceCode].stat_avo_rate + add;
    }

    //각성등급 올릴때마다 고정 증가, 코스튬 레벨에 따른 증가, 종족각성에 따른 증가
    public int GetCriRate(string raceCode, string costumeCode, int grade, int costumeLevel)
    {
        // costumeGrade 에 따른 고정 증가 값
        int costumeGradeAdd = costumeGrowData[GetCostumeGradeCode(costumeCode, grade)].cri_ratebonus;

        // costumeLevel 에 따른 증가 값
        var costumeStatList = GetCostumeStatByCostumeCode(costumeCode);
        for (int i = 0; i < costumeLevel; i++)
        {
            if (costumeStatList.Count < i + 1)
            {
                break;
            }
            costumeGradeAdd += costumeStatList[i].cri_rateup;
        }

        return raceData[raceCode].stat_cri_rate + costumeGradeAdd;
    }

    //치명타 대미지 150+ 각성등급 올릴때마다 고정 증가, 코스튬 레벨에 따른 증가, 종족각성에 따른 증가
    public int GetCriDamage(string raceCode, string costumeCode, int grade, int costumeLevel)
    {
        // costumeGrade 에 따른 고정 증가 값
        int costumeGradeAdd = costumeGrowData[GetCostumeGradeCode(costumeCode, grade)].cri_dmgbonus;

        // costumeLevel 에 따른 증가 값
        var costumeStatList = GetCostumeStatByCostumeCode(costumeCode);
        for (int i = 0; i < costumeLevel; i++)
        {
            if (costumeStatList.Count < i + 1)
            {
                break;
            }
            costumeGradeAdd += costumeStatList[i].cri_dmgup;
        }

        return 150000 + costumeGradeAdd;
    }
    
    //EFFECT_DEF : 방어력 = defbonus(각성등급 올릴때마다 고정 증가)
    public int GetDefRate(string raceCode, string costumeCode, int grade)
    {
        // costumeGrade 에 따른 고정 증가 값
        int costumeGradeAdd = costumeGrowData[GetCostumeGradeCode(costumeCode, grade)].defbonus;

        return raceData[raceCode].stat_def_rate + costumeGradeAdd;
    }

    // raceData 를 바탕으로 costumedata.csv의 movebonus 를 추가 하여 Mov 리턴
    public float GetMoveVal(string raceCode,string costumeCode, int grade)
    {
        // costumeGrade 에 따른 고정 증가 값
        int costumeGradeAdd = costumeGrowData[GetCostumeGradeCode(costumeCode, grade)].movebonus;

        return raceData[raceCode].stat_mov * 0.001f + costumeGradeAdd * 0.001f;
    }
    
    //공격력 = 캐릭터의 기본 공격력 + costumedata.atkbonus(각성등급 올릴때마다 고정 증가) + 코스튬별 강화에 따른 증가치
    public int GetAttackVal(string raceCode, string costumeCode, int grade, int costumeLevel)
    {
        // costumeGrade 에 따른 고정 증가 값
        int costumeGradeAdd = costumeGrowData[GetCostumeGradeCode(costumeCode, grade)].atkbonus;

        // costumeLevel 에 따른 증가 값
        var costumeStatList = GetCostumeStatByCostumeCode(costumeCode);
        for (int i = 0; i < costumeLevel; i++)
        {
            if (costumeStatList.Count < i + 1)
            {
                break;
            }
            costumeGradeAdd += costumeStatList[i].atkup;
        }

        return raceData[raceCode].stat_atk + costumeGradeAdd;
    }

    //각성에 의한 회피 증가
    public int GetAvoidRate(string raceCode, string costumeCode, int grade, int costumeLevel)
    {
        // costumeGrade 에 따른 고정 증가 값
        int costumeGradeAdd = costumeGrowData[GetCostumeGradeCode(costumeCode, grade)].avo_ratebonus;

        // costumeLevel 에 따른 증가 값
        var costumeStatList = GetCostumeStatByCostumeCode(costumeCode);
        for (int i = 0; i < costumeLevel; i++)
        {
            if (costumeStatList.Count < i + 1)
            {
                break;
            }
            costumeGradeAdd += costumeStatList[i].avo_rateup;
        }

        return raceData[raceCode].stat_avo_rate + costumeGradeAdd;
    }

    /// <summary>
    /// Appends the grade after a literal "_0". For example, "lu_101" with grade 3 gives
    /// "lu_101_03", and grade 10 gives "lu_101_010".
    /// </summary>
    private string GetCostumeGradeCode(string costumeCode, int grade)
    {
        return string.Format("{0}_0{1}", costumeCode, grade);
    }

    /// <summary>
    /// Filters the whole stat list on each call. The matches keep the table order, which the level
    /// loops rely on.
    /// </summary>
    private List<LFDBcostumestat> GetCostumeStatByCostumeCode(string costumeCode)
    {
        return costumeStatData.Where(s => s.costumecode.Equals(costumeCode)).ToList();
    }

    /// <summary>
    /// Grade 1 reads index 0. A grade of 0 or below, or one past the table, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public LFDBcostumegrade GetCostumeGradeData(int grade)
    {
        return costumeGradeData[grade - 1];
    }

    #region bosscode
    /// <summary>
    /// Same contract as GetConfigData, but reads the boss config table.
    /// </summary>
    public int GetBossConfigData(string key)
    {
        LFDBbossconfigdata data;
        if (bossConfigData.TryGetValue(key, out data))
        {
            return data.value;
        }

        Debug.LogError(key + " : No Config data key");

        return -1;
    }

    /// <summary>
    /// Scales by 1/1000, so a missing key gives -0.001.
    /// </summary>
    public float GetBossConfigDataToFloat(string key)
    {
        return GetBossConfigData(key) * 0.001f;
    }
    #endregion
    
    /// <summary>
    /// Equals the highest level whose increments the stat loops can sum.
    /// </summary>
    public int GetMaxLevel()
    {
        return raceLevelData.Count;
    }

    /// <summary>
    /// Counts the stat rows for this costume. A code with no rows gives 0.
    /// </summary>
    public int GetMaxLevelCostume(string costumeCode)
    {
        var costumeStatList = GetCostumeStatByCostumeCode(costumeCode);
        int maxLevel = costumeStatList.Count();

        return maxLevel;
    }
    
    /// <summary>
    /// Returns true once the level has reached or passed lv_max. An unknown building code logs an
    /// error and returns false.
    /// </summary>
    public bool isMaxBuildingLevel(IO.Swagger.V2.Models.BuildingListV3Data info)
    {
        LFDBbuilding table_data;
        if (Instance.buildingData.TryGetValue(info.BuildingCode, out table_data))
        {
            if (info.BuildingLevel >= table_data.lv_max)
            {
                return true;
            }
            
            return false;
        }
        else
        {
            Debug.LogError("building data not exist. building code  : " + info.BuildingCode);
        }

        return false;

    }
    
    public LFDBbuilding_level GetBuildingLevelData(IO.Swagger.V2.Models.BuildingListV3Data info)
    {

        return GetBuildingLevelData(info.BuildingCode, info.BuildingLevel);
    }

    /// <summary>
    /// Returns the first row matching both the code and the level, or null when no row matches.
    /// </summary>
    public LFDBbuilding_level GetBuildingLevelData(string buildingCode, int buildingLevel)
    {
        foreach (var data in buildingLevelData)
        {
            if (data.building_code == buildingCode && data.building_level == buildingLevel)
            {
                return data;
            }
        }

        return null;
    }
    
    /// <summary>
    /// Scans the dialog values and returns the first one whose dialogPoint matches, or null when
    /// none does.
    /// </summary>
    public LFDBuitutorialdialog GetUiTutorialDataByPoint(string dialogPoint)
    {
        foreach (var data in this.uiTutorialDialogData.Values)
        {
            if (data.dialogPoint == dialogPoint)
            {
                return data;
            }
        }

        return null;
    }
    
    /// <summary>
    /// Returns a new list on every call, holding all rows for the level code in table order. The
    /// list is empty when nothing matches.
    /// </summary>
    public List<LFDBbuilding_product> GetProductData(string buildingLevelCode)
        {
            var retData = new List<LFDBbuilding_product>();
            foreach (var data in buildingProductData)
            {
                if (data.building_level_code == buildingLevelCode)
                {
                    retData.Add(data);
                }
            }

            return retData;
        }
        
        /// <summary>
        /// Returns null for an unknown code instead of throwing.
        /// </summary>
        public LFDBcbtmission GetCBTMissionData(string code)
        {
            if(cbtMissionData.ContainsKey(code))
            {
                return cbtMissionData[code];
            }
            
            return null;
        }
        
        /// <summary>
        /// Returns null for an unknown code instead of throwing.
        /// </summary>
        public LFDBitemdata GetItemData(string code)
        {
            if (itemData.ContainsKey(code))
            {
                return itemData[code];
            }
            
            return null;
        }
        
        /// <summary>
        /// If several items share the type, the item returned is the first one in the dictionary's
        /// enumeration order. Returns null when no item has the type.
        /// </summary>
        public LFDBitemdata GetItemDataByItemType(string itemType)
        {
            foreach (var pair in itemData)
            {
                if (pair.Value.itemtype == itemType)
                {
                    return pair.Value;
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// Linear scan that returns the first row with the product id, or null.
        /// </summary>
        public LFDBshopdata GetShopData(string productid)
        {
            for (int i = 0; i < shopData.Count; i++)
            {
                if (shopData[i].productid == productid)
                {
                    return shopData[i];
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// Returns null for an unknown code instead of throwing.
        /// </summary>
        public LFDBepisode GetEpisodeData(string epcode)
        {

            if (false == episodeData.ContainsKey(epcode))
            {
                return null;
            }
            
            return episodeData[epcode];
        }

        
        /// <summary>
        /// Compares each row's difficulty text with the string from GetEpisodeDifficultyString. An
        /// enum value without a case gives the empty string, which then matches only rows whose
        /// difficulty is empty.
        /// </summary>
        public LFDBep_difficulty GetEpisodeDifficultyData(string epcode, EPISODEDIFFICULTY diff)
        {
            for (int i = 0; i < ep_difficultyData.Count; i++)
            {
                if (ep_difficultyData[i].episode_code == epcode && ep_difficultyData[i].difficulty == GetEpisodeDifficultyString(diff))
                {
                    return ep_difficultyData[i];
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// These texts must match the difficulty column exactly, because GetEpisodeDifficultyData
        /// compares them with ==.
        /// </summary>
        public string GetEpisodeDifficultyString(EPISODEDIFFICULTY diff)
        {
            switch (diff)
            {
                case EPISODEDIFFICULTY.normal:
                    return "normal";
                case EPISODEDIFFICULTY.hard:
                    return "hard";
                case EPISODEDIFFICULTY.master:
                    return "master";
                default:
                    return string.Empty;
            }
        }
        
        /// <summary>
        /// Copies the table values into a new list and sorts it in descending order of playertier,
        /// so the highest key comes first.
        /// </summary>
        public List<LFDBPlayertier> GetTierList()
        {
            var tierList = playerTierData.Values.ToList();
            tierList.Sort((obj1, obj2) => obj2.playertier.CompareTo(obj1.playertier));
     
            return tierList;
        }
        
        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        public LFDBPlayertier GetTierData(string tierKey)
        {
            LFDBPlayertier retValue = null;
            playerTierData.TryGetValue(tierKey,out retValue);
			
            return retValue;
        }
       
        /// <summary>
        /// Builds the key with GetTierKeyByNumber, so 7 looks up "ptier_07".
        /// </summary>
        public LFDBPlayertier GetTierData(int tier)
        {
            string tierKeyStr = GetTierKeyByNumber(tier);
            if (playerTierData.ContainsKey(tierKeyStr) == true)
            {
                return playerTierData[tierKeyStr];
            }
            
            return null;
        }

        /// <summary>
        /// Parses the digits after the last underscore, so "ptier_07" gives 7. A null or empty key,
        /// or one without an underscore, gives 0, and text after the underscore that is not a
        /// number makes int.Parse throw FormatException.
        /// </summary>
        public static int GetTierNumberByKey(string tier)
        {
            if (tier != null && tier.Length > 0)
            {
                var ptierLastKeyWord = tier.LastIndexOf("_");
                if (ptierLastKeyWord >= 0)
                {
                    string tierDigits = tier.Substring(ptierLastKeyWord + 1,tier.Length - ptierLastKeyWord - 1);
                    return int.Parse(tierDigits);
                }  
            }

            return 0;
        }
        
        /// <summary>
        /// Pads the number to at least two digits, so 7 gives "ptier_07" and 123 gives "ptier_123".
        /// </summary>
        public static string GetTierKeyByNumber(int tier)
        {
            return string.Format("ptier_{0}", tier.ToString("D2"));
        }
}
