/*
 * Drives the client's startup update flow and keeps the loaded configuration tables as shared
 * static state. StartCheckVersion asks the update server whether the installed app is too old,
 * then either offers an app download or moves on to CheckCommonVersion, which compares a remote
 * version.xml with the saved local one to find common files to fetch. StartCheckBackGroundVersion
 * does the same for each scene folder the server lists, and those files are later queued in bulk
 * or pushed to the front when a map needs them. Separately, LoadConfig fetches per-table versions
 * and queues ten binary config files through DLManager, each completion callback filling a static
 * table and bumping step. Progress lives in the static LoadResItem fields and localVersion, which
 * Update, the download callbacks and SerializerVersion all read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SimpleJSON;
using UnityEngine;

public class LoadConfigManager : MonoBehaviour
{
    /// <summary>
    /// Minimum gap, in the units of APP.Instance.timer.getTime(), between two writes of version.xml
    /// while files download; it is added to the current time to set nextSaveVersionTime.
    /// </summary>
    private const long saveVersionTimeStep = 4000;

    /// <summary>
    /// Selects the build variant; Awake uses it to preset strArea for two of the variants.
    /// </summary>
    public AppPackageName appName;
    /// <summary>
    /// When true, the second button of the forced app-update dialog only closes the dialog instead
    /// of quitting.
    /// </summary>
    public bool IsLimitNoUpdate;
    /// <summary>
    /// Config versions that the completion callbacks write into PlayerPrefs as each table finishes;
    /// set from the server reply in DoCheckConfig, or from PlayerPrefs when that request fails.
    /// </summary>
    public static ConfigVerInfo resInfo;

    private static LoadConfigManager _instance;
    /// <summary>
    /// Number of config tables whose completion callback has run; reset to 0 before queuing and
    /// compared with 10 in isLoadComplete.
    /// </summary>
    public int step;

    /// <summary>
    /// Root URL for common hot-update files, taken from the reply to request type 2; GetOneLoadFile
    /// prefixes file names with it when landName is empty.
    /// </summary>
    public static string ConfigUpdateUrl;
    /// <summary>
    /// Root URL for background scene files, taken from the reply to request type 4; each scene
    /// folder sits directly under it.
    /// </summary>
    public static string backGroudUpdateUrl;
    public static string AppPathInGoogle;

    /// <summary>
    /// Endpoint that receives the GetForm fields; the type field decides what the reply text holds.
    /// </summary>
    public string UpdateUrl;
    /// <summary>
    /// Endpoint LoadConfig posts the sid to, expecting a JSON object of per-table version strings.
    /// </summary>
    public string GetSvrConfigVerUrl;
    // 游戏区域
    public string strArea;
    /// <summary>
    /// Cached result of OnlyPackageName, filled on first read.
    /// </summary>
    public string appPackageName;

    /// <summary>
    /// Start time of the current request from Time.realtimeSinceStartup; a request still pending
    /// more than 3 seconds later is abandoned and retried.
    /// </summary>
    private float checkTime;

    /// <summary>
    /// Gate for StartDownLoadBackAseet; when false, background files are never queued in bulk.
    /// </summary>
    public bool canLoadBackgroundAsset = true;
    /// <summary>
    /// When false, StartCheckVersion skips the common file check and marks commonLoadItem complete
    /// once the app version passes.
    /// </summary>
    public bool isNeedHotUpdata = true;

    public static LoadConfigManager Instance
    {
        get { return _instance; }
    }

    // 包名
    public string PackageName
    {
        get
        {
            // A preset or cached value wins, so the value Awake sets for the two variants is
            // returned without asking Android.
            if (strArea != null)
            {
                return strArea;
            }

            // Otherwise the current Android activity is asked for its package name through JNI and
            // the answer is cached in strArea; this path only works in an Android player.
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var p_packname = currentActivity.Call<AndroidJavaObject>("getPackageName");
            strArea = p_packname.Call<string>("toString");
            return strArea;
        }
    }

    // 包名
    public string OnlyPackageName
    {
        get
        {
            // Same lookup as PackageName but cached separately, so it reports the real package
            // name even when strArea was preset.
            if (appPackageName != null)
            {
                return appPackageName;
            }

            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var p_packname = currentActivity.Call<AndroidJavaObject>("getPackageName");
            appPackageName = p_packname.Call<string>("toString");
            return appPackageName;
        }
    }

    private void Awake()
    {
        // The last component to wake becomes the instance returned by Instance.
        _instance = this;
        // For these two variants strArea is fixed here, before PackageName is read or GetForm
        // sends the area field.
        if (appName == AppPackageName.KoreaGoogle)
        {
            strArea = "com.wellelin.lmr.KoreaGoogle";
        }
        else if (appName == AppPackageName.KoreaOnestore)
        {
            strArea = "com.wellelin.lmr.KoreaOneStore";
        }
    }

    public void CheckVersion()
    {
        // Runs the whole version check as a coroutine on this component.
        StartCoroutine(StartCheckVersion());
    }

    /// <summary>
    /// When true, DownLoadConifg ignores local copies and always builds a server URL.
    /// </summary>
    public static bool alwaysRead = false;

    #region MyRegion

    #region 服务器配置

    /// <summary>
    /// Server tables, filled by the completion callbacks and replaced with empty instances by
    /// DisposSvrConfig.
    /// </summary>
    public static SvrMapConfig svrMapConfig = new SvrMapConfig();
    public static SvrItemsConfig svrItemConfig = new SvrItemsConfig();
    public static SvrMissionConfig svrMissionConfig = new SvrMissionConfig();
    public static SvrLevelConfig svrLevelConfig = new SvrLevelConfig();
    public static SvrGeneralConfig svrGeneralConfig = new SvrGeneralConfig();
    public static SvrNpcConfig svrNpcConfig = new SvrNpcConfig();
    public static SvrSkillConfig svrSkillConfig = new SvrSkillConfig();
    public static SvrMonsterConfig svrMonsterConfig = new SvrMonsterConfig();
    public static SvrCarrLvlConfig svrCarrLvlConfig = new SvrCarrLvlConfig();
    public static SvrMarketConfig svrMarketConfig = new SvrMarketConfig();

    #endregion

    #region 客户端配置

    /// <summary>
    /// Client tables, filled by LoadClientConfig from data already held in SystemManager.database.
    /// </summary>
    public static ClientGeneralConfig clientGeneralConfig = new ClientGeneralConfig();
    public static ClientActivityViewConf clientActivityViewConf = new ClientActivityViewConf();
    public static ClientItemsConf clientItemsConf = new ClientItemsConf();
    public static ClientAIConf clientAiConf = new ClientAIConf();

    #endregion

    /**
     * 加载客户端配置信息
     */

    public static void LoadClientConfig()
    {
        // Each table parses its own block of SystemManager.database data; nothing is downloaded
        // here.
        Mogo.Util.LoggerHelper.Warning("LoadClientConfig", true);

        // ClientGeneralConfig
        clientGeneralConfig._loadConifg(SystemManager.database._generalConfigData);
        clientActivityViewConf._loadConifg(SystemManager.database._activityConfigData);
        clientAiConf._loadConifg(SystemManager.database._aiConfigData);
        clientItemsConf._loadConifg(SystemManager.database._clientItemConfigData);
    }

    /// <summary>
    /// //释放客户端配置表
    /// </summary>
    public static void DisPoseClientConfig()
    {
        // Fresh instances drop the old data, so LoadClientConfig must run again before these
        // tables are read.
        clientGeneralConfig = new ClientGeneralConfig();
        clientActivityViewConf = new ClientActivityViewConf();
        clientItemsConf = new ClientItemsConf();
        clientAiConf = new ClientAIConf();
    }

    #endregion


    #region 释放服务器配置表格
    /// <summary>
    /// 释放服务器配置表格
    /// </summary>
    public static void DisposSvrConfig()
    {
        // Replaces the server tables other than svrMapConfig with fresh empty instances; a later
        // LoadConfig fills them again.
        Mogo.Util.LoggerHelper.Warning("DisposSvrConfig", true);
        svrItemConfig = new SvrItemsConfig();
        svrMissionConfig = new SvrMissionConfig();
        svrLevelConfig = new SvrLevelConfig();
        svrGeneralConfig = new SvrGeneralConfig();
        svrNpcConfig = new SvrNpcConfig();
        svrSkillConfig = new SvrSkillConfig();
        svrMonsterConfig = new SvrMonsterConfig();
        svrCarrLvlConfig = new SvrCarrLvlConfig();
        svrMarketConfig = new SvrMarketConfig();
    }
    #endregion
    /// <summary>
    /// 加载地图等二进制配置
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadConfig()
    {
        // Asks the version endpoint for this server's table versions, keyed by SystemManager.sid.
        WWWForm param = new WWWForm();
        param.AddField("sid", SystemManager.sid);
        WWW svrConfigVer = new WWW(GetSvrConfigVerUrl, param);
        yield return svrConfigVer;
        // On success each JSON field becomes one version string, a missing field giving an empty
        // Value, and DoCheckConfig queues the downloads.
        if (svrConfigVer.error.IsNullOrEmpty())
        {
            JSONNode data = JSONNode.Parse(svrConfigVer.text);
            ConfigVerInfo res = new ConfigVerInfo();
            res.sver = data["sver"].Value;
            res.rpcver = data["rpcver"].Value;
            res.tilver = data["tilver"].Value;
            res.mpver = data["mpver"].Value;
            res.npcver = data["npcver"].Value;
            res.monver = data["monver"].Value;
            res.mitmver = data["mitmver"].Value;
            res.sklver = data["sklver"].Value;
            res.itmver = data["itmver"].Value;
            res.lver = data["lver"].Value;
            res.meriver = data["meriver"].Value;
            res.misver = data["misver"].Value;
            res.petver = data["petver"].Value;
            res.lvlver = data["lvlver"].Value;
            res.mktver = data["mktver"].Value;
            res.genver = data["genver"].Value;
            DoCheckConfig(res);
        }
        else
        {
            // On failure the saved versions, defaulting to "0", become resInfo, so the callbacks
            // write back the same values and every table is read from local copies where present.
            Debug.LogError(svrConfigVer.error);
            resInfo = new ConfigVerInfo();
            resInfo.sver = PlayerPrefs.GetString("sver", "0");
            resInfo.rpcver = PlayerPrefs.GetString("rpcver", "0");
            resInfo.tilver = PlayerPrefs.GetString("tilver", "0");
            resInfo.mpver = PlayerPrefs.GetString("mpver", "0");
            resInfo.npcver = PlayerPrefs.GetString("npcver", "0");
            resInfo.monver = PlayerPrefs.GetString("monver", "0");
            resInfo.mitmver = PlayerPrefs.GetString("mitmver", "0");
            resInfo.sklver = PlayerPrefs.GetString("sklver", "0");
            resInfo.itmver = PlayerPrefs.GetString("itmver", "0");
            resInfo.lver = PlayerPrefs.GetString("lver", "0");
            resInfo.meriver = PlayerPrefs.GetString("meriver", "0");
            resInfo.misver = PlayerPrefs.GetString("misver", "0");
            resInfo.petver = PlayerPrefs.GetString("petver", "0");
            resInfo.lvlver = PlayerPrefs.GetString("lvlver", "0");
            resInfo.mktver = PlayerPrefs.GetString("mktver", "0");
            resInfo.genver = PlayerPrefs.GetString("genver", "0");
            LoadFromLocal();
        }
    }

    public void DoCheckConfig(ConfigVerInfo res)
    {
        // A null res queues nothing and leaves step unchanged.
        if (res != null)
        {
            // Downloading is paused while the ten files are queued; StartDownLoad resumes it
            // afterwards.
            DLManager.Instance.isStart = false;
            resInfo = res;
            step = 0;
            // The last argument is true only when the server version equals the one saved after
            // the last successful load: mpver "12" on both sides lets the saved maps.cxml be used,
            // while "13" against "12" sends the request to the server.
            DownLoadConifg("get_maps", res.mpver, "config/maps.cxml", LoadMapComplate,
                res.mpver == PlayerPrefs.GetString("mpver", "0"));
            DownLoadConifg("get_conf&name=general", res.genver, "config/general.cxml", LoadGeneralComplate,
                res.genver == PlayerPrefs.GetString("genver", "0"));
            DownLoadConifg("get_conf&name=items", res.itmver, "config/items.cxml", LoadItemComplate,
                res.itmver == PlayerPrefs.GetString("itmver", "0"));
            DownLoadConifg("get_conf&name=skils", res.sklver, "config/skils.cxml", LoadSkillComplate,
                res.sklver == PlayerPrefs.GetString("sklver", "0"));
            DownLoadConifg("get_conf&name=npcs", res.npcver, "config/npcs.cxml", LoadNPCComplate,
                res.npcver == PlayerPrefs.GetString("npcver", "0"));
            DownLoadConifg("get_mons", res.monver, "config/mons.cxml", LoadMonsterComplate,
                res.monver == PlayerPrefs.GetString("monver", "0"));
            DownLoadConifg("get_conf&name=carr_lvl", res.lver, "config/carr_lvl.cxml", LoadCarrComplate,
                res.lver == PlayerPrefs.GetString("lver", "0"));
            DownLoadConifg("get_conf&name=mis", res.misver, "config/mis.cxml", LoadMissionComplate,
                res.misver == PlayerPrefs.GetString("misver", "0"));
            DownLoadConifg("get_conf&name=level", res.lvlver, "config/level.cxml", LoadLevelComplate,
                res.lvlver == PlayerPrefs.GetString("lvlver", "0"));
            DownLoadConifg("get_conf&name=market", res.mktver, "config/market.cxml", LoadMarketComplate,
                res.mktver == PlayerPrefs.GetString("mktver", "0"));
            DLManager.Instance.StartDownLoad();
        }
    }

    public void LoadFromLocal()
    {
        // Same pause, queue and resume order as DoCheckConfig.
        DLManager.Instance.isStart = false;
        Mogo.Util.LoggerHelper.Warning("LoadFromLocal", true);
        step = 0;
        // The version sent with any server request here is the current millisecond count since
        // 1970, so it differs on every call.
        TimeSpan span = DateTime.Now - new DateTime(1970, 1, 1);
        string res = span.TotalMilliseconds.ToString();
        // loadLocal is true for every table, so the server is used only for files found in neither
        // local folder.
        DownLoadConifg("get_maps", res, "config/maps.cxml", LoadMapComplate, true);
        DownLoadConifg("get_conf&name=general", res, "config/general.cxml", LoadGeneralComplate, true);
        DownLoadConifg("get_conf&name=items", res, "config/items.cxml", LoadItemComplate, true);
        DownLoadConifg("get_conf&name=skils", res, "config/skils.cxml", LoadSkillComplate, true);
        DownLoadConifg("get_conf&name=npcs", res, "config/npcs.cxml", LoadNPCComplate, true);
        DownLoadConifg("get_mons", res, "config/mons.cxml", LoadMonsterComplate, true);
        DownLoadConifg("get_conf&name=carr_lvl", res, "config/carr_lvl.cxml", LoadCarrComplate, true);
        DownLoadConifg("get_conf&name=mis", res, "config/mis.cxml", LoadMissionComplate, true);
        DownLoadConifg("get_conf&name=level", res, "config/level.cxml", LoadLevelComplate, true);
        DownLoadConifg("get_conf&name=market", res, "config/market.cxml", LoadMarketComplate, true);
        DLManager.Instance.StartDownLoad();
    }

    /// <summary>
    /// Builds one config DownLoadFile and places it at index 0 of DLManager's list; name is both
    /// the relative file path and the configName the download is known by.
    /// </summary>
    public static void DownLoadConifg(string type, string ver, string name,
        NetSocket.OnConfigLoadComplate act = null, bool loadLocal = false)
    {
        DownLoadFile file = new DownLoadFile(null);
        file.isConfig = true;
        // Local reading is tried only when the caller allows it and alwaysRead is off.
        if (loadLocal == true && false == alwaysRead)
        {
            // First choice is a copy in persistentDataPath under the asset bundle directory.
            if (File.Exists(Application.persistentDataPath + AssetBundles.AssetBundleManagerNew.AssetBundleDir + name))
            {
                file.url = "file:///" + Application.persistentDataPath + AssetBundles.AssetBundleManagerNew.AssetBundleDir + name;
                loadLocal = true;
            }
            else if (Application.platform == RuntimePlatform.Android || File.Exists(Application.streamingAssetsPath + AssetBundles.AssetBundleManagerNew.AssetBundleDir + name))
            {
                file.url = (Application.platform == RuntimePlatform.Android ? string.Empty : "file:///") + Application.streamingAssetsPath + AssetBundles.AssetBundleManagerNew.AssetBundleDir + name;
                loadLocal = true;
            }
            else
            {
                // With no local copy the server URL carries sid, the request type and ver, for
                // example ?sid=3&get_maps&ver=12.
                loadLocal = false;
                file.url = SystemManager.server_config_url + "?sid=" + SystemManager.sid + "&" + type + "&ver=" + ver;
            }
        }
        else
        {
            loadLocal = false;
            file.url = SystemManager.server_config_url + "?sid=" + SystemManager.sid + "&" + type + "&ver=" + ver;
        }
        file.configName = name;
        file.doAction = act;
        // LoadLocal records the source finally chosen, not the one the caller asked for.
        file.LoadLocal = loadLocal;
        DLManager.Instance.Insert(file, 0);
    }

    public static string make_version(uint ver)
    {
        string ret = string.Empty;
        ret = (ver >> 24).ToString() + "." + ((ver >> 16) & 0xff) + "." + ((ver >> 8) & 0xff) + "." + (ver & 0xff);
        return ret;
    }

    void LoadMapComplate(byte[] data)
    {
        // Saving the version marks this table as current, so the next DoCheckConfig with the same
        // server version reads it locally.
        PlayerPrefs.SetString("mpver", resInfo.mpver);
        svrMapConfig.LoadMapsConfig(data);
        // Each of the ten queued callbacks adds one; isLoadComplete waits for 10.
        step++;
    }

    void LoadGeneralComplate(byte[] data)
    {
        // Here the table is parsed before its version is saved; the other callbacks save first.
        svrGeneralConfig.LoadGeneralConfig(data);
        PlayerPrefs.SetString("genver", resInfo.genver);
        step++;
    }

    void LoadItemComplate(byte[] data)
    {
        PlayerPrefs.SetString("itmver", resInfo.itmver);
        svrItemConfig.LoadItemConfig(data);
        step++;
    }

    void LoadSkillComplate(byte[] data)
    {
        PlayerPrefs.SetString("sklver", resInfo.sklver);
        svrSkillConfig.LoadSkillConfig(data);
        step++;
    }

    void LoadNPCComplate(byte[] data)
    {
        PlayerPrefs.SetString("npcver", resInfo.npcver);
        svrNpcConfig.LoadNPCConfig(data);
        step++;
    }

    void LoadMonsterComplate(byte[] data)
    {
        PlayerPrefs.SetString("monver", resInfo.monver);
        svrMonsterConfig.LoadMonsterConfig(data);
        step++;
    }

    void LoadCarrComplate(byte[] data)
    {
        PlayerPrefs.SetString("lver", resInfo.lver);
        svrCarrLvlConfig.LoadCarrLvlConfig(data);
        step++;
    }

    void LoadMissionComplate(byte[] data)
    {
        PlayerPrefs.SetString("misver", resInfo.misver);
        svrMissionConfig.LoadMissionConfig(data);
        step++;
    }

    void LoadMarketComplate(byte[] data)
    {
        PlayerPrefs.SetString("mktver", resInfo.mktver);
        svrMarketConfig.LoadMarketConfig(data);
        step++;
    }

    /// <summary>
    /// Saves meriver and counts a step without parsing any data.
    /// </summary>
    void LoadMerComplate(byte[] data)
    {
        PlayerPrefs.SetString("meriver", resInfo.meriver);
        step++;
    }

    void LoadLevelComplate(byte[] data)
    {
        PlayerPrefs.SetString("lvlver", resInfo.lvlver);
        svrLevelConfig.LoadLevelConfig(data);
        step++;
    }

    /// <summary>
    /// True once step is exactly 10, the number of tables DoCheckConfig and LoadFromLocal queue;
    /// both reset step to 0 first.
    /// </summary>
    public bool isLoadComplate()
    {
        if (step == 10)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

//update  ui 
    private void Update()
    {
        // Progress refresh runs only after CheckCommonDownLoad has run and until every set is
        // downloaded.
        if (allAssetIsDownLoad == false && chechUpdataIsComplete == true)
        {
            // Common files take priority: background items are refreshed only in frames where the
            // common item has no new bytes.
            if (commonLoadItem != null && commonLoadItem.NeedUpdataStep())
            {
                commonLoadItem.UpdataLodingSetp();
            }
            else if (allBackgroundLoadItems != null)
            {
                for (int i = 0; i < allBackgroundLoadItems.Length; ++i)
                {
                    if (allBackgroundLoadItems[i] != null && allBackgroundLoadItems[i].NeedUpdataStep())
                    {
                        allBackgroundLoadItems[i].UpdataLodingSetp();
                    }
                }
            }
        }
    }

    private static bool allAssetIsDownLoad = false;
    /// <summary>
    /// Cleared at the start of StartCheckVersion and set in CheckCommonDownLoad.
    /// </summary>
    private static bool chechUpdataIsComplete = false;

    public bool AllAssetIsDownLoad
    {
        get { return allAssetIsDownLoad; }
    }

    public void CheckAllAssetIsDownload()
    {
        // Common files must be complete before background items are looked at.
        if (commonLoadItem == null || (commonLoadItem != null && commonLoadItem.fileIsLoadingComplete == false))
        {
            allAssetIsDownLoad = false;
            return;
        }

        // Every background item must exist and be complete; a null array counts as not downloaded,
        // while an empty one passes.
        if (allBackgroundLoadItems != null)
        {
            for (int i = 0; i < allBackgroundLoadItems.Length; ++i)
            {
                if (allBackgroundLoadItems[i] == null ||
                    (allBackgroundLoadItems[i] != null && allBackgroundLoadItems[i].fileIsLoadingComplete == false))
                {
                    allAssetIsDownLoad = false;
                    return;
                }
            }
        }
        else
        {
            allAssetIsDownLoad = false;
            return;
        }

        // Everything is present, so the save thread started in StartCheckVersion is stopped.
        allAssetIsDownLoad = true;
        DLManager.Instance.StopSaveThread();
    }

    /// <summary>
    /// POST body for UpdateUrl; the type codes used are 1 for the app version, 2 for the common
    /// hot-update root, 3 for the app download link and 4 for the background root.
    /// </summary>
    public WWWForm GetForm(string type)
    {
        WWWForm form = new WWWForm();
        form.AddField("plaform", "android");
        form.AddField("area", strArea);
        form.AddField("type", type);
        return form;
    }

    /// <summary>
    /// Reads a CVersion from XML; FileMode.Open throws on a missing file, so callers check
    /// File.Exists first.
    /// </summary>
    private CVersion LoadVersionFile(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        XmlSerializer xml = new XmlSerializer(typeof (CVersion));
        CVersion thisTemp = (CVersion)xml.Deserialize(fs);
        fs.Close();
        return thisTemp;
    }

    private IEnumerator DownLoadVersionFile(string path, string fileName)
    {
        // fileName may include a folder, such as town/version.xml, which is kept under the Temp
        // folder on disk.
        string filePath = path + "/" + fileName;
        checkTime = Time.realtimeSinceStartup;
        WWW www = new WWW(filePath);
        while (!www.isDone)
        {
            // After 3 seconds a message is shown and the download starts over; this coroutine
            // waits on the retry, so callers resume only once some attempt has ended.
            if ((Time.realtimeSinceStartup - checkTime) > 3)
            {
                LoadTips.instance.ShowNetError("네트워크 상태를 확인하세요.");
                yield return StartCoroutine(DownLoadVersionFile(path, fileName));
                yield break;
            }

            yield return null;
        }
        if (www.error == null)
        {
            byte[] datas = www.bytes;
            // Saved under Temp, where the callers look for it, parse it and delete it.
            FileApp.WriteFileToDisk(DLManager.LocalAssetsPath + "Temp/" + fileName, datas);
        }
        else
        {
            // Errors are retried the same way, with no limit on attempts.
            LoadTips.instance.ShowNetError("비정상적인 연결입니다. 네트워크 설정을 확인하세요.");
            yield return StartCoroutine(DownLoadVersionFile(path, fileName));
            yield break;
        }
        yield return null;
    }

    public IEnumerator StartCheckVersion()
    {
        // Cleared so Update stops refreshing progress until this check finishes.
        chechUpdataIsComplete = false;
        LoadTips.instance.SetTips("loading...");
        LoadTips.instance.UpdateStepDelay(1, 5);
        yield return new WaitForSeconds(.1f);
        // Without an area the check UI is hidden and no request is sent.
        if (strArea.IsNullOrEmpty())
        {
            if (LoadTips.instance != null)
            {
                LoadTips.instance.checkobj.SetActive(false);
                LoginPanel.Instance.SetZhonggao();
            }
            Debug.LogError("无法获取游戏区域配置--");
            yield break;
        }
        LoadTips.instance.checkobj.SetActive(true);
        checkTime = Time.realtimeSinceStartup;
        WWWForm wwwform = GetForm("1");
        WWW www = new WWW(UpdateUrl, wwwform);
        while (!www.isDone)
        {
            // A timeout or an error restarts this coroutine from the top rather than repeating
            // only the request.
            if ((Time.realtimeSinceStartup - checkTime) > 3)
            {
                LoadTips.instance.ShowNetError("네트워크 상태를 확인하세요.");
                StartCoroutine(StartCheckVersion());
                yield break;
            }

            yield return null;
        }
        if (!www.error.IsNullOrEmpty())
        {
            LoadTips.instance.ShowNetError("비정상적인 연결입니다. 네트워크 설정을 확인하세요.");
            StartCoroutine(StartCheckVersion());
            yield break;
        }

        LoadTips.instance.UpdateStepDelay(2, 5);
        Debug.LogError("游戏大版本----" + www.text);
        // The reply is the server's app version; false from CheckBigVersion means the installed
        // build is older.
        if (!CheckBigVersion(www.text))
        {
            // Confirm fetches the download link; the second button quits unless IsLimitNoUpdate is
            // set, and its caption changes to match.
            LoadTips.instance.ShowTips(SystemManager.database.GetLanguagePark("hotupdate", "updateapktitle"), SystemManager.database.GetLanguagePark("hotupdate", "updateapkcontent"), "확인", () => { StartCoroutine(DowndLoadAppBtn()); }, IsLimitNoUpdate == true ? "취소": "퇴장", () =>
            {
                if (!IsLimitNoUpdate)
                {
                    Application.Quit();
                }
            });
        }
        else
        {
            if (isNeedHotUpdata)
            {
                // The save thread runs while hot-update files arrive and is stopped by
                // CheckAllAssetIsDownload.
                DLManager.Instance.StartSaveThread();
                StartCoroutine(CheckCommonVersion());
            }
            else
            {
                LoadTips.instance.UpdateStepDelay(5, 5);
                LoadTips.instance.checkobj.SetActive(false);
                // Set by hand so CheckAllAssetIsDownload and CommonFileIsLoading treat the common
                // files as present.
                commonLoadItem.fileIsLoadingComplete = true;
                LoginPanel.Instance.SetZhonggao();
            }
        }
    }

    /// <summary>
    /// Compares dotted numbers part by part over the shorter length, and the first differing part
    /// decides. Server 1.3.0 against local 1.2.5 returns false at the second part; server 1.2
    /// against local 1.2.5 finds two equal parts and returns true. A non-numeric part makes
    /// int.Parse throw.
    /// </summary>
    private bool CheckBigVersion(string serverVersion)
    {
        string[] serverStrs = serverVersion.Split('.');
        string[] localStrs = Application.version.Split('.');
        int count = serverStrs.Length >= localStrs.Length ? localStrs.Length : serverStrs.Length;
        for (int i = 0; i < count; ++i)
        {
            int serverNum = int.Parse(serverStrs[i]);
            int localNum = int.Parse(localStrs[i]);
            if (serverNum > localNum)
            {
                Debug.LogError("需要大版本更新");
                return false;
            }
            if (serverNum < localNum)
            {
                return true;
            }
        }
        return true;
    }

    /// <summary>
    /// Asks for the download link with type 3; a non-empty reply is opened and the app quits,
    /// anything else shows the link error tip and the app stays open.
    /// </summary>
    private IEnumerator DowndLoadAppBtn()
    {
        yield return null;
        WWWForm wwwform = GetForm("3");
        WWW www1 = new WWW(UpdateUrl, wwwform);
        yield return www1;
        if (string.IsNullOrEmpty(www1.error))
        {
            if (!www1.text.IsNullOrEmpty())
            {
                Application.OpenURL(www1.text);
                Application.Quit();
            }
            else
            {
                LoginPanel.Instance.ShowTips(SystemManager.database.GetLanguagePark("hotupdate", "apkurlerror"));
            }
        }
        else
        {
            LoginPanel.Instance.ShowTips(SystemManager.database.GetLanguagePark("hotupdate", "apkurlerror"));
        }
    }

    #region 检查通用资源

    /// <summary>
    /// Progress of the common file set; CheckCommonVersion replaces it each time it runs.
    /// </summary>
    private static LoadResItem commonLoadItem = new LoadResItem();
    /// <summary>
    /// Name and md5 of each file already on disk, loaded from version.xml, extended by
    /// FileDownLoadSuc and written back by SerializerVersion; both of those lock on it.
    /// </summary>
    private static CVersion localVersion;
    /// <summary>
    /// Time after which SerializerVersion may write again.
    /// </summary>
    private static long nextSaveVersionTime;

    private IEnumerator CheckCommonVersion()
    {
        Debug.LogError("游戏区域---" + strArea);
        commonLoadItem = new LoadResItem();
        commonLoadItem.isNeedShowLoadingPanel = true;
        commonLoadItem.completeAction = CommonDownloadFinish;
        // The local file is read only if present; otherwise localVersion keeps any earlier value,
        // or stays null until the server file arrives.
        if (File.Exists(DLManager.LocalAssetsPath + "version.xml"))
        {
            localVersion = LoadVersionFile(DLManager.LocalAssetsPath + "version.xml");
        }
        checkTime = Time.realtimeSinceStartup;
        WWWForm wwwform = GetForm("2");
        WWW www = new WWW(UpdateUrl, wwwform);
        while (!www.isDone)
        {
            if ((Time.realtimeSinceStartup - checkTime) > 3)
            {
                LoadTips.instance.ShowNetError("네트워크 상태를 확인하세요.");
                StartCoroutine(CheckCommonVersion());
                yield break;
            }

            yield return null;
        }
        LoadTips.instance.UpdateStepDelay(3, 5);
        if (string.IsNullOrEmpty(www.error))
        {
            // The reply is the root URL for common files, which GetOneLoadFile joins with file
            // names.
            ConfigUpdateUrl = www.text;
            Debug.LogError("通用资源热更新地址:" + www.text);
            yield return StartCoroutine(DownLoadVersionFile(www.text, "version.xml"));
            if (File.Exists(DLManager.LocalAssetsPath + "Temp/version.xml"))
            {
                commonLoadItem.serVersion = LoadVersionFile(DLManager.LocalAssetsPath + "Temp/version.xml");
                // With no local record, a CVersion with the server's version string and no entries
                // is made, so every server file counts as needed.
                if (localVersion == null)
                {
                    localVersion = new CVersion();
                    localVersion.version = commonLoadItem.serVersion.version;
                }
                File.Delete(DLManager.LocalAssetsPath + "Temp/version.xml");
                // InitSize sums the sizes and credits files already matching locally before the
                // prompt is built.
                commonLoadItem.InitSize();
                UpdataCheckStep();
            }
        }
        else
        {
            LoadTips.instance.ShowNetError("비정상적인 연결입니다. 네트워크 설정을 확인하세요.");
            StartCoroutine(CheckCommonVersion());
            yield break;
        }
    }

    public void UpdataCheckStep()
    {
        // CheckCommonDownLoad runs as LoadTips' delayed action once the shown progress reaches
        // step 5 of 5.
        LoadTips.delayUpdateCompleteAction = CheckCommonDownLoad;
        LoadTips.instance.UpdateStepDelay(5, 5);
    }

    public void CommonDownloadFinish()
    {
        LoadTips.instance.checkobj.SetActive(false);
        LoginPanel.Instance.SetZhonggao();
    }
    public void CheckCommonDownLoad()
    {
        // From here on Update refreshes download progress.
        chechUpdataIsComplete = true;
        string size = commonLoadItem.GetNeedDownLoadFileSize();
        // A non-null size means files are missing, and the user must accept the download or the
        // app quits.
        if (size != null)
        {
            string content = DebugTrace.Printf(SystemManager.database.GetLanguagePark("hotupdate", "waittips"), size);
            LoadTips.instance.ShowTips(SystemManager.database.GetLanguagePark("hotupdate", "loadtitle"), content,
                "확인", () =>
                {
                    commonLoadItem.GotoDownLoad();
                    DLManager.Instance.StartDownLoad();
                    // Sets the first deadline for a periodic save of version.xml.
                    nextSaveVersionTime = APP.Instance.timer.getTime() + saveVersionTimeStep;
                }, "취소", () =>
                {
                    Application.Quit();
                });
        }
        else
        {
            // Nothing to download, so the login panel appears at once.
            commonLoadItem.fileIsLoadingComplete = true;
            CheckAllAssetIsDownload();
            LoadTips.instance.checkobj.SetActive(false);
            LoginPanel.Instance.SetZhonggao();
        }
    }

    public bool CommonFileIsLoading
    {
        get { return commonLoadItem.fileIsLoadingComplete; }
    }

    /// <summary>
    /// Records a finished file in localVersion under its lock, then credits common files to
    /// commonLoadItem's progress.
    /// </summary>
    public void FileDownLoadSuc(DownLoadFile file)
    {
        lock (localVersion)
        {
            // An empty list gets the entry directly, because the loop below would not run.
            if (localVersion.element.Count == 0)
            {
                Version element = new Version();
                element.name = file.configName;
                element.size = file.gameFile.fileSize.ToString();
                element.value = file.gameFile.md5text;
                localVersion.element.Add(element);
            }
            else
            {
                // A matching name only has its md5 replaced; reaching the last index without a
                // match appends a new entry. With entries a and b and file c, i=0 misses and i=1
                // is the last index, so c is added.
                for (int i = 0; i < localVersion.element.Count; i++)
                {
                    if (localVersion.element[i].name == file.configName)
                    {
                        localVersion.element[i].value = file.gameFile.md5text;
                        break;
                    }
                    if (i == localVersion.element.Count - 1)
                    {
                        Version element = new Version();
                        element.name = file.configName;
                        element.size = file.gameFile.fileSize.ToString();
                        element.value = file.gameFile.md5text;
                        localVersion.element.Add(element);
                    }
                }
            }
        }
        // Only common files advance commonLoadItem here.
        if (file.hotType == HotType.COMMON)
        {
            commonLoadItem.FileDownLoadAction(file);
        }
    }

    #endregion


    #region 检查后台需要更新的资源

    /// <summary>
    /// One item per valid scene folder, built by StartCheckBackGroundVersion.
    /// </summary>
    private static LoadResItem[] allBackgroundLoadItems;

    public IEnumerator StartCheckBackGroundVersion(Action finishAction)
    {
        // Type 4 returns the root that holds titleList.txt and one folder per scene.
        WWWForm wwwform = GetForm("4");
        WWW www = new WWW(UpdateUrl, wwwform);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            backGroudUpdateUrl = www.text;
            Debug.LogError("静默资源热更根目录:" + backGroudUpdateUrl);
            yield return StartCoroutine(DownLoadVersionFile(backGroudUpdateUrl, "titleList.txt"));
            if (File.Exists(DLManager.LocalAssetsPath + "Temp/titleList.txt"))
            {
                StreamReader stream = new StreamReader(DLManager.LocalAssetsPath + "Temp/titleList.txt");
                string landingtxt = stream.ReadToEnd();
                if (landingtxt == null)
                {
                    if (finishAction != null)
                    {
                        finishAction();
                    }
                    yield break;
                }
                // Newlines are removed and names split on ';', so "town;forest;" plus a newline
                // gives town, forest and an empty name that is skipped.
                string landindex = landingtxt.Replace("\n", string.Empty);
                string[] lands = landindex.Split(';');
                Debug.LogError("需要对比的场景目录--" + landindex);
                stream.Close();
                File.Delete(DLManager.LocalAssetsPath + "Temp/titleList.txt");
                List<string> landlist = new List<string>();
                for (int j = 0; j < lands.Length; ++j)
                {
                    if (!lands[j].IsNullOrEmpty())
                    {
                        // Names whose version.xml would resolve outside the Temp folder, such as
                        // ../x, are dropped.
                        if (!IsInsideFolder(DLManager.LocalAssetsPath + "Temp/", lands[j] + "/version.xml"))
                        {
                            Debug.LogError("场景目录无效--" + lands[j]);
                            continue;
                        }
                        landlist.Add(lands[j]);
                    }
                }
                allBackgroundLoadItems = new LoadResItem[landlist.Count];
                for(int i = 0; i < landlist.Count; ++i)
                {
                    allBackgroundLoadItems[i] = new LoadResItem();
                    allBackgroundLoadItems[i].landName = landlist[i];
                    // Each scene's version file is fetched in turn, and the loop waits for it
                    // before parsing.
                    yield return StartCoroutine(DownLoadVersionFile(backGroudUpdateUrl, allBackgroundLoadItems[i].landName + "/version.xml"));
                    if (File.Exists(DLManager.LocalAssetsPath + "Temp/" + allBackgroundLoadItems[i].landName + "/version.xml"))
                    {
                        allBackgroundLoadItems[i].serVersion = LoadVersionFile(DLManager.LocalAssetsPath + "Temp/" + allBackgroundLoadItems[i].landName + "/version.xml");
                        File.Delete(DLManager.LocalAssetsPath + "Temp/" + allBackgroundLoadItems[i].landName + "/version.xml");
                    }
                    // Totals for this scene are computed against localVersion.
                    allBackgroundLoadItems[i].InitSize();
                }
            }
            
        }
        else
        {
            Debug.LogError(www.error);
        }
        yield return null;
        // finishAction runs once on each path; the early return above calls it itself.
        if (finishAction != null)
        {
            finishAction();
        }
    }

    /// <summary>
    /// Resolves both paths to absolute form and requires the combined path to start with the base
    /// folder.
    /// </summary>
    private static bool IsInsideFolder(string baseDir, string relativePath)
    {
        try
        {
            string root = Path.GetFullPath(baseDir);
            // A trailing separator is added so a sibling such as Temp2 is not taken as inside
            // Temp.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(Path.Combine(root, relativePath));
            return full.StartsWith(root, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            // Paths that Path.GetFullPath rejects count as outside.
            return false;
        }
    }

    /// <summary>
    /// Queues every background set, only when allowed, after the background check has run and on a
    /// local area network connection such as Wi-Fi or cable.
    /// </summary>
    public void StartDownLoadBackAseet()
    {
        if (canLoadBackgroundAsset && allBackgroundLoadItems != null && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            // listIsOccupied is held while queuing, so PushDownLoadFileToTop waits until the list
            // is complete.
            DLManager.Instance.listIsOccupied = true;
            for (int i = 0; i < allBackgroundLoadItems.Length; ++i)
            {
                allBackgroundLoadItems[i].GotoDownLoad();
            }
            DLManager.Instance.listIsOccupied = false;
            DLManager.CountMax = 1;
            DLManager.Instance.StartDownLoad();
            // Sets the first deadline for a periodic save of version.xml.
            nextSaveVersionTime = APP.Instance.timer.getTime() + saveVersionTimeStep;
        }
    }
    /// <summary>
    /// Reports whether the scene for mapid is ready. Returns true when no background check ran, no
    /// item matches the map's fileName, or that item is complete; otherwise it shows a download
    /// prompt and returns false, and completeAction runs later through PushDownLoadFileToTop.
    /// </summary>
    public bool CheckLandResIsLoadComplete(int mapid, Action completeAction, bool isLoadMust = true)
    {
        string landName = SystemManager.database.GetMapInfo(mapid).fileName;
        if (allBackgroundLoadItems == null)
        { 
            return true;
        }
        for (int i = 0; i < allBackgroundLoadItems.Length; ++i)
        {
            if (allBackgroundLoadItems[i].landName.Equals(landName))
            {
                string size = allBackgroundLoadItems[i].GetNeedDownLoadFileSize();
                if (size != null)
                {
                    string content = DebugTrace.Printf(SystemManager.database.GetLanguagePark("hotupdate", "waittips"), size);
                    LoadTips.instance.ShowTips(SystemManager.database.GetLanguagePark("hotupdate", "loadtitle"), content,
                     "확인", () =>
                        {
                            StartCoroutine(allBackgroundLoadItems[i].PushDownLoadFileToTop(completeAction));
                        }, isLoadMust == true ? "퇴장" : "취소", () =>
                        {
                            // With isLoadMust the second button quits; otherwise it only closes
                            // the prompt.
                            if (isLoadMust)
                            {
                                Application.Quit();
                            }
                            Debug.LogError("取消等待");
                        });
                    return false;
                }
                return true;
            }
        }
        return true;
    }

    #endregion

    /// <summary>
    /// Download progress for one file set: the common set when landName is empty, otherwise one
    /// background scene folder. Sizes come from the version entries, and the set is complete once
    /// the downloaded sum reaches the total.
    /// </summary>
    public class LoadResItem
    {
        public CVersion serVersion;

        /// <summary>
        /// Totals summed from the size fields of server entries, in the units those fields use.
        /// </summary>
        public int allNeedDownLoadFileSize;
        public int currentDownLoadFileSize;
        /// <summary>
        /// Downloaded size at the last progress refresh; NeedUpdataStep compares against it.
        /// </summary>
        private int frontUpdataDownLoadFileSize;
        public bool fileIsLoadingComplete;
        public bool isNeedShowLoadingPanel;
        public Action completeAction;
        public string landName = string.Empty;

        /// <summary>
        /// Queues every needed file that DLManager does not already list.
        /// </summary>
        public void GotoDownLoad()
        {
            if (serVersion != null)
            {
                List<int> DownLoadIndex = CompareAndGetLoadIndes();
                for (int i = 0; i < DownLoadIndex.Count; ++i)
                {
                    if (!DLManager.Instance.FileIsInLoadList(serVersion.element[DownLoadIndex[i]].name))
                    {
                        DownLoadFile gameFile = GetOneLoadFile(DownLoadIndex[i]);
                        DLManager.Instance.Add(gameFile);
                    }
                }
                // One below the current size makes NeedUpdataStep true, so the next Update
                // refreshes the display.
                frontUpdataDownLoadFileSize = currentDownLoadFileSize - 1;
            }
        }

        /// <summary>
        /// Remaining size divided by 1024 with one decimal, or null when complete: a total of 5120
        /// with 1024 done gives "4.0".
        /// </summary>
        public string GetNeedDownLoadFileSize()
        {
            if (!fileIsLoadingComplete)
            {

                return ((allNeedDownLoadFileSize - currentDownLoadFileSize) / 1024f).ToString("0.0");
            }
            return null;
        }

        /// <summary>
        /// Indexes of server entries with no local entry of the same name and md5, so a changed md5
        /// makes the file needed again.
        /// </summary>
        public List<int> CompareAndGetLoadIndes()
        {
            List<int> DownLoadIndex = new List<int>();
            for (int i = 0; i < serVersion.element.Count; ++i)
            {
                Version cur = LoadConfigManager.localVersion.element.Find((v) =>
                        v.name.Equals(serVersion.element[i].name) && v.value.Equals(serVersion.element[i].value));
                if (cur == null)
                {
                    DownLoadIndex.Add(i);
                }
            }
            return DownLoadIndex;
        }

        public IEnumerator PushDownLoadFileToTop(Action action)
        {
            Debug.LogError(landName + "----------------------------------优先下载");
            // Downloading pauses, then waits while StartDownLoadBackAseet is still filling the
            // list.
            DLManager.Instance.isStart = false;
            while (DLManager.Instance.listIsOccupied)
            {
                yield return null;
            }
            List<int> needDownLoadIndexs = CompareAndGetLoadIndes();
            for (int i = 0; i < needDownLoadIndexs.Count;i++)
            {
                // Files already queued are moved to the front; the others are created and inserted
                // at index 0.
                if (!DLManager.Instance.PushLandFileToTop(serVersion.element[needDownLoadIndexs[i]].name))
                {
                    DownLoadFile gameFile = GetOneLoadFile(needDownLoadIndexs[i]);
                    DLManager.Instance.Insert(gameFile, 0);
                }
            }
            if (action != null)
            {
                completeAction = action;
            }
            isNeedShowLoadingPanel = true;
            DLManager.Instance.StartDownLoad();
            // Refreshes progress at once instead of waiting for Update.
            UpdataLodingSetp();
        }
        private DownLoadFile GetOneLoadFile(int index)
        {
            GameFileVersionConfig gameFileVerConfig = new GameFileVersionConfig();
            // A size that fails to parse becomes 0 through TryParse.
            int.TryParse(serVersion.element[index].size, out gameFileVerConfig.fileSize);
            gameFileVerConfig.md5text = serVersion.element[index].value;
            string url = string.Empty;
            if (landName.IsNullOrEmpty())
            {
                url = ConfigUpdateUrl + "/" + serVersion.element[index].name;
            }
            else
            {
                url = backGroudUpdateUrl + "/" + landName + "/" + serVersion.element[index].name;
            }
            DownLoadFile file = new DownLoadFile(gameFileVerConfig);
            // The type follows landName, so FileDownLoadSuc credits only common files to
            // commonLoadItem.
            file.hotType = landName.IsNullOrEmpty() == true ? HotType.COMMON : HotType.LAND;
            file.isConfig = true;
            file.url = url;
            file.configName = serVersion.element[index].name;
            file.LoadLocal = false;
            return file;
        }

        public void UpdataLodingSetp()
        {
            // Complete once the credited size reaches the total.
            fileIsLoadingComplete = (currentDownLoadFileSize >= allNeedDownLoadFileSize) ? true : false;
            if (isNeedShowLoadingPanel)
            {
                // Sizes are divided by 1024 with one decimal: 3072 of 10240 reads 3.0MB/10.0MB.
                string updataTips = SystemManager.database.GetLanguagePark("hotupdate", "loadingtips") + (currentDownLoadFileSize / 1024f).ToString("0.0") + "MB/" + (allNeedDownLoadFileSize / 1024f).ToString("0.0") + "MB";
                LoadTips.instance.SetTips(updataTips);
                LoadTips.instance.UpdateStep(currentDownLoadFileSize, allNeedDownLoadFileSize, true);
            }
            if (fileIsLoadingComplete)
            {
                // On completion the global check runs and completeAction fires once, then is
                // cleared so it never repeats.
                LoadConfigManager.Instance.CheckAllAssetIsDownload();
                if (completeAction != null)
                {
                    completeAction();
                    completeAction = null;
                }
            }
            frontUpdataDownLoadFileSize = currentDownLoadFileSize;
            // Saving is throttled inside SerializerVersion.
            SerializerVersion();
        }

        public bool NeedUpdataStep()
        {
            // True only when more size has been credited since the last refresh.
            if (frontUpdataDownLoadFileSize == currentDownLoadFileSize)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the file's size once if its name is among this set's server entries; files of other
        /// sets are ignored.
        /// </summary>
        public void FileDownLoadAction(DownLoadFile file)
        {
            for (int i = 0; i < serVersion.element.Count; ++i)
            {
                if (serVersion.element[i].name == file.configName)
                {
                    currentDownLoadFileSize += file.gameFile.fileSize;
                    break;
                }
            }
        }

        public void SerializerVersion()
        {
            // Writes at most once per saveVersionTimeStep, but always when the set is complete.
            if (APP.Instance.timer.getTime() >= nextSaveVersionTime || fileIsLoadingComplete)
            {
                // Same lock as FileDownLoadSuc, so the list is not changed during the write.
                lock (LoadConfigManager.localVersion)
                {
                    if (File.Exists(DLManager.staticLocalAssetsPath + "version.xml"))
                    {
                        // The old file is removed and then created again with FileMode.Create.
                        File.Delete(DLManager.staticLocalAssetsPath + "version.xml");
                    }
                    XmlSerializer xml = new XmlSerializer(typeof(CVersion));
                    FileStream fs = new FileStream(DLManager.staticLocalAssetsPath + "version.xml", FileMode.Create, FileAccess.ReadWrite);
                    xml.Serialize(fs, LoadConfigManager.localVersion);
                    fs.Close();
                    nextSaveVersionTime = APP.Instance.timer.getTime() + saveVersionTimeStep;
                }
            }
        }

        /// <summary>
        /// Adds to the existing counters, so it must run once per new item. Entries sized 100, 200
        /// and 300 with only the first matching locally give a total of 600 and a current size of
        /// 100, so the set is not complete.
        /// </summary>
        public void InitSize()
        {
            for (int i = 0; i < serVersion.element.Count; ++i)
            {
                int tempSize = 0;
                int.TryParse(serVersion.element[i].size, out tempSize);
                allNeedDownLoadFileSize += tempSize;

                Version cur = LoadConfigManager.localVersion.element.Find((v) =>
                    v.name.Equals(serVersion.element[i].name) && v.value.Equals(serVersion.element[i].value));
                if (cur != null)
                {
                    currentDownLoadFileSize += tempSize;
                }
            }
            // An empty entry list gives 0 of 0, which counts as complete.
            fileIsLoadingComplete = (currentDownLoadFileSize >= allNeedDownLoadFileSize) ? true : false;
        }

    }
}
