/*
 * Keeps one scene-level manager that holds the login session in static fields, owns the working
 * DataBase copy, runs the step-by-step map change, and tears the session down when returning to a
 * login or role scene. Login runs in one of two ways: the form path (_DoLogin) or the SDK path
 * (_SDKDoLogin). Either one fills serverList, then DoEnter fetches the chosen server's address and
 * opens the socket. DoJoinGame sends the character choice. Each map-change reply from the server
 * goes through DoEnterGame into _DoEnterGame, which moves the shared Loading bar from step 9 to
 * step 30 of 30. Awake must run before any static accessor that reads through instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;
using SimpleJSON;
using Ionic.Zlib;
using Mogo.Util;
using NetSocket;
using NetSocket.Request;
using AssetBundles;
using IgaworksUnityAOS;
using quicksdk;

/// <summary>
/// Singleton component. Most members are static, so their values outlive scene loads and must be
/// cleared by hand (serverList, premapId, mCharList) when the session ends.
/// </summary>
public class SystemManager : MonoBehaviour
{
    /// <summary>
    /// Form-login endpoint that _DoLogin posts the unm and pwd fields to.
    /// </summary>
    public string Login_url;
    public string Login_urlSdk;
    public string OrderCreade_url;
    public string Reg_url;
    /// <summary>
    /// SDK-login endpoint that _SDKDoLogin posts the unm, pwd and cid fields to.
    /// </summary>
    public string Sdk_login_url;
    public string Securitykey;
    public int Securitytype = 0;
    public string Announcement_url = "http://203.0.113.10/ifacec/get_anouncement.php";
    public string Platform_Str = string.Empty;
    [HideInInspector]
    public string VerHead = "filename,md5text,fileSize\n";
    [HideInInspector]
    public bool isLogin = false;

    [HideInInspector]
    public uint selChaCamp;

    public ShakeParamConfig shakeConfig;

    /// <summary>
    /// Set only in Awake, so it is null until this component has woken.
    /// </summary>
    private static SystemManager _instance;

    public static SystemManager instance
    {
        get
        {
            return _instance;
        }
    }

    public bool isLoginSDK = false;

    static bool isfirstDoEnterGame = false;

    /// <summary>
    /// Maps a server id to the URL that DoEnter requests. It is rebuilt from each successful login
    /// reply. Dictionary.Add throws if the reply holds the same sid twice.
    /// </summary>
    public static System.Collections.Generic.Dictionary<int, string> serverList = new Dictionary<int, string>();
    /// <summary>
    /// Raw login reply object. Entries are read by position, and each one must carry sid and url.
    /// </summary>
    public static SimpleJSON.JSONClass serverData = new SimpleJSON.JSONClass();
    public static string AssetIp = "192.168.1.139/rxjh";
    /// <summary>
    /// Key of the chosen server. DoEnter's retry looks up serverList[sid], and the value is also
    /// reported to the SDK as serverid.
    /// </summary>
    public static int sid = 0;
    /// <summary>
    /// Built in DoEnter from the server_ip field of the reply, with the do.php path appended.
    /// </summary>
    public static string server_config_url = string.Empty;
    public static string PlatId = "1";
    /// <summary>
    /// Set in DoEnter from the uid field of the server reply.
    /// </summary>
    public static string GameID = null;
    public static string Key = "YOUR_KEY_HERE";

    public static bool fromSDK = false;
    public static bool fromUpdate = false;

    public static string[] CheckUserName = new string[0];
    public static string ServerName;
    public static string ServerIp;
    public static int ServerPort = 0;
    public static string server_name;
    public static string PlatUid;
    public static string Tm;
    /// <summary>
    /// Username, Password and SDKCID come from the login panel or from the SDK login JSON.
    /// _SDKDoLogin treats a Username of "getlist" as no real account when it checks for an account
    /// switch.
    /// </summary>
    public static string Username;
    public static string Password;
    public static string SDKCID;
    public static string CheckServerIP;
    public static string CheckServerPort;

    public static string SnAddress;
    public static string HintContent;

    public static string assetEnd = ".unity3d";
    public static string assetEndClean = ".unity3d";

    // 配置下拉菜单
    // 创角面板的页面
    [SerializeField]
    private string m_charCreateLevel;
    /// <summary>
    /// Like the other level accessors below, this dereferences instance, so calling it before Awake
    /// throws NullReferenceException.
    /// </summary>
    public static string charCreateLevel
    {
        get
        {
            return instance.m_charCreateLevel;
        }
    }

    // 选角面板的页面
    [SerializeField]
    private string m_charChoseLevel;
    public static string charChoseLevel
    {
        get
        {
            return instance.m_charChoseLevel;
        }
    }

    // 游戏业务场景
    [SerializeField]
    private string m_mapLevel;
    public static string mapLevel
    {
        get
        {
            return instance.m_mapLevel;
        }
    }

    // 登录页面场景
    [SerializeField]
    private string m_siginLevel;
    public static string siginLevel
    {
        get
        {
            return instance.m_siginLevel;
        }
    }


    // 表示是否转表的变量
    public bool disableCsvImporter = false;

    #region 变量
    // 是否加载lua文件
    public bool loadLuaScriptFromStreamingAsset = true;

    /// <summary>
    /// Character chosen on the select screen. SelectedCharacter matches it against mCharList and
    /// sends it to the server.
    /// </summary>
    [HideInInspector]
    public uint cid = 0;

    public uint selectIndex = 0;

    public static bool loadConfigLocal = true;

    /// <summary>
    /// Characters of the logged-in account. UpdateCharInfo refreshes the current one, and LoadOver
    /// or a change-role to LoginStep empties it.
    /// </summary>
    public List<CharInfo> mCharList = new List<CharInfo>();
    #endregion

    #region Loading_and_database
    [DoNotToLuaAttribute]
    public Loading _loading = null;
    /// <summary>
    /// ReferenceEquals compares the raw reference and skips Unity's overloaded null check, so a
    /// destroyed but still-referenced instance is still read here.
    /// </summary>
    public static Loading Loading
    {
        get
        {
            if (!ReferenceEquals(instance, null))
            {
                return instance._loading;
            }
            return null;
        }
        set
        {
            if (!ReferenceEquals(instance, null))
            {
                instance._loading = null;
            }
        }
    }
    [DoNotToLuaAttribute]
    public DataBase m_database = null;
    public static DataBase database
    {
        get
        {
            if (!ReferenceEquals(instance, null))
            {
                return instance.m_database;
            }
            return null;
        }
        set
        {
            if (!ReferenceEquals(instance, null))
            {
                instance.m_database = null;
            }
        }
    }

    public bool disableDynamicLoadAtlas = true;

    public bool loadDataBaseFromStreamingAsset = true;

    /// <summary>
    /// A null argument leaves the current database untouched. A database whose object name contains
    /// "_copy" is treated as owned here, and its GameObject is destroyed before it is replaced. Any
    /// other database object is only dropped from the field.
    /// </summary>
    public void SetDatabase(DataBase db)
    {
        if (db == null)
        {
            return;
        }

        if (m_database != null && m_database.name.IndexOf("_copy") >= 0)
        {
            GameObject.Destroy(m_database.gameObject);
        }

        m_database = db;
    }
    [DoNotToLuaAttribute]
    public void setDatabaseStatus()
    {
        if (m_database != null)
        {
            m_database.disableCsvImporter = disableCsvImporter;
            m_database.loadDataBaseFromStreamingAsset = loadDataBaseFromStreamingAsset;
        }
    }

    /// <summary>
    /// Uses the same "_copy" name test as SetDatabase.
    /// </summary>
    public bool HasDatabaseCopy()
    {
        return m_database != null && m_database.name.IndexOf("_copy") >= 0;
    }

    #endregion

    #region Awake and Initialize Data
    public static bool IsChangingMap = false;
    /// <summary>The map changes begun (each map entry the server sends).</summary>
    public static int mapChanges;

    /// <summary>
    /// Order matters here. _instance has to be set first because the database property reads
    /// through it. InitialDatebase must then run before Initial(false) so that the working copy,
    /// not the original, is the one initialised.
    /// </summary>
    void Awake()
    {
        _instance = gameObject.GetComponent<SystemManager>();
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        InitialDatebase();

        if (database != null)
        {
            database.Initial(false);
        }
    }
    public int ConfigType;
    public int language = 0;
    /// <summary>
    /// An inspector-assigned database is cloned and parented under this object, so the clone is
    /// destroyed together with the manager. With none assigned, it falls back to the DataBase on
    /// the preload manager's data object and applies the flags to it.
    /// </summary>
    void InitialDatebase()
    {
        if (m_database != null)
        {
            // 实例化数据库资源,使用复制出来的数据库继续运行,这样就不会影响到Unity中的数据库
            m_database = GameObject.Instantiate(m_database) as DataBase;
            m_database.transform.parent = transform;

            setDatabaseStatus();
        }
        else if (PreloadObjectManager.Instance != null)
        {
            GameObject dataObj = PreloadObjectManager.Instance.DataObj;
            if (dataObj != null && m_database == null)
            {
                SetDatabase(dataObj.GetComponent<DataBase>());
                setDatabaseStatus();
            }
        }
    }
    #endregion

    #region 迁场景用的变量信息
    /// <summary>
    /// Latest map-change message. DelayDoEnterGame replays it, so a newer message that arrives
    /// before the callback replaces the older one.
    /// </summary>
    NetSocket.Request.s2c_ret_map_change delayMsg = null;

    public bool isFirst = true;
    /// <summary>
    /// Map id before the current change. It is 0 until the first map entry and is reset to 0 when
    /// returning to a login or role scene. _DoEnterGame only waits for bundle downloads when it is
    /// nonzero.
    /// </summary>
    uint premapId = 0;
    /// <summary>
    /// Read and then cleared at the end of every _DoEnterGame, so a request lasts for one map entry
    /// only.
    /// </summary>
    public bool needAutoGame = false;

    /// <summary>
    /// When set, the next completed map entry runs the tutorial check once and then clears the
    /// flag.
    /// </summary>
    public bool isFirstInCity = false;
    #endregion

    #region Method
    void Start()
    {
    }

    private GameObject _managerObj;
    private GameObject _loadObj;

    /// <summary>
    /// Start time for DoEnter's 3-second slow-network threshold.
    /// </summary>
    float checkTime = 0f;

    void Update()
    {

    }

    /// <summary>
    /// 当完成资源下载后,调用此方法触发继续进入游戏
    /// </summary>
    public void DoEnterGame(NetSocket.Request.s2c_ret_map_change msg)
    {
        // DelayDoEnterGame is handed to the resource check as its callback. When the check returns
        // true, the coroutine starts at once. Otherwise nothing starts here, and entry depends on
        // that callback replaying delayMsg.
        mapChanges++;
        delayMsg = msg;
        if (LoadConfigManager.Instance.CheckLandResIsLoadComplete((int)msg.mapid, DelayDoEnterGame, true))
        {
            StartCoroutine(_DoEnterGame(msg));
        }
    }
    public void DelayDoEnterGame()
    {
        if (delayMsg != null)
            StartCoroutine(_DoEnterGame(delayMsg));
    }

    public void DoJoinGame()
    {
        SelectedCharacter();
    }

    /// <summary>
    /// For the chosen character, reports role data to the platform SDK once per cid and logs into
    /// voice chat on mobile. It then always sends c2s_select_char, even when no list entry matched
    /// cid.
    /// </summary>
    void SelectedCharacter()
    {
        for (int i = 0; i < mCharList.Count; i++)
        {
            CharInfo chl = mCharList[i] as CharInfo;
            // Character 1001 at level 35 with letm 0 produces roleid "1001", rolelevel "35", and a
            // roleLevelMTime taken from the current time.
            if (chl.cid == cid)
            {
                if (!sendList.ContainsKey(chl.cid))
                {
                    Dictionary<string, string> extraDatas = new Dictionary<string, string>();
                    extraDatas["sendtype"] = "1";
                    extraDatas["playerid"] = chl.cid.ToString();
                    extraDatas["roleid"] = cid.ToString();
                    extraDatas["rolename"] = chl.name;
                    extraDatas["rolelevel"] = chl.lvl.ToString();
                    // A char's ToString gives the one-character string "0". The same holds for
                    // laborunion below.
                    extraDatas["viplevel"] = '0'.ToString();
                    extraDatas["serverid"] = sid.ToString();
                    extraDatas["laborunion"] = '0'.ToString();
                    extraDatas["servername"] = server_name;
                    extraDatas["roleCreateTime"] = chl.crtm.ToString();
                    if (chl.letm > 0)
                    {
                        extraDatas["roleLevelMTime"] = chl.letm.ToString();
                    }
                    else
                    {
                        // Used when there is no recorded level time. TimerManager converts the
                        // current time, and the value is narrowed through long to uint before
                        // being written as text.
                        long time = (long)TimerManager.ConvertDateTimeInt(DateTime.Now);
                        extraDatas["roleLevelMTime"] = ((uint)time).ToString();
                    }
                    string jsonString = UIUtility.ConvertToJSON(extraDatas);
                    PlatformSdkManager.Instance.Connector.UpdateRoleInfo(jsonString);

                    // sendList is never cleared in this class, so each character's role info is
                    // reported at most once while this component lives.
                    sendList.Add(chl.cid, true);
                }

                if (Application.isMobilePlatform)
                {
                    YunVaSDK_YuYin.Instance.YunVaOnLogin(cid.ToString(), chl.name, sid.ToString());
                }
            }
        }

        c2s_select_char reqSelect = new c2s_select_char();
        reqSelect.cid = cid;
        NetworkManager.ClientHandle.Send(reqSelect);

    }



    private Dictionary<int, bool> sendList = new Dictionary<int, bool>();
    /// <summary>
    /// False when there is no MapManager. Otherwise MapManager decides whether premapId was a
    /// cutscene map.
    /// </summary>
    public bool isPremapCutSceneMap()
    {
        return MapManager.Instance != null && MapManager.Instance.isCurmapIDCutSceneMap(premapId);
    }

    public uint PreMapID
    {
        get
        {
            return premapId;
        }
    }

    /// <summary>
    /// Resets the UI before a change to a different map. It closes every pad in
    /// activePadBaseListClone when any pad is active, hides tooltips, the cutscene and the
    /// tutorial, and shows the joystick. The copy-guide panel stays open only when the next map is
    /// a clan-war map. The scene-name pad is hidden here and shown again later by ShowSceneName.
    /// </summary>
    private void MapChangeCLear(uint nextmapid)
    {
        // close pad
        if (PadBase.activePadBaseList.Count > 0)
        {
            for (int i = 0; i < PadBase.activePadBaseListClone.Count; i++)
            {
                PadBase.activePadBaseListClone[i].ShowPad(false);
            }
        }

        if (UIToolTipManager.Instance != null)
            UIToolTipManager.Instance.SetToolTipsHide();

        if (GUIManager.CutscenePad.gameObject.activeInHierarchy)
            GUIManager.CutscenePad.ShowPad(false);

        if (GUIManager.TutorialPad.IsShow())
            GUIManager.TutorialPad.ShowPad(false);

        if (!CheckClanWar(nextmapid))
        {
            if (GUIManager.CopyGuidePanel.IsShow())
                GUIManager.CopyGuidePanel.ShowPad(false);
        }

        if (GUIManager.Instance != null)
            GUIManager.Instance.ShowJoyStick(true);

        if (GUIManager.PadSceneName != null)
            GUIManager.PadSceneName.ShowPad(false);
    }

    public bool CheckClanWar(uint nextmapid)
    {
        return MapManager.Instance != null && MapManager.Instance.isClanWarid(nextmapid);
    }
    #endregion

    #region Go地图切屏逻辑
    /// <summary>
    /// Map entry sequence. It clears the old map, waits for caches and downloads, loads the map
    /// config, then does one of two things. For a new map it loads terrain, spawns or moves the
    /// player, and adds NPCs and effects. For the same map it only re-places the player. Afterwards
    /// it notifies managers, runs cutscene and tutorial checks, and auto-commits configured
    /// missions.
    /// </summary>
    IEnumerator _DoEnterGame(NetSocket.Request.s2c_ret_map_change msg)
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("start_10_loading2");
        // Stays true until the player and map are set up, then goes back to false before the other
        // managers are told the change has finished.
        IsChangingMap = true;
        if (MapManager.Instance != null)
        {
            MapManager.Instance._clearCurMap();
        }
        LoggerHelper.Debug(Time.time + "Mapchange: from_id:" + MapManager.Instance.currentId + "  to_id:" + msg.mapid, true);
        // When the target map equals the current map, hide is true and is passed to every
        // UpadteStep call below. The bar still counts from step 9 to step 30 of 30.
        bool hide = (msg.mapid == MapManager.Instance.currentId);
        Loading.UpadteStep(9, 30, hide);
        // Captured before OnChangeMap moves currentId, so later checks can compare the old map
        // with the new one.
        premapId = MapManager.Instance.currentId;
        // On the same map, objects are removed with the false flag. On a different map, the UI is
        // reset, objects are removed with true, achievement data is switched back, and the scene
        // name is queued to show when the loading screen hides.
        if (msg.mapid == MapManager.Instance.currentId)
        {
            MapManager.Instance.RemoveMapObject(MapManager.Instance.currentId, false);

        }
        else
        {
            MapChangeCLear(msg.mapid);
            MapManager.Instance.RemoveMapObject(MapManager.Instance.currentId, true);
            GameDataManager.achivesData.changToMyOldAchive();
            Loading.SetLoadingHideAction(ShowSceneName);
        }

        //遇到场景依赖，优先加载玩家
        if (PlayController.Instance != null && PlayController.Instance.characterGene != null)
        {
            PlayController.Instance.StopAllStateEff(PlayController.Instance.IID);
            if (PlayerManager.Instance.Recipients.ContainsKey(PlayController.Instance.IID))
            {
                if (PlayerManager.Instance.Recipients[PlayController.Instance.IID].ObType == ObjectType.MajorCharacter)
                {
                    PlayerManager.Instance.Recipients.Remove(PlayController.Instance.IID);
                }
            }
            PlayController.Instance.IID = msg.iid;
            PlayerManager.characterInfo.iid = msg.iid;
            if (!PlayerManager.Instance.Recipients.ContainsKey(msg.iid))
                PlayerManager.Instance.Recipients.Add(msg.iid, PlayController.Instance);
        }


        // Level-1 characters send numbered funnel events, Game_Map_Load_Step_1 to
        // Game_Map_Load_Step_10, at each milestone of this sequence.
        if (PlayerManager.characterInfo.level == 1)
        {
            PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_1");
        }
        LoggerHelper.Info("_DoEnterGame  wait for cache " + GameManager.objectCacheMgr.cachingObjNum + "==time ==" + Time.realtimeSinceStartup, true);

        // Waits one physics step, then one frame at a time until the object cache reports no
        // pending loads.
        yield return new WaitForFixedUpdate();
        
        while (GameManager.objectCacheMgr.cachingObjNum > 0)
        {
            yield return null;
        }

        if (PlayerManager.characterInfo.level == 1)
        {
            PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_2");
        }
        // On the first map entry premapId is 0, so the wait for bundle downloads is skipped.
        if (premapId != 0)
        {
            while (GameManager.assetBundleNew.IsDownloading())
            {
                yield return null;
            }
        }
        LoggerHelper.Info("wait for caching over ==time ==" + Time.realtimeSinceStartup, true);
        

        Loading.UpadteStep(10, 30, hide);

        if (PlayerManager.characterInfo.level == 1)
        {
            PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_3");
        }
        // Loads the server map config before anything below reads data for msg.mapid.
        LoadConfigManager.svrMapConfig.LoadMapConfig(msg.mapid);

        Loading.UpadteStep(11, 30, hide);

        if (PlayerManager.characterInfo.level == 1)
        {
            PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_4");
        }
        // 跳过剧情
        if (GameManager.Cutscenemgr != null)
        {
            GameManager.Cutscenemgr.JumpCutscene();
        }

        //清除原地图上对象，对象池
        if (msg.mapid == MapManager.Instance.currentId)
        {
            MapManager.Instance.CleanMapRelRes(false);
            MapManager.Instance.RemoveMapObject(MapManager.Instance.currentId, false);
        }

        // Holds here until any playing movie reports that its CG has ended.
        while (GameManager.MovieUgui != null && !GameManager.MovieUgui.cgEnd)
        {
            yield return null;
        }

        // The full path for a different map covers steps 12 to 25. OnChangeMap comes first, and
        // the cache prewarm and terrain load follow it.
        if (msg.mapid != MapManager.Instance.currentId)
        {
            MapManager.Instance.CleanMapRelRes(true);
            MapManager.Instance.RemoveMapObject(MapManager.Instance.currentId, true);
            LoggerHelper.Info("RemoveMapObject over " + Time.realtimeSinceStartup, true);
            
            Loading.UpadteStep(12, 30, hide);

            if (PlayerManager.characterInfo.level == 1)
            {
                PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_5");
            }

            MapManager.Instance.OnChangeMap(msg);

            Loading.UpadteStep(13, 30, hide);
            if (PlayerManager.characterInfo.level == 1)
            {
                PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_6");
            }

            yield return null;
            // Queues the monster and skill caches for the new map, then the loop below waits until
            // they drain.
            CheckMapCache(msg.mapid);

            Loading.UpadteStep(14, 30, hide);

            LoggerHelper.Info("CheckMapCache start num = " + GameManager.objectCacheMgr.cachingObjNum + "Time ==" + Time.realtimeSinceStartup, true);
            while (GameManager.objectCacheMgr.cachingObjNum > 0)
            {
                yield return null;
            }
            LoggerHelper.Info("CheckMapCache over " + Time.realtimeSinceStartup, true);
            yield return new WaitForFixedUpdate();
            // yield return on StartCoroutine blocks this sequence until the terrain coroutine has
            // finished.
            yield return StartCoroutine(GameManager.terrainWorldManager.LoadMap(msg.mapid,msg.mapid ==MapManager.Instance.currentId));
            yield return new WaitForFixedUpdate();
            
            Loading.UpadteStep(18, 30, hide);

            if (PlayerManager.characterInfo.level == 1)
            {
                PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_7");
            }

            // With no character model yet, this is the first spawn. The player is created and then
            // dropped by raycast from height 20 at the message's (x, y), with y used as the ground
            // Z. Otherwise the existing player is reset through PlayerReEnterGame.
            if (PlayController.Instance.characterGene == null)
            {
                PlayController.Instance.IID = msg.iid;
                PlayerManager.characterInfo.iid = msg.iid;
                yield return StartCoroutine(PlayController.Instance._Spawn(PlayerManager.characterInfo));
                PlayController.Instance.GetReadyBc().CacheTrans.position = TerrainWorldManager.RaycastPos(APP.GetGamePos(new Vector3(msg.x, 20, msg.y)));
                
            }
            else
            {
                PlayerReEnterGame(msg.iid, msg.x, msg.y);
            }

            LoggerHelper.Info("PlayController initial over " + Time.realtimeSinceStartup, true);
            
            Loading.UpadteStep(19, 30, hide);

            if (PlayerManager.characterInfo.level == 1)
            {
                PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_8");
            }

            MapInfoConfig mapinfo = database.GetMapInfo((int)msg.mapid);
            BaseController playerbc = PlayController.Instance.GetReadyBc();
            // Facing comes in 45-degree steps, so a roleNR of 2 gives 90 degrees. A camp direction
            // overrides it when the camp is above 0 and the direction is not -1, so a dir of 3
            // gives 135 degrees.
            playerbc.CacheTrans.rotation = Quaternion.Euler(0, 45 * mapinfo.roleNR, 0);
            if (MapManager.Instance != null && PlayerManager.characterInfo.camp > 0)
            {
                int dir = MapManager.Instance.GetCurMapDir((int)PlayerManager.characterInfo.camp);
                if (dir != -1)
                {
                    playerbc.CacheTrans.rotation = Quaternion.Euler(0, 45 * dir, 0);
                }
            }

            Loading.UpadteStep(20, 30, hide);

            yield return new WaitForFixedUpdate();
            if (MapManager.Instance._mapInfo != null)
            {
                for (int i = 0; i < MapManager.Instance._mapInfo.Npc.Count; i++)
                {
                    NpcManager.Instance.AddNPC(MapManager.Instance._mapInfo.Npc[i]);
                }
            }

            Loading.UpadteStep(21, 30, hide);

            LoggerHelper.Info("NPC initial over " + Time.realtimeSinceStartup, true);

            yield return new WaitForFixedUpdate();
            // Places the "delivery" portal particle at every link point. Each point is paired with
            // its target map id at the same list index.
            if (MapManager.Instance._mapInfo != null)
            {
                string particlename = LoadConfigManager.clientGeneralConfig.GetCommonConf("delivery")._str;
                List<Vector2> poss = new List<Vector2>(); List<int> gotoMapids = new List<int>();
                for (int i = 0; i < MapManager.Instance._mapInfo.Link.Count; i++)
                {
                    Vector2 pos = new Vector2(MapManager.Instance._mapInfo.Link[i].x, MapManager.Instance._mapInfo.Link[i].y);
                    poss.Add(pos);
                    gotoMapids.Add((int)MapManager.Instance._mapInfo.Link[i].goto_pos);
                }
                if (poss.Count > 0)
                    StartCoroutine(GameManager.terrainWorldManager.AddSceneParticle(particlename, poss, gotoMapids));
            }

            Loading.UpadteStep(22, 30, hide);

            yield return new WaitForFixedUpdate();
            List<Vector2> crosspoints = MapManager.Instance.GetCrossPointsPos();
            if (crosspoints != null)
            {
                string particlename = LoadConfigManager.clientGeneralConfig.GetCommonConf("jump_point")._str;
                StartCoroutine(GameManager.terrainWorldManager.AddSceneParticle(particlename, crosspoints, null));
            }

            Loading.UpadteStep(23, 30, hide);

            yield return new WaitForFixedUpdate();
            List<Vector2> safetyzonepoints = database.GetMapSafetyZoneConfig((int)msg.mapid);
            if (safetyzonepoints != null)
            {
                string safetyzonename = LoadConfigManager.clientGeneralConfig.GetCommonConf("safety_zone")._str;
                StartCoroutine(GameManager.terrainWorldManager.AddSceneParticle(safetyzonename, safetyzonepoints, null));
            }

            Loading.UpadteStep(24, 30, hide);

            // Drop items come from the message when it carries any. Otherwise leftover drops from
            // the previous map are cleared.
            if (msg.dpitms != null)
            {
                GameDataManager.itemData.InitDropItems(msg.dpitms);
            }
            else
            {
                GameDataManager.itemData.ClearDropItems();
            }

            StartCoroutine(MapManager.Instance.AddTempLinkEffect());

            Loading.UpadteStep(25, 30, hide);
        }
        else//同一张map只需初始玩家
        {
            PlayerReEnterGame(msg.iid, msg.x, msg.y);
        }

        Loading.UpadteStep(26, 30, hide);

        if (PlayerManager.characterInfo.level == 1)
        {
            PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_9");
        }

        // Cleared here so that the managers notified below see the map change as already complete.
        IsChangingMap = false;

        // A fixed-update wait between each notification spreads the managers' work across several
        // physics steps.
        yield return new WaitForFixedUpdate();
        MiniMap.instance.OnChangeMap(msg.mapid);
        if (PlayController.Instance != null)
        {
            PlayerManager.Instance.AddWaitingState(PlayController.Instance);
        }
        yield return new WaitForFixedUpdate();
        RemotePlayerManager.Instance.OnChangeMapFin();
        yield return new WaitForFixedUpdate();
        MonsterManager.Instance.OnChangeMapFin();
        yield return new WaitForFixedUpdate();
        PlayController.Instance.components.aiMgr.onMapChangeFin();

        if (BossGraveManager.Instance != null)
        {
            BossGraveManager.Instance.GetCurMapBossGraveData();
        }


        // Applied again on both paths, after the managers have run, so the player ends up on the
        // ground at the server's coordinates.
        BaseController playerBc = PlayController.Instance.GetReadyBc();
        playerBc.CacheTrans.position = TerrainWorldManager.RaycastPos(APP.GetGamePos(new Vector3(msg.x, 20, msg.y)));

        Loading.UpadteStep(27, 30, hide);

        yield return new WaitForFixedUpdate();
        // When the new map meets its cutscene condition, the cutscene is set to start when loading
        // completes. The loop below then waits for the cutscene manager to finish its check.
        if (GameManager.Cutscenemgr.CheckCutsceneCondition(msg.mapid))
        {
            if (GameManager.Cutscenemgr != null)
            {
                Loading.SetLoadingAction(GameManager.Cutscenemgr.startcutscene);
            }
        }

        Loading.UpadteStep(28, 30, hide);

        while (GameManager.Cutscenemgr.IsCheckDone == false)
        {
            yield return null;
        }

        Loading.UpadteStep(29, 30, hide);

        if (PlayerManager.characterInfo.level == 1)
        {
            PlatformSdkManager.Instance.SDKEventPoint("Game_Map_Load_Step_10");
        }


        LoggerHelper.Info("------end changemap ----10 10" + Time.realtimeSinceStartup, true);

        if (isFirstInCity)
        {
            GUIManager.TutorialPad.CheckTutorial(true);
            isFirstInCity = false;

        }
        GameManager.audioManager.LoadMapMusics((int)msg.mapid);
        MapManager.Instance._onPrepareMapConfFin(msg);



        // Makes sure the player's core model and main object are visible again after the
        // transition.
        if (PlayController.Instance != null && PlayController.Instance.CoreModel != null)
        {
            if (!PlayController.Instance.CoreModel.activeSelf)
                PlayController.Instance.CoreModel.SetActive(true);
            if (!PlayController.Instance.MainObject.activeSelf)
                PlayController.Instance.MainObject.SetActive(true);
        }
        Loading.UpadteStep(30, 30, hide);

        if (PlayController.Instance != null && PlayController.Instance.components != null && PlayController.Instance.components.aiMgr != null)
        {
            PlayController.Instance.components.aiMgr._fast_to_map_arrive();
        }

        if (needAutoGame)
        {
            GUIManager.MainGUIPanel.AutoGame();
        }

        needAutoGame = false;



        // Leaving a map that needed the automatic FPS check for one that does not restores the
        // previous settings and stops the check.
        if (MapManager.Instance.AutoCheckFps(premapId) && !MapManager.Instance.AutoCheckFps(msg.mapid))
        {
            GameManager.Instance.SwitchSettingBack();
            GameManager.Instance.StopFpsCheck();
        }


        // The config value is a list of comma-separated mapid:missionid pairs. With
        // "1001:20,1002:35", entering map 1002 while the main mission is 35 sends c2s_comit_mis
        // for mission 35. A part that fails to parse stays at 0.
        string[] mapmissions = LoadConfigManager.clientGeneralConfig.GetCommonConf("canImmediateFinishMission")._str.split(",");
        for (int i = 0; i < mapmissions.Length; i++)
        {
            int mapid = 0;
            int.TryParse(mapmissions[i].split(":")[0], out mapid);
            int missionid = 0;
            int.TryParse(mapmissions[i].split(":")[1], out missionid);
            if (msg.mapid == mapid)
            {
                if (PlayerManager.characterInfo.cur_mainMission_id == missionid)
                {
                    c2s_comit_mis comnitmsg = new c2s_comit_mis();
                    comnitmsg.misid = (uint)missionid;
                    NetworkManager.ClientHandle.Send(comnitmsg);
                }
            }
        }

        // The flag is static, so the popup is shown once per process and not once per map.
        if (!isfirstDoEnterGame)
        {
            IgaworksUnityPluginAOS.LiveOps.showPopUp("vanvanmain");
            isfirstDoEnterGame = true;
        }
    }

    /// <summary>
    /// Runs as the loading-hide action. It reads currentId at that moment and shows the map's
    /// display name for 4 seconds when the map has one.
    /// </summary>
    private void ShowSceneName()
    {
        if (GUIManager.PadSceneName == null)
            return;

        if (GUIManager.PadSceneName == null)
            return;

        GUIManager.PadSceneName.ShowPad(false);
        int mapId = (int)MapManager.Instance.currentId;
        MapInfoConfig mapinfo = database.GetMapInfo(mapId);

        if (mapinfo != null && !string.IsNullOrEmpty(mapinfo.showSceneName))
        {
            GUIManager.PadSceneName.ShowSceneName(mapinfo.showSceneName, 4.0f);
        }
    }

    /// <summary>
    /// Lets callers without their own MonoBehaviour run coroutines on this object. Unity stops
    /// those coroutines if this object is disabled or destroyed.
    /// </summary>
    public void StartCoroutines(IEnumerator Enumerator)
    {
        StartCoroutine(Enumerator);
    }
    /// <summary>
    /// Resets the existing player for a re-entry. It clears map state, revives the player,
    /// re-applies state effects, moves the player to the new ground point facing the camp
    /// direction, and then sets pets and mount by map rule. On maps that hide pets, the mount is
    /// hidden too. Elsewhere, the pets are shown, a hidden mount is restored, the elf and baobao
    /// are moved to the player, and the camera lock is reset.
    /// </summary>
    void PlayerReEnterGame(uint iid, float x, float y)
    {
        PlayController.Instance.ChangeMapState();
        PlayController.Instance.BaseRelive();

        GameManager.Cutscenemgr.CheckCutSceneEndOp();
        PlayController.Instance.RecreateAllStateEff();

        if (PlayController.Instance.readyState == eReadyState.Mount)
        {
            PlayController.Instance.HideMount();
        }

        if (PlayController.Instance.MainObject != null)
        {
            BaseController playerBc = PlayController.Instance.GetReadyBc();
            playerBc.CacheTrans.position = TerrainWorldManager.RaycastPos(APP.GetGamePos(new Vector3(x, 20, y)));
            if (MapManager.Instance != null && PlayerManager.characterInfo.camp > 0)
            {
                int dir = MapManager.Instance.GetCurMapDir((int)PlayerManager.characterInfo.camp);
                if (dir != -1)
                {
                    playerBc.CacheTrans.rotation = Quaternion.Euler(0, 45 * dir, 0);
                }
            }
        }

        if (MapManager.Instance.IsCurMapHidePets())
        {
            if (PlayController.Instance.readyState == eReadyState.Mount)
            {
                PlayController.Instance.HideMount();
                PlayController.Instance.AnimState.RemoveIdleStateTimer();
            }
            PlayController.Instance.ShowHidePets(false);
        }
        else
        {
            PlayController.Instance.ShowHidePets(true);

            if (PlayController.Instance.readyState == eReadyState.HideMount)
            {
                PlayController.Instance.ShowMount();
            }

            if (PlayController.Instance.HasElf())
            {
                PlayController.Instance.components.petMgr.elfcontroller.SetEntityPosition(PlayController.Instance.CacheTrans.position);
            }
            if (PlayController.Instance.HasBaoBao())
            {
                PlayController.Instance.components.petMgr.baobaocontroller.SetEntityPosition(PlayController.Instance.CacheTrans.position);
            }

            if (CameraController.Instance != null)
            {
                CameraController.Instance.ChangeLockSightBackInnoTime();
            }
        }
    }


    /// <summary>
    /// 副本/地图需要缓存的怪物、角色武器/技能
    /// </summary>
    void CheckMapCache(uint mapid)
    {
        List<MapCacheConfig> list = database.GetMapCacheConfig((int)mapid);
        if (list == null) return;
        if (GameManager.objectCacheMgr == null || GameManager.assetBundleNew == null)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            MapCacheConfig config = list[i];
            switch (config.cacheType)
            {
                case 1:
                    if (config.IsForIns)
                    {
                        GameManager.objectCacheMgr.CacheMonster((uint)config.resId, 1, false, true);
                    }
                    else
                    {
                        GameManager.objectCacheMgr.CacheMonster((uint)config.resId, config.cacheNum, false, false);
                    }
                    break;
                case 2:
                    GameManager.objectCacheMgr.CacheMonsterSkillRes((uint)config.resId, config.cacheNum, false, true);
                    break;
                case 3:
                    GameManager.objectCacheMgr.CachePlayerSkillRes((uint)config.resId, config.cacheNum, false, true);
                    break;
            }
        }
    }
    #endregion

    #region 切换账号 角色
    /// <summary>
    ///  增加注销返回登录界面的代码 【用于切换角色 释放】
    /// </summary>
    public IEnumerator OnClickChangeRole(string sence)
    {
        // Reset so that the next map entry skips the download wait, the same as on a first entry.
        premapId = 0;
        NetworkManager.ClientHandle.Disconnect();
        // Starts the SDK or form login again, as its own coroutine that runs while this teardown
        // continues.
        SwitchLogin();
        yield return new WaitForSeconds(1.0f);
        // Copies the current character's stats into mCharList before GameDataManager.Dispos below
        // discards them.
        UpdateCharInfo();
        yield return null;
        Loading.UpadteStep(1, 5, false);
        yield return null;
        if (GUIManager.MainGUIPanel != null)
        {
            GUIManager.MainGUIPanel.StopCollect();
        }
        if (PlayController.Instance != null && PlayController.Instance.components != null && PlayController.Instance.components.aiMgr != null)
        {
            PlayController.Instance.components.aiMgr.stop();
            PlayController.Instance.components.aiMgr.enabled = false;
        }
        if (GUIManager.Instance != null && GUIManager.Instance.controlmanager != null)
        {
            Destroy(GUIManager.Instance.controlmanager.gameObject);
        }

        // Order matters here. Caches and data are cleared first, then the UI, map and remaining
        // bundles are released. The GUI and world objects are destroyed last.
        GameManager.Instance.ClearAllCache();
        yield return null;
        GameDataManager.Dispos();
        LoadConfigManager.DisposSvrConfig();
        LuaPanelManager.Instance.UnloadResources();
        LuaTimerManager.StopAll();
        yield return null;
        PadBase.activePadBaseList.Clear();

        Loading.UpadteStep(2, 5, false);

        AssetBundles.AssetBundleManagerNew.ReleaseAllUIAssetbundle();

        AssetBundles.AssetBundleManagerNew.ReleaseMapRelevantBundle();

        AssetBundles.AssetBundleManagerNew.ReleaseAllAssetbundles();
        yield return null;

        if (GUIManager.Instance != null)
        {
            Destroy(GUIManager.Instance.gameObject);
        }
        PlayerManager.bagPacks = new BagPacks();
        APP.Instance.timer.ClearAll();
        if (WorldManager.Instance != null)
        {
            Destroy(WorldManager.Instance.gameObject);
        }


        Loading.UpadteStep(3, 5, false);

        yield return null;
        UtilityTools.GarbageCollect(7);

        Destroy(GameObject.Find("Advanced FPS Counter"));
        // The scene load is not awaited. The LoginStep cleanup below runs in the same frame.
        SceneManager.LoadSceneAsync(sence);
        Loading.UpadteStep(4, 5, false);
        LoggerHelper.Info("On Click Change Role", true);

        // Returning to LoginStep empties the character list, destroys the Loading component, and
        // immediately destroys the LoadingPad and ManagerControl objects.
        if (sence == "LoginStep")
        {
            _instance.mCharList.Clear();
            Destroy(Loading);
            DestroyImmediate(GameObject.Find("LoadingPad"));//目前有两个Loading
            DestroyImmediate(GameObject.Find("ManagerControl"));
        }
    }

    /// <summary>
    ///  增加注销返回登录界面的代码 【用于注销 释放】
    /// </summary>
    public IEnumerator OnClickLogin(string sence, bool isLogout_ = true,string playerInfo = null, UserInfo userinfo = null)
    {
        premapId = 0;
        NetworkManager.ClientHandle.Disconnect();
        yield return new WaitForSeconds(1.0f);
        if (sence.Equals(SceneManager.GetActiveScene().name))
        {
            LoginPanel.Instance.ShowLogin();
            if (playerInfo != null)
            {
                SdkHelper.instence.GameLogin(playerInfo);
            }
            yield break;
        }
        yield return null;
        Loading.UpadteStep(1, 5, false);
        yield return null;

        if (GUIManager.MainGUIPanel != null)
        {
            GUIManager.MainGUIPanel.StopCollect();
        }
        if (PlayController.Instance != null && PlayController.Instance.components != null && PlayController.Instance.components.aiMgr != null)
        {
            PlayController.Instance.components.aiMgr.stop();
            PlayController.Instance.components.aiMgr.enabled = false;
        }
        if (GUIManager.Instance != null && GUIManager.Instance.controlmanager != null)
        {
            Destroy(GUIManager.Instance.controlmanager.gameObject);
        }

        GameManager.Instance.ClearAllCache();
        yield return null;
        GameDataManager.Dispos();
        LoadConfigManager.DisposSvrConfig();
        LuaPanelManager.Instance.UnloadResources();
        LuaTimerManager.StopAll();
        yield return null;

        PadBase.activePadBaseList.Clear();

        Loading.UpadteStep(2, 5, false);

        AssetBundles.AssetBundleManagerNew.ReleaseAllUIAssetbundle();

        AssetBundles.AssetBundleManagerNew.ReleaseMapRelevantBundle();

        AssetBundles.AssetBundleManagerNew.ReleaseAllAssetbundles();
        yield return null;

        if (GUIManager.Instance != null)
        {
            Destroy(GUIManager.Instance.gameObject);
        }
        PlayerManager.bagPacks = new BagPacks();
        APP.Instance.timer.ClearAll();
        if (WorldManager.Instance != null)
        {
            Destroy(WorldManager.Instance.gameObject);
        }
        Loading.UpadteStep(3, 5, false);

        yield return null;
        UtilityTools.GarbageCollect(7);
        Destroy(GameObject.Find("Advanced FPS Counter"));
        // Both objects are looked up before the scene load. LoadOver later destroys _loadObj.
        if (sence == "LoginStep")
        {
            _managerObj = GameObject.Find("ManagerControl");
            _loadObj = GameObject.Find("LoadingPad");
        }

        AsyncOperation ao = SceneManager.LoadSceneAsync(sence);
        while (!ao.isDone)
        {
            yield return null;
        }

        Loading.UpadteStep(4, 5, false);

        LoggerHelper.Info("On Click Change Role", true);
        // Server entries from the old login are dropped, so a new login reply has to repopulate
        // them.
        serverList.Clear();

        GameObject login = LoginPanel.Instance.gameObject.transform.Find("login").gameObject;
        GameObject waintPanel = LoginPanel.Instance.gameObject.transform.Find("WaitPanel").gameObject;

        Debug.Log(string.Format("{0}   {1}", login == null, waintPanel == null));
        // On logout, the login form is shown and the wait panel hidden. On an account switch, the
        // wait panel is shown and the SDK login starts with playerInfo when one is given.
        if (isLogout_)
        {
            Debug.Log("注销成功");
            if (login != null)
                login.SetActive(true);
            if (waintPanel != null)
                waintPanel.SetActive(false);
        }
        else
        {
            Debug.Log("切换账号验证");
            if (login != null)
                login.SetActive(false);
            if (waintPanel != null)
                waintPanel.SetActive(true);

            if (playerInfo != null)
            {
                SdkHelper.instence.GameLogin(playerInfo);
            }
        }
        LoadOver();        
    }

    /// <summary>
    /// Clears the character list, destroys the loading pad found before the scene load, and
    /// deactivates the shared Loading object.
    /// </summary>
    public void LoadOver()
    {
        _instance.mCharList.Clear();
        Destroy(_loadObj);
        Loading.gameObject.SetActive(false);
    }
    #endregion

    #region Login
    /// <summary>
    /// Starts the SDK login only while the connector holds no login parameters. Once parameters
    /// exist, it does nothing.
    /// </summary>
    public void DoJoinGameEx()
    {
        if (PlatformSdkManager.Instance.Connector.ParamLogin.IsNullOrEmpty())
        {
            if (PlatformSdkManager.Instance != null)
            {
                PlatformSdkManager.Instance.Connector.Login(SDKDoLogin, SDKLoginCancel);
            }
            return;
        }
    }

    public void SDKLoginCancel()
    {

    }

    /// <summary>
    /// Picks the login path from isLoginSDK. The SDK path reuses the connector's stored parameters,
    /// and the form path reads the login panel again.
    /// </summary>
    public void SwitchLogin()
    {
        if (isLoginSDK)
        {
            SDKDoLogin();
        }
        else
            StartCoroutine(_DoLogin());
    }

    /// <summary>
    /// Requests the server's address, drops any open connection, and connects the socket to the
    /// returned server_ip, server_port, token and uid.
    /// </summary>
    public IEnumerator DoEnter(string url)
    {
        // 开始计时
        checkTime = Time.realtimeSinceStartup;

        if (LoginPanel.Instance != null)
            LoginPanel.Instance.ShowTips("연결중입니다. 잠시만 기다려주세요.");
        if (CharacterBuilder.instance != null)
            CharacterBuilder.instance.SetTips("연결중입니다. 잠시만 기다려주세요.");

        NetworkManager.ClientHandle.Disconnect();

        DebugTrace.Log(url);

        WWW www = new WWW(url);
        // After 3 seconds the slow-network tip is shown and an event is recorded every frame, but
        // the wait still lasts until the request finishes.
        while (!www.isDone)
        {
            if (Time.realtimeSinceStartup - checkTime > 3f)
            {
                if (LoginPanel.Instance != null)
                    LoginPanel.Instance.ShowTips("네트워크가 불안정합니다. 다시 시도해주세요.");
                if (CharacterBuilder.instance != null)
                    CharacterBuilder.instance.SetTips("네트워크가 불안정합니다. 다시 시도해주세요.");

                PlatformSdkManager.Instance.SDKEventPoint("Game_Login_Weberror");
                yield return null;
            }

            yield return null;
        }

        if (www.error == null)
        {
            JSONNode json = JSON.Parse(www.text);
            if (json != null)
            {
                // Only connects when no socket is open. It also sets the config URL and GameID and
                // starts the config load at the same time as the connect.
                if (!NetworkManager.ClientHandle.IsConnected)
                {
                    DebugTrace.Log("Connect:{ip:" + json["server_ip"].Value + ",port:" + json["server_port"].AsInt + ",uid:" + json["uid"].AsInt + "}");
                    server_config_url = "http://" + json["server_ip"].Value + "/do.php";
                    GameID = (string)json["uid"];

                    StartCoroutine(LoadConfigManager.Instance.LoadConfig());
                    NetworkManager.ClientHandle.Connect(json["server_ip"].Value, json["server_port"].AsInt, json["token"].Value, (uint)json["uid"].AsInt);

                    UnityEngine.Debug.Log("ip-----" + json["server_ip"].Value + "端口---" + json["server_port"].AsInt);

                    PlatformSdkManager.Instance.SDKEventPoint("Game_Login_Connect");

                    // On non-mobile platforms, LoadConfigManager.alwaysRead is turned on.
                    if (!Application.isMobilePlatform)
                        LoadConfigManager.alwaysRead = true;
                }
            }
            else
            {
                // A reply that is not JSON and reads exactly "-22" shows the maintenance tip and
                // stops. Any other reply that is not JSON retries the same server through
                // serverList[sid].
                if (www.text == "-22")
                {
                    if (LoginPanel.Instance != null)
                        LoginPanel.Instance.ShowTips("서버 점검중입니다.");
                    if (CharacterBuilder.instance != null)
                        CharacterBuilder.instance.SetTips("서버 점검중입니다.");

                    yield break;
                }

                PlatformSdkManager.Instance.SDKEventPoint("Game_Login_JSONError");

                // retry
                StartCoroutine(DoEnter(serverList[sid]));
            }
        }
        else
        {
            if (LoginPanel.Instance != null)
                LoginPanel.Instance.ShowTips("네트워크가 불안정합니다. 네트워크를 확인 해 주세요.");
            if (CharacterBuilder.instance != null)
                CharacterBuilder.instance.SetTips("네트워크가 불안정합니다. 네트워크를 확인 해 주세요.");

            DebugTrace.Log("LoginWWW:" + www.error);

            PlatformSdkManager.Instance.SDKEventPoint("Game_Login_WWWerror");
        }
    }


    public void SDKDoLogin()
    {
        string result = PlatformSdkManager.Instance.Connector.ParamLogin;

        StartCoroutine(_SDKDoLogin(result));
    }

    /// <summary>
    /// Parses the SDK login JSON.
    /// </summary>
    public IEnumerator _SDKDoLogin(string result)
    {
        JSONNode json;
        json = JSON.Parse(result);
        if (json != null)
        {
            // 切换到其他账号时重新登录
            if (Username.IsNullOrEmpty() == false && Username != "getlist" &&
                json["uid"].Value != Username && json["uid"].Value != "getlist")
            {
                Username = (string)json["uid"];

                Password = (string)json["token"];

                SDKCID = (string)json["channelid"];

                StartCoroutine(OnClickChangeRole("LoginStep"));

                yield break;
            }

            Username = (string)json["uid"];

            Password = (string)json["token"];

            SDKCID = json["channelid"];

            UnityEngine.Debug.Log("平台id========="+SDKCID);

            //去服务器获取服务器信息
            WWWForm formdata = new WWWForm();
            formdata.AddField("unm", SystemManager.Username);
            formdata.AddField("pwd", SystemManager.Password);
            formdata.AddField("cid", SystemManager.SDKCID);
            WWW www = new WWW(Sdk_login_url, formdata);

            while (!www.isDone)
            {
                yield return null;

            }
            if (www.error == null)
            {
                //正确加载
                JSONNode jsonweb;
                jsonweb = JSON.Parse(www.text);
                if (jsonweb != null)
                {
                    // A key r in the reply marks the credentials as rejected.
                    if(jsonweb["r"] != null)
                    {
                        if (LoginPanel.Instance != null)
                            LoginPanel.Instance.ShowTips("아이디 또는 비밀번호가 정확하지 않습니다.");
                        yield break;
                    }
                    serverData = jsonweb.AsObject;

                    serverList.Clear();
                    // Each entry supplies the sid and url for one serverList slot.
                    for (int i = 0; i < serverData.Count; i++)
                    {
                        serverList.Add(serverData[i]["sid"].AsInt, serverData[i]["url"].Value);
                    }
                    if (LoginPanel.Instance != null)
                        LoginPanel.Instance.ShowWait();


                }
                else
                {
                    if (LoginPanel.Instance != null)
                        LoginPanel.Instance.ShowTips("아이디 또는 비밀번호가 정확하지 않습니다.");
                }
            }
        }
    }

    /// <summary>
    /// Takes the credentials from the login panel when it exists, and from the static fields
    /// otherwise. It posts them to Login_url, fills serverList from the reply, and on success
    /// stores them in PlayerPrefs under the keys name and password. A WWW error ends the coroutine
    /// without a message.
    /// </summary>
    public IEnumerator _DoLogin()
    {

        if (LoginPanel.Instance != null)
        {
            Username = LoginPanel.Instance._username.value;
            Password = LoginPanel.Instance._password.value;
        }

        WWWForm formdata = new WWWForm();
        formdata.AddField("unm", Username);
        formdata.AddField("pwd", Password);
        WWW www = new WWW(Login_url, formdata);
        while (!www.isDone)
        {
            yield return null;

        }
        if (www.error == null)
        {
            //正确加载
            JSONNode json;
            json = JSON.Parse(www.text);
            if (json != null)
            {
                if (json["r"] != null)
                {
                    if (LoginPanel.Instance != null)
                        LoginPanel.Instance.ShowTips("아이디 또는 비밀번호가 정확하지 않습니다.");
                    yield break;
                }
                serverData = json.AsObject;

                serverList.Clear();
                for (int i = 0; i < serverData.Count; i++)
                {
                    serverList.Add(serverData[i]["sid"].AsInt, serverData[i]["url"].Value);
                }
                if (LoginPanel.Instance != null)
                {
                    LoginPanel.Instance.ShowWait();
                    PlayerPrefs.SetString("name",Username);
                    PlayerPrefs.SetString("password", Password);
                }
                  
            }
            else
            {
                if (LoginPanel.Instance != null)
                    LoginPanel.Instance.ShowTips("아이디 또는 비밀번호가 정확하지 않습니다.");
            }
        }
    }
    #endregion

    /// <summary>
    /// Copies camp, career, level and career level from the live character into its mCharList
    /// entry. Values are narrowed to ushort. last is the server time in milliseconds divided by
    /// 1000, so 5000123 gives 5000.
    /// </summary>
    public void UpdateCharInfo()
    {
        for (int i = 0; i < mCharList.Count; i++)
        {
            if (mCharList[i].cid == PlayerManager.characterInfo.cid)
            {
                mCharList[i].camp = PlayerManager.characterInfo.camp;
                mCharList[i].carr = (ushort)PlayerManager.characterInfo.carr;
                mCharList[i].lvl = (ushort)PlayerManager.characterInfo.level;
                mCharList[i].clvl = (ushort)PlayerManager.characterInfo.carrlvl;
                mCharList[i].last = (uint)(Connection.cur_server_tm / 1000);
            }
        }
    }
}
