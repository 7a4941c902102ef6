/*
 * Drives a five-tab activity hall panel: today's timed activity list, a clan territory war tab, a
 * camp war tab, a world-level battle tab and a ladder PVP tab. ShowPad picks a tab by id 1 to 5;
 * each ChangeTo method sets currPanelId, activates one of five root objects and calls
 * reflushPageData to load that tab, and ChangeToogle then syncs the toggle buttons. The activity
 * list runs refreshDayList, getActsData (merge, filter, translate, sort), SetOnlineAct and
 * SetActInfo. Public methods such as UpdatePvpRank, UpdateCltWarInfo, FreshData, SetSelfInfo and
 * setlogInfo take server data and fill widgets. Update redraws the PVP cooldown every fifth frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cross;
using NetSocket.Request;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ActivityHall : PadBase
{
    #region components and properties
    /// <summary>
    /// Prefab cloned by CreateGuiBagItems for each reward slot.
    /// </summary>
    public GuiBagItem templateBg;
    public GameObject _Single;
    public GameObject _School;
    public GameObject _Influence;
    public GameObject _Online;
    public GameObject _Pvp;
    /// <summary>
    /// Row prefab cloned once per activity by SetOnlineAct; each clone's first child must carry
    /// ActivityPrefab and UICenterOnClick, since SetActInfo, OnClickNextAct, OnClicklastAct and
    /// CenterFinish read them through GetChild(0).
    /// </summary>
    public GameObject ActPrefab;
    public Transform OnlineList;
    /// <summary>
    /// Reward slots that ShowItems fills; only the first five are ever written.
    /// </summary>
    public GuiBagItem[] gbisBagItem;
    public Transform bag;
    public UITexture SimpleBG;
    public template_act_rank template_rank;
    public GameObject clanWarParent;
    public GameObject campWarParent;
    /// <summary>
    /// Centering helper whose onCenter callback is installed by CenterFinish in Start.
    /// </summary>
    public UICenterOnChild Child;
    /// <summary>
    /// Six clan-war rank rows, created lazily by InitClanWar and filled by _setOwnClansInfo.
    /// </summary>
    List<template_act_rank> list_clan_rank;
    /// <summary>
    /// Six camp-war rank rows, created lazily by InitCampWar and filled one at a time by
    /// GetPlayerInfoRes.
    /// </summary>
    List<template_act_rank> list_camp_rank;

    #region Online Act Val
    /// <summary>
    /// Index of the activity row currently centered; OnClickNextAct and OnClicklastAct move it with
    /// wrap-around over _actDatas.
    /// </summary>
    public int ActIndex;

    #region Navigation Btn
    /// <summary>
    /// Active tab: 1 online list, 2 clan war, 3 camp war, 4 world-level battle, 5 PVP.
    /// ChangeToogle, ShowRule and reflushPageData all switch on these same values.
    /// </summary>
    public int currPanelId;
    #endregion
    #endregion

    #region
    /// <summary>
    /// Activity data of the selected row; read by ShowRule, ShowItems and EnterLVL, and must hold
    /// the translated keys that translateData writes (npcid, id, itms, level, desc1).
    /// </summary>
    public Variant currAct;
    #endregion

    #region
    public UILabel SchoolTime;
    public UILabel WarTime;
    public UILabel WLActsTime;
    public UIToggle tog;
    public TitleShow _titleShow;
    public UILabel clanNum;
    public UILabel clanowner;
    public UILabel campNum;
    public UILabel campowner;

    public GameObject campowner1;
    public GameObject GetRewardBtn;
    public UISprite title;
    public GameObject JoinIn;
    #endregion

    #region Worldlvlup
    public GuiModelBag modelParent;
    public UILabel NameLabel;
    public GameObject notGetClanAwd;
    private UIDragRotation _dragRotate;
    #endregion

    #region PVP
    public UITexture PVPBG;
    public UILabel pvpTime;
    public UILabel pvpCount;
    public GameObject RedPoint;
    public UILabel pvpRank;
    public UILabel pvpCom;
    public GameObject pvpAward1;
    public GameObject pvpWward2;
    public UILabel[] pvpWward;
    public GameObject pvpNoAward;
    /// <summary>
    /// PVP opponent panels; SetPlyModeChallengeTileInfo fills them in reverse order from
    /// _PlyPMArray.
    /// </summary>
    public ModePanel[] modelPvp;
    public GameObject logPanle;
    public GameObject logPvp;
    public GameObject logPvpParent;
    public UIGrid logGrid;
    public GameObject rewardPanle;
    public GameObject rewardItem;
    public Transform rewardParent;
    public UILabel rewardRank;
    public UILabel NOrewardRank;
    /// <summary>
    /// Slots for the player's own rank reward, indexed by item position in setRankAwdList.
    /// </summary>
    public GuiBagItem[] MyRankReward;
    public UISprite rewardButton;
    private TemplateReward[] tempRewar;

    public GameObject wuxunInfo;
    public UILabel wuxuninfolable;
    public GameObject jyinfo;
    public UILabel jingyaninfolable;
    #endregion

    #region all toggle
    public UIToggle[] AllToggle;
    #endregion

    #endregion

    #region Worldlvlup. worldlvl的寻径
    private string CurrentLoadTitleName = string.Empty;
    /// <summary>
    /// Stays true until the first ChangeToOnline has built the rows; refreshDayList reads it to
    /// decide between creating rows and only refreshing them.
    /// </summary>
    private bool firstOpen = true;

    private uint _curNpcId = 0;
    private uint _curLtpId = 0;
    /// <summary>
    /// refreshDayList does nothing unless this is zero.
    /// </summary>
    private uint _pageIdx = 0;
    private List<LogTemplate> logPvps = new List<LogTemplate>();

    /// <summary>
    /// Set to uint.MaxValue as a "no cached NPC" marker.
    /// </summary>
    private uint cacheNPCid = uint.MaxValue;
    /// <summary>
    /// Lets refreshDayList record the first server time it sees into _Day_date before any day
    /// comparison is made.
    /// </summary>
    bool _is_first_update = true;
    DateTime _day_date = new DateTime();
    /// <summary>
    /// Filtered, translated and sorted activity list for today; rebuilt on each getActsData call
    /// and used as the row count by SetOnlineAct and the two navigation methods.
    /// </summary>
    public List<Variant> _actDatas = null;
    long _Day_date = 0;
    protected Variant _campWarConf = null;

    /// <summary>
    /// Index of the next camp-war rank row to fill; advanced by GetPlayerInfoRes so player lookups
    /// run one after another.
    /// </summary>
    int _num;

    /// <summary>
    /// Up to six winning-side players awaiting name and head lookups, in the same order as
    /// list_camp_rank.
    /// </summary>
    List<pt_plys_aryC> _rnkary = new List<pt_plys_aryC>();

    private bool _fstOpFace = true;
    protected string next_city_war = string.Empty;

    private string _start;
    private string _progress;
    private string _end;

    protected string _soon;

    /// <summary>
    /// Clan territory config chosen by OpenFaceUI for the player's camp and later read by
    /// UpdateCltWarInfo.
    /// </summary>
    private Variant _tercon = null;
    protected Variant _clanWarConf = null;

    protected int _getNum = 0;
    protected int _askNum = 0;
    #endregion

    #region PVP
    /// <summary>
    /// Ensures initWLModel spawns its placeholder model only once.
    /// </summary>
    private bool bol = true;
    /// <summary>
    /// World-level battle level ids parsed from the "WLWarLvl" config, indexed by world level;
    /// shared lazy cache for getCurWLWarLtpid and isWLWar.
    /// </summary>
    List<uint> ltpids = null;
    protected List<ChallengeData> _PlyPMArray = null;
    /// <summary>
    /// Cached opponent list; FreshData replaces it only when it is null or _isChallenged is set, so
    /// later refreshes reuse the same opponents.
    /// </summary>
    protected s2c_olarena_ladder _challengerPlayerData = null;
    public bool _isChallenged = false;
    public bool cd_lock;
    /// <summary>
    /// One-based ladder rank of the player, or -1 when the server reports no rank.
    /// </summary>
    int myNowRank = -1;
    /// <summary>
    /// Cooldown deadline in server seconds; timeProcess subtracts the current server seconds from
    /// it.
    /// </summary>
    int cd = 0;
    List<msg_olarena_logs> logArray = new List<msg_olarena_logs>();
    /// <summary>
    /// Set by _onClerTime just before the clear-cooldown request so that SetSelfInfo treats the
    /// next reply as the clear result instead of a full refresh.
    /// </summary>
    private bool isClerTime = false;
    private s2c_olarena_ladder _selfChallengeInfo;
    protected int _firstGetBuyTimes = 0;
    protected int _LimitTimes = 0;
    protected int _CostYb = 0;
    protected int _buyCount = 0;
    private bool awdfetched = false;
    /// <summary>
    /// Diamond cost shown for clearing the cooldown, recomputed in timeProcess as whole minutes
    /// left.
    /// </summary>
    int CostYbForClear;
    /// <summary>
    /// Remaining challenges, clamped at zero by SetChallengeTimes; OnClickAddCount only allows
    /// buying when it is zero or less.
    /// </summary>
    int curLeftPvpCount;
    /// <summary>
    /// Full rank-reward table, loaded once by setRankAwdList together with its reward rows.
    /// </summary>
    Variant rankAwd;
    #endregion


    void Awake()
    {
        // Drags on the world-level model area rotate the spawned model through OnDragObject.
        UIEventListener.Get(modelParent.gameObject).onDrag += OnDragObject;
    }

    #region Unity Update Func；Object Func
    // Update is called once per frame
    void Update()
    {
        timeProcess();
    }

    /// <summary>
    /// Editor context-menu action that rebuilds the five reward slots under bag.
    /// </summary>
    [ContextMenu("creatckbag")]
    public void creatckbag()
    {
        // Clearing the array first makes the check below pass every time, so the slots are always
        // rebuilt after the old children are destroyed.
        gbisBagItem = null;
        NGUITools.DestroyChildren(bag.transform);
        if (gbisBagItem == null || gbisBagItem.Length == 0)
        {
            // Five slots 85 units apart: x positions 0, 85, 170, 255 and 340.
            gbisBagItem = CreateGuiBagItems(bag.transform, 5, 85);
        }
    }

    /// <summary>
    /// Clones templateBg column times in a single row under tf; slot i sits at x = width * i. Each
    /// clone is initialised by Maincreat and given an empty icon so it starts blank.
    /// </summary>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
    {
        var go = new GuiBagItem[column];
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < column; i++)
        {
            GameObject newP = (GameObject)GameObject.Instantiate(templateBg.gameObject);
            newP.transform.parent = tf;
            pos.x = width * i;
            newP.transform.localPosition = pos;
            newP.transform.localScale = Vector3.one;
            newP.transform.GetComponent<GuiBagItem>().Maincreat();
            newP.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            go[i] = newP.transform.GetComponent<GuiBagItem>();
        }
        return go;
    }

    /// <summary>
    /// Adds one log row under logPvpParent at the origin; setlogInfo owns the returned rows and
    /// logGrid lays them out afterwards.
    /// </summary>
    public LogTemplate CreateGuiLogItems()
    {
        LogTemplate mp = null;
        GameObject newItem = (GameObject)GameObject.Instantiate(logPvp);
        newItem.transform.parent = logPvpParent.transform;
        newItem.transform.localPosition = Vector3.zero;
        newItem.transform.localScale = Vector3.one;
        mp = newItem.transform.GetComponent<LogTemplate>();
        return mp;
    }

    /// <summary>
    /// Adds one active reward row under rewardParent; setRankAwdList creates one per rank-reward
    /// entry.
    /// </summary>
    public TemplateReward CreateGuiRewardItems()
    {
        TemplateReward mp = null;
        GameObject newItem = (GameObject)GameObject.Instantiate(rewardItem);
        newItem.transform.parent = rewardParent;
        newItem.transform.localPosition = Vector3.zero;
        newItem.transform.localScale = Vector3.one;
        newItem.SetActive(true);
        mp = newItem.transform.GetComponent<TemplateReward>();
        return mp;
    }
    #endregion

    #region toggle
    public void ChangeToSingleTog()
    {
        // Returns early when the tab is already active, so selecting it again does not reload its
        // data or restart the title animation.
        if (currPanelId == 4) return;

        currPanelId = 4;
        // Loads the world-level tab data before the root objects are switched.
        reflushPageData(currPanelId);
        _Online.SetActive(false);
        _School.SetActive(false);
        _Influence.SetActive(false);
        _Single.SetActive(true);
        _Pvp.SetActive(false);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        if (title != null)
        {
            StartCoroutine(GetTitleAtlas("txdy_Atlas", title));
        }
    }

    /// <summary>
    /// Unlike the other tab methods there is no early return, so each call reloads opponents and
    /// self info.
    /// </summary>
    public void ChangeToPVP()
    {
        currPanelId = 5;
        reflushPageData(currPanelId);
        _Online.SetActive(false);
        _School.SetActive(false);
        _Influence.SetActive(false);
        _Single.SetActive(false);
        _Pvp.SetActive(true);
        // Requested here and again inside ShowInfoText through reflushPageData, so this tab sends
        // the self-info request twice.
        GameDataManager.activityData.GetSelfChallengeInfoMsg();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// Coroutine that swaps the title sprite's atlas for an animated one. The previous atlas is
    /// unloaded first, the new one is loaded through LuaPanelManager's coroutine, and the sprite is
    /// then pointed at frame "00" with a UISpriteAnimation at seven frames per second. When
    /// LuaPanelManager has no instance, the old atlas is still cleared and nothing replaces it.
    /// </summary>
    IEnumerator GetTitleAtlas(string titleAtlasName, UISprite item)
    {
        UIAtlas temp = null;
        if (item.atlas != null)
        {
            LuaHelper.UnloadObject(item.atlas.name.ToLower());
            item.atlas = null;
        }
        CurrentLoadTitleName = titleAtlasName;
        if (LuaPanelManager.Instance != null)
        {
            // Waits for the nested load to finish; the callback stores the loaded atlas, or null
            // on failure, into temp.
            yield return LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(titleAtlasName.ToLower(), (obj) =>
            {
                if (obj == null)
                {
                    Debug.LogError("Download title name failed  !!!  ===  " + titleAtlasName.ToLower());
                }
                temp = obj;
            }));

            item.atlas = temp;
            item.spriteName = "00";
            // Reuses an existing animation component or adds one, then rebuilds its frame list
            // because the atlas has just changed.
            UISpriteAnimation usa = item.gameObject.GetComponent<UISpriteAnimation>();
            if(usa == null)
            {
                usa = item.gameObject.AddComponent<UISpriteAnimation>();
            }
            usa.enabled = true;
            usa.framesPerSecond = 7;
            usa.RebuildSpriteList();
            usa.ResetToBeginning();
            usa.Play();
        }
    }

    /// <summary>
    /// Has no early-return guard, so the activity list is refreshed each time this tab is chosen.
    /// </summary>
    public void ChangeToOnline()
    {
        currPanelId = 1;
        tog.value = true;
        if (firstOpen)
        {
            // firstOpen must still be true during this call so that refreshDayList creates the
            // rows; it is cleared only afterwards.
            refreshDayList();
            firstOpen = false;
            _Online.SetActive(true);
            _School.SetActive(false);
            _Influence.SetActive(false);
            _Single.SetActive(false);
            _Pvp.SetActive(false);
        }
        else
        {
            refreshDayList();

            _Online.SetActive(true);
            _School.SetActive(false);
            _Influence.SetActive(false);
            _Single.SetActive(false);
            _Pvp.SetActive(false);
        }

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void ChangeToSchool()
    {
        // Same early return as the other tabs: the clan war data reloads only when coming from a
        // different tab.
        if (currPanelId == 2)
        {
            return;
        }

        currPanelId = 2;
        _Online.SetActive(false);
        _School.SetActive(true);
        _Influence.SetActive(false);
        _Single.SetActive(false);
        _Pvp.SetActive(false);
        // Rank rows must exist before reflushPageData, because OpenFaceUI can fill them straight
        // away from cached data.
        InitClanWar();
        reflushPageData(currPanelId);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void ChangeToInfluence()
    {
        if (currPanelId == 3)
        {
            return;
        }

        currPanelId = 3;
        _Online.SetActive(false);
        _School.SetActive(false);
        _Influence.SetActive(true);
        _Single.SetActive(false);
        _Pvp.SetActive(false);
        // Camp rank rows are created before _setCampWarInfo, whose rank reply writes into
        // list_camp_rank.
        InitCampWar();
        reflushPageData(currPanelId);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// Marks only the toggle whose GameObject name matches the current tab, for example "Btnpvp"
    /// when currPanelId is 5; all others are cleared. An unknown id leaves nameObj empty, which
    /// clears every toggle.
    /// </summary>
    public void ChangeToogle()
    {
        string nameObj = string.Empty;
        switch (currPanelId)
        {
            case 1: nameObj = "BtnOnline"; break;
            case 2: nameObj = "Btnschool"; break;
            case 3: nameObj = "Btninfluence"; break;
            case 4: nameObj = "BtnSingle"; break;
            case 5: nameObj = "Btnpvp"; break;
        }

        for (int i = 0; i < AllToggle.Length; i++)
        {
            if (string.Compare(AllToggle[i].name, nameObj) == 0)
            {
                AllToggle[i].value = true;
            }
            else
            {
                AllToggle[i].value = false;
            }
        }
    }
    #endregion

    #region Public Func
    /// <summary>
    /// Opens or hides the hall; when opening, id selects the tab (1 online, 2 clan war, 3 camp war,
    /// 4 world level, 5 PVP). Tabs 2 to 4 return early if that tab is already current, so reopening
    /// on the last tab shown does not reload it, but ChangeToogle always runs.
    /// </summary>
    public override void ShowPad(bool isShow, int id = 1)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            // Reports a retention event to the Adbrix plugin every time the hall is opened.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("menu_system_active");
            if (id == 1) ChangeToOnline();
            else if (id == 2) ChangeToSchool();
            else if (id == 3) ChangeToInfluence();
            else if (id == 4) ChangeToSingleTog();
            else if (id == 5) ChangeToPVP();
            ChangeToogle();
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Both backgrounds load asynchronously; their callbacks ignore a null texture and keep
        // whatever texture is already set.
        LuaHelper.LoadTexture("activity_bg", _setBGTexeutre);
        LuaHelper.LoadTexture("pvpbg", _setPVPBGTexeutre);
    }

    /// <summary>
    /// Releases the two backgrounds loaded in OnEnable plus further named activity textures.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        LuaHelper.UnloadObject("pvpbg");
        LuaHelper.UnloadObject("activity_bg");
        LuaHelper.UnloadObject("activity_mpz");
        LuaHelper.UnloadObject("activity_zxzbz");
        LuaHelper.UnloadObject("activity_jhpd");
        LuaHelper.UnloadObject("activity_qzbg");
        LuaHelper.UnloadObject("activity_wlxz");
        LuaHelper.UnloadObject("activity_xlzd");
        LuaHelper.UnloadObject("activity_bg");

    }

    void _setBGTexeutre(Texture2D txt)
    {
        if (txt != null)
        {
            SimpleBG.mainTexture = txt;
        }
    }

    void _setPVPBGTexeutre(Texture2D txt)
    {
        if(txt != null)
        {
            PVPBG.mainTexture = txt;
        }
    }

    /// <summary>
    /// Installs a callback so that when scrolling centers a row, that row's ActivityPrefab is
    /// selected as if clicked. Rows without an ActivityPrefab on their first child are ignored.
    /// </summary>
    public void CenterFinish()
    {
        UICenterOnChild tb = Child;
        if (tb != null)
        {
            tb.onCenter = (GameObject obj) =>
            {
                ActivityPrefab _prefab = obj.transform.GetChild(0).GetComponent<ActivityPrefab>();
                if (_prefab != null)
                {
                    _prefab.OnClickAct();
                }
            };
        }

    }

    public void Btn_close()
    {
        ShowPad(false);
    }

    /// <summary>
    /// The centering callback is installed once, at start, after the base setup.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        CenterFinish();
    }

    /// <summary>
    /// Creates the six clan rank rows once, named rank1 to rank6, each cleared with CleanClanWar;
    /// later calls do nothing while the list exists.
    /// </summary>
    public void InitClanWar()
    {
        if (list_clan_rank == null)
        {
            list_clan_rank = new List<template_act_rank>();
            for (int i = 1; i < 7; i++)
            {
                var nf = GameObject.Instantiate(template_rank);
                nf.transform.parent = clanWarParent.transform;
                nf.transform.localPosition = Vector3.zero;
                nf.transform.localScale = Vector3.one;
                nf.gameObject.name = "rank" + i;
                nf.gameObject.SetActive(true);
                nf.CleanClanWar();
                list_clan_rank.Add(nf);
            }
        }
    }

    /// <summary>
    /// Same as InitClanWar but under campWarParent, cleared with Clean, and stored in
    /// list_camp_rank.
    /// </summary>
    public void InitCampWar()
    {
        if (list_camp_rank == null)
        {
            list_camp_rank = new List<template_act_rank>();
            for (int i = 1; i < 7; i++)
            {
                var nf = GameObject.Instantiate(template_rank);
                nf.transform.parent = campWarParent.transform;
                nf.transform.localPosition = Vector3.zero;
                nf.transform.localScale = Vector3.one;
                nf.gameObject.name = "rank" + i;
                nf.gameObject.SetActive(true);
                nf.Clean();
                list_camp_rank.Add(nf);
            }
        }
    }

    public void SetSchoolTime(string txt)
    {
        SchoolTime.text = txt;
    }

    public void SetWarTime(string txt)
    {
        WarTime.text = txt;
    }

    public void SetWLActstm(string txt)
    {
        WLActsTime.text = txt;
    }

    /// <summary>
    /// Picks help text by tab: tab 1 uses the selected activity's desc1 when present, the other
    /// tabs use fixed language keys. Any other tab id shows an empty tip.
    /// </summary>
    public void ShowRule()
    {
        string rule = string.Empty;
        if (currPanelId == 1)
        {
            if (currAct.ContainsKey("desc1"))
            {
                rule = currAct["desc1"]._str;
            }
        }
        else if (currPanelId == 2)
        {
            rule = UIUtility.tansformTxt("city_war", "city_war_rule");
        }
        else if (currPanelId == 3)
        {
            rule = UIUtility.tansformTxt("city_war", "camp_rule");
        }
        else if (currPanelId == 4)
        {
            rule = UIUtility.tansformTxt("city_war", "WL_rule");
        }
        else if (currPanelId == 5)
        {
            rule = UIUtility.tansformTxt("city_war", "arena");
        }
        UIToolTipManager.Instance.ShowHelpTip(rule);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void ShowCampBUFF()
    {
        string rule = string.Empty;
        rule = UIUtility.tansformTxt("script_activity", "campbuff");
        UIToolTipManager.Instance.ShowHelpTip(rule);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    #endregion
    #region Worldlvlup. ActivityHall Function

    /// <summary>
    /// Creates one row per activity, named by its index ("0", "1", ...) under OnlineList. It never
    /// removes rows, so it is called only while firstOpen is true.
    /// </summary>
    public void SetOnlineAct()
    {
        for (int i = 0; i < _actDatas.Count; i++)
        {
            GameObject go = GameObject.Instantiate(ActPrefab);
            go.name = i.ToString();
            go.transform.parent = OnlineList;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Fills row i from cur[i]; entries beyond the existing child count are skipped. It also
    /// auto-selects one row: normally row 0, but while the tooltip sprite is active it selects row
    /// 0 if the first entry has the hard-coded name and row 1 otherwise. Selection runs the
    /// prefab's OnClickAct and the centering click.
    /// </summary>
    public void SetActInfo(List<Variant> cur)
    {
        for (int i = 0; i < cur.Count; i++)
        {
            if (i >= OnlineList.transform.childCount)
            {
                continue;
            }

            ActivityPrefab _prefab = OnlineList.transform.GetChild(i).GetChild(0).GetComponent<ActivityPrefab>();
            // The name is passed as both the first and the third argument; timeStr and show come
            // from translateData and is_activity_over.
            _prefab.SetInfo( (string)cur[i]["name"], (string)(cur[i]["timeStr"]), (string)(cur[i]["name"]), (string)(cur[i]["show"]), cur[i]);

            if(UIToolTipManager.Instance.TipSprite.isActiveAndEnabled)
            {
                if((string)cur[0]["name"] == "双倍奇珍宝阁")
                {
                    if (i == 0)
                    {
                        _prefab.OnClickAct();
                        UICenterOnClick _click = OnlineList.transform.GetChild(i).GetChild(0).GetComponent<UICenterOnClick>();
                        _click.OnClick();
                    }
                }
                else{
                    if (i == 1)
                    {
                        _prefab.OnClickAct();
                        UICenterOnClick _click = OnlineList.transform.GetChild(i).GetChild(0).GetComponent<UICenterOnClick>();
                        _click.OnClick();
                    }
                }
            }
            else {
                if (i == 0)
                {
                    _prefab.OnClickAct();
                    UICenterOnClick _click = OnlineList.transform.GetChild(i).GetChild(0).GetComponent<UICenterOnClick>();
                    _click.OnClick();
                }
            }
        }
    }

    /// <summary>
    /// Cycles through rows 0 .. Count-1 and wraps back to 0. Change this together with
    /// OnClicklastAct and SetOnlineAct.
    /// </summary>
    public void OnClickNextAct()
    {
        // With 4 activities max is 3; from ActIndex 3 a click wraps to 0.
        int max = _actDatas.Count - 1;

        if (ActIndex < max)
        {
            ++ActIndex;
        }
        else
        {
            ActIndex = 0;
        }

        ActivityPrefab _prefab = OnlineList.transform.GetChild(ActIndex).GetChild(0).GetComponent<ActivityPrefab>();
        UICenterOnClick _click = OnlineList.transform.GetChild(ActIndex).GetChild(0).GetComponent<UICenterOnClick>();
        _prefab.OnClickAct();
        _click.OnClick();
    }

    /// <summary>
    /// Steps back one activity, wrapping from 0 to the last row, then selects it the same way
    /// OnClickNextAct does.
    /// </summary>
    public void OnClicklastAct()
    {
        int max = _actDatas.Count - 1;
        if (ActIndex > 0)
        {
            --ActIndex;
        }
        else
        {
            // Wrapping backwards from 0 goes to max, the same upper bound that OnClickNextAct
            // uses.
            ActIndex = max;
        }

        ActivityPrefab _prefab = OnlineList.transform.GetChild(ActIndex).GetChild(0).GetComponent<ActivityPrefab>();
        UICenterOnClick _click = OnlineList.transform.GetChild(ActIndex).GetChild(0).GetComponent<UICenterOnClick>();
        _prefab.OnClickAct();
        _click.OnClick();
    }

    /// <summary>
    /// Fills the first five reward slots from the selected activity's itms list through
    /// GUIManager.ActivityHallPanel. Slots past the list length are cleared with a null item;
    /// nothing happens when no activity is selected.
    /// </summary>
    public void ShowItems()
    {
        if (GUIManager.ActivityHallPanel.currAct != null)
        {
            for (int i = 0; i < gbisBagItem.Length; i++)
            {
                if (i < 5)
                {
                    // The selected activity must carry an itms entry, which translateData adds
                    // only for activities with a drop.
                    if (i < GUIManager.ActivityHallPanel.currAct["itms"].Count)
                    {
                        Variant aa = GUIManager.ActivityHallPanel.currAct["itms"][i];
                        gbisBagItem[i].SetValue((int)aa["tpid"]);
                    }
                    else
                    {
                        gbisBagItem[i].SetValue((BagItem)null);
                    }
                }
            }
        }
    }

    public void gotoCampWar()
    {
        EnterCampNpc();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    /// <summary>
    /// Asks for the camp war rank award, then requests the rank info again after a delay so the
    /// display reflects the award.
    /// </summary>
    public void GetCampwarWard()
    {
        uint ltpid = LoadConfigManager.clientGeneralConfig.GetCommonConf("campid")._uint;
        GameDataManager.awardData.GetPvpRankAwd(ltpid);
        DelayAction(5, delegate(){
            GameDataManager.awardData.GetPvpRankInfo(ltpid);
        });
    }

    public void gotoClanWar()
    {
        EnterClanNpc();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void getClanAwd()
    {
        // camp * 2 is the same territory key that setAwdState reads and that OpenFaceUI uses as
        // its scene id: camp 1 gives 2, camp 2 gives 4.
        GameDataManager.levelData.get_clter_office_awd(PlayerManager.characterInfo.camp * 2);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void GotoBattle()
    {
        EnterWlBattle();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// Refreshes the clan award marker only while the clan war tab is visible.
    /// </summary>
    public void GetAwdRes()
    {
        if (_School.activeSelf)
        {
            setAwdState();
        }
    }

    /// <summary>
    /// The marker is hidden only when the office award state is 0. Any other state, and the -1
    /// default when no info exists, shows it.
    /// </summary>
    private void setAwdState()
    {
        int state = -1;
        int id = -1;
        uint cid = PlayerManager.characterInfo.cid;
        uint camp = PlayerManager.characterInfo.camp;
        msg_clanter_office_awd info = GameDataManager.levelData.get_clanter_office_info(camp * 2, (int)cid);
        if (info != null)
        {
            state = (int)info.state;
            id = (int)info.clanc;
        }

        if (state == 0)
        {
            notGetClanAwd.SetActive(false);
        }
        else
        {
            notGetClanAwd.SetActive(true);
        }
    }

    /// <summary>
    /// Travels to an NPC, landing two units right and up from its configured position. It does
    /// nothing when the NPC has no map info.
    /// </summary>
    protected void _gotoNpc(uint npcid)
    {
        NpcsInfo ni = LoadConfigManager.svrMapConfig.get_npc_info(npcid);
        uint map_id = LoadConfigManager.svrMapConfig.get_npc_map_id(npcid);
        if (ni != null)
        {
            Variant dicInfo = new Variant();
            dicInfo["map"] = map_id;
            dicInfo["npc"] = npcid;
            UIUtility.TrantoNPC(npcid, (uint)ni.npc_x + 2, (uint)ni.npc_y + 2, true, dicInfo);
        }
    }
    #endregion

    /// <summary>
    /// Starts the selected activity. The npc and level ids come from currAct, and changeCurLtpId
    /// may replace the level id with a better-matching entry. Three level-id groups go to the fixed
    /// battle NPCs; every other activity enters its script once the player meets the level
    /// requirement.
    /// </summary>
    public void EnterLVL()
    {
        _curLtpId = _curNpcId = 0;

        _curNpcId = currAct["npcid"]._uint32;
        _curLtpId = currAct["id"]._uint32;
        changeCurLtpId();
        if (_curLtpId == 502 || _curLtpId == 512)
        {
            // A clan id of 0 or uint.MaxValue counts as having no guild, so the guild activities
            // are refused with a message.
            if (PlayerManager.characterInfo._clanid <= 0 || PlayerManager.characterInfo._clanid == uint.MaxValue)
            {
                UIToolTipManager.Instance.ShowPopTipMessage("길드에 가입되지않아 참가할 수 없습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                return;
            }
        }
        if (_curLtpId == 502 || _curLtpId == 512)
        {
            EnterClanNpc();
        }
        else if (_curLtpId == 501)
        {
            EnterCampNpc();
        }
        else if (_curLtpId == 541 || _curLtpId == 542 || _curLtpId == 543 || _curLtpId == 544 || _curLtpId == 545 || _curLtpId == 546)
        {
            EnterWlBattle();
        }
        else
        {
            if (currAct != null)
            {
                if(currAct.ContainsKey("level"))
                {
                    // The requirement is the first two characters of the translated level text;
                    // text beginning "35" gives 35. Shorter or non-numeric text makes Convert
                    // throw.
                    int levelLock = Convert.ToInt32(currAct["level"]._str.Substring(0,2));
                    if (PlayerManager.characterInfo.level >= levelLock)
                    {
                        GUIManager.ScriptEnter.EnterScript(_curLtpId, _curNpcId);
                        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
                    }
                    else {
                        string msg_ = SystemManager.database.GetLanguagePark("scriptenter", "needEnterLevel");
                        // Formats the required level into the language template for the refusal
                        // message.
                        msg_ =  DebugTrace.Printf(msg_, new string[] { levelLock.ToString() });
                        UIToolTipManager.Instance.ShowPopTipMessage(msg_, PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces _curLtpId with one of the NPC's "lentry" level ids. Entries with a worldlvl qualify
    /// only when it equals the player's world level; the others qualify when their first difficulty
    /// has no attchk or the player passes it. Only ids from 101 to 1999 are taken, and later
    /// qualifying entries override earlier ones, so the last one wins.
    /// </summary>
    public void changeCurLtpId()
    {
        if (_curNpcId == 0 || _curLtpId == 0)
        {
            return;
        }

        Variant npcDt = LoadConfigManager.svrNpcConfig.get_npc_data(_curNpcId);

        if (npcDt.ContainsKey("lentry"))
        {
            List<Variant> lentry = npcDt["lentry"]._arr;
            Variant nqif = null;
            for (int idx = 0; idx < lentry.Count; ++idx)
            {
                uint new_lid = lentry[idx]._uint;
                nqif = LoadConfigManager.svrLevelConfig.get_level_data(new_lid);

                if (nqif.ContainsKey("worldlvl"))
                {
                    if (nqif["worldlvl"]._uint == PlayerManager.characterInfo.worldlvl && new_lid > 100 && new_lid < 2000)
                    {
                        _curLtpId = new_lid;
                    }
                    // World-level entries skip the attribute check whether or not they matched.
                    continue;
                }

                bool attchk = nqif["diff_lvl"]._arr[0].ContainsKey("attchk");
                bool passattchk = false;
                if (attchk)
                {
                    passattchk = PlayerManager.chks.attchk(PlayerManager.characterInfo, nqif["diff_lvl"]._arr[0]["attchk"]._arr[0], -1);
                }

                if (!attchk || passattchk)
                {
                    if (new_lid > 100 && new_lid < 2000)
                    {
                        _curLtpId = new_lid;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the data of a tab: 2 clan war, 3 camp war, 4 world level, 5 PVP. The online tab (1)
    /// and the 9999999 value fall through without work; the online list is refreshed by
    /// refreshDayList instead.
    /// </summary>
    private void reflushPageData(int idx)
    {
        if (idx == 9999999)
        {
        }
        else if (idx == 2)
        {
            OpenFaceUI();
        }
        else if (idx == 3)
        {
            _setCampWarInfo();
        }
        else if (idx == 4)
        {
            _setWLWarInfo();
        }
        else if (idx == 5)
        {
            ShowInfoText();
        }
    }

    private void reflushActsPage()
    {
        refreshDayList();
    }

    /// <summary>
    /// Rebuilds the activity list for the current server day. After getActsData, each activity is
    /// stamped with its open state, duplicate entries with the hard-coded shop name are reduced to
    /// one, and rows are created on first open and then filled.
    /// </summary>
    public void refreshDayList()
    {
        if (_pageIdx != 0)
        {
            return;
        }

        // cur_server_tm is in milliseconds; every conversion below divides it by 1000 to get
        // seconds.
        long c_tm = NetSocket.Connection.cur_server_tm;

        DateTime now_date = APP.Instance.timer.ConvertIntDateTime(c_tm / 1000);
        if (_is_first_update)
        {
            _Day_date = c_tm;
            _is_first_update = false;
        }
        else
        {
            // When the stored day differs from today (year, month or day), the stored timestamp
            // moves to now.
            _day_date = APP.Instance.timer.ConvertIntDateTime(_Day_date / 1000);
            if (_day_date.Year != now_date.Year || _day_date.Month != now_date.Month || _day_date.Day != now_date.Day)
            {

                _Day_date = c_tm;
            }
        }
        getActsData(now_date);
        List<Variant> cur = new List<Variant>();
        long curTm = NetSocket.Connection.cur_server_tm / 1000;
        for (int i = 0; i < _actDatas.Count; i++)
        {
            Variant data = is_activity_over(_actDatas[i], curTm);
            cur.Add(data);
        }

        List<Variant> getobj = new List<Variant>();
        for (int i = 0; i < cur.Count; i++)
        {
            if ((string)cur[i]["name"] == "奇珍宝阁")
                getobj.Add(cur[i]);
        }
        // isopen values: 0 in progress, 1 not yet open, 2 ended. If the first entry is in progress
        // the second is dropped; if it has ended the first is dropped. If the first has not
        // opened, the first is dropped when the second is in progress and the second when it has
        // ended; when both have not opened, both stay.
        if (getobj.Count == 2)
        {
            if (getobj[0]["isopen"]._int == 0)
                cur.Remove(getobj[1]);
            else if (getobj[0]["isopen"]._int == 2)
                cur.Remove(getobj[0]);
            else if (getobj[0]["isopen"]._int == 1)
            {
                if (getobj[1]["isopen"]._int == 0)
                    cur.Remove(getobj[0]);
                else if (getobj[1]["isopen"]._int == 2)
                    cur.Remove(getobj[1]);
            }
        }
        else
            Debug.Log("获取到的奇珍宝阁数量:" + getobj.Count);
        if (firstOpen)
        {
            SetOnlineAct();
            // Newly created rows are filled after a delay instead of at once.
            DelayAction(4, delegate () { SetActInfo(cur); });
        }
        else
        {
            SetActInfo(cur);
        }
    }

    /// <summary>
    /// Builds _actDatas for the given day. Today's entries with ishort set are removed, world-level
    /// entries are prepended, and the merged list is ordered by sort_day_data. Entries whose time
    /// check is closed or whose place NPC belongs to another camp are dropped, the rest are
    /// translated for display, and the result is sorted by getActSortNum.
    /// </summary>
    public void getActsData(DateTime now_date)
    {

        // The enum round-trip yields the DayOfWeek number, Sunday 0 to Saturday 6, as the day key.
        List<Variant> day_t = LoadConfigManager.clientActivityViewConf.get_day_data(
            (int)Enum.Parse(typeof(DayOfWeek), now_date.DayOfWeek.ToString()));

        // Walks backwards so that RemoveAt does not shift entries still to be checked.
        for (int i = day_t.Count - 1; i >= 0; i--)
        {
            if (day_t[i].ContainsKey("ishort") && day_t[i]["ishort"]._bool)
            {
                day_t.RemoveAt(i);
            }
        }

        List<Variant> worldlvl_data = LoadConfigManager.clientActivityViewConf.get_worldlvl_data((int)PlayerManager.characterInfo.worldlvl);
        _actDatas = sort_day_data(
            Enumerable.ToList(
                Enumerable.Concat(worldlvl_data, day_t)));

        if (_actDatas != null)
        {
            var realActs = new List<Variant>();
            List<Variant> parm = new List<Variant>();

            for (int i = 0; i < _actDatas.Count; ++i)
            {
                Variant acd = _actDatas[i];

                if (acd.ContainsKey("act_tmchk"))
                {
                    // parm is declared outside the loop, so an entry with neither act_tmchk nor
                    // tmchk is checked against the previous entry's list.
                    parm = acd["act_tmchk"]._arr;
                }
                else if (acd.ContainsKey("tmchk"))
                {
                    parm = acd["tmchk"]._arr;
                }

                // The place id is the second "_" segment, for example 123 from "npc_123"; a place
                // string without "_" throws here.
                uint act_place = Convert.ToUInt32(acd["act_place"]._str.split("_")[1]);

                if ((parm != null && UIUtility.IsLvlClosed(parm)) || !UIUtility.IsNpcSameCamp(act_place))
                {
                    continue;
                }

                realActs.Add(translateData(acd));
            }
            _actDatas = realActs;

            long now_tm = NetSocket.Connection.cur_server_tm;
            for (int i = 0; i < _actDatas.Count; i++)
            {
                _actDatas[i]["sortnum"] = getActSortNum(_actDatas[i], now_tm);
            }
            // Sort key from getActSortNum: in-progress activities come first, then upcoming ones,
            // then finished ones, each group ordered by start time.
            _actDatas.Sort((Variant small, Variant big) =>
            {
                int sortNumSamll = small["sortnum"]._int;
                int sortNumBig = big["sortnum"]._int;
                return sortNumSamll.CompareTo(sortNumBig);
            });
        }


        GameDataManager.playerFunData.UpdateWorldLvl();
    }

    /// <summary>
    /// Left-pads to two characters: "5" becomes "05", "12" stays "12", and an empty string becomes
    /// "0".
    /// </summary>
    string two_digits(string value)
    {
        string padded = "0" + value;
        return padded.Substring(Math.Max(0, padded.Length - 2));
    }

    /// <summary>
    /// Maps a config activity to the display fields the rows use. Text fields are looked up in the
    /// activity_view_xml language table. The time string is the all-day text (allday 1), a per-id
    /// text (allday 2), or "HH:MM-HH:MM" from the first act_tmchk entry. A place starting with
    /// "npc" becomes "transnpc:&lt;id&gt;" with its map id, other places are kept as-is, and a drop
    /// becomes an itms reward list.
    /// </summary>
    Variant translateData(Variant data)
    {
        Variant info = new Variant();
        info["id"] = (int)data["id"];
        info["icon"] = SystemManager.database.GetLanguagePark("activity_view_xml", (string)data["icon"]);
        info["name"] = SystemManager.database.GetLanguagePark("activity_view_xml", (string)data["name"]);
        info["level"] = SystemManager.database.GetLanguagePark("activity_view_xml", (string)data["need_lvl"]);
        info["cnt"] = SystemManager.database.GetLanguagePark("activity_view_xml", (string)data["all_cnt"]);
        info["desc1"] = SystemManager.database.GetLanguagePark("activity_view_xml", (string)data["desc1"]);
        info["desc2"] = SystemManager.database.GetLanguagePark("activity_view_xml", (string)data["desc2"]);
        if (data.ContainsKey("showicon"))
        {
            info["showicon"] = data["showicon"]._bool;
        }
        string timeStr = string.Empty;
        if (data["allday"] != null && (int)data["allday"] == 1)
        {
            timeStr = SystemManager.database.GetLanguagePark("script_activity", "allday");
        }
        else if (data["allday"] != null && (int)data["allday"] == 2)
        {
            timeStr = SystemManager.database.GetLanguagePark("script_activity", (string)data["id"]);
        }
        else
        {
            string strTime = string.Empty;
            string endTime = string.Empty;
            string startMin = string.Empty;
            string endMin = string.Empty;
            strTime = two_digits(data["act_tmchk"][0]["dtb"]["h"]._str);
            endTime = two_digits(data["act_tmchk"][0]["dte"]["h"]._str);
            startMin = two_digits(data["act_tmchk"][0]["dtb"]["min"]._str);
            endMin = two_digits(data["act_tmchk"][0]["dte"]["min"]._str);
            // Begin hour "9" and minute "0" with end hour "21" and minute "30" give "09:00-21:30".
            timeStr = strTime + ":" + startMin + "-" + endTime + ":" + endMin;
        }
        if (data.ContainsKey("allday"))
        {
            info["allday"] = data["allday"];
        }
        info["act_tmchk"] = data["act_tmchk"];
        info["timeStr"] = timeStr;
        if (data.ContainsKey("act_place") && data["act_place"]._str != string.Empty)
        {
            string[] where = data["act_place"]._str.split("_");
            if (where[0] == "npc")
            {
                uint npcid = Convert.ToUInt32(where[1]);
                info["npcid"] = npcid;

                uint mpid = LoadConfigManager.svrMapConfig.get_npc_map_id(npcid);
                info["mapid"] = mpid;

                Map_npcInfo npcc = MapManager.Instance.get_NPC((int)npcid);
                info["trans"] = "transnpc:" + npcid;
            }
            else
            {
                info["trans"] = (string)data["act_place"]._str;
            }
        }
        if (data.ContainsKey("drop"))
        {
            var wqeet = data["drop"][0];
            string items = wqeet["items"]._str;
            Variant _outAwdItems = new Variant();
            if (!items.IsNullOrEmpty())
            {
                // The comma-separated item list becomes a list of {tpid} groups.
                string[] ary = items.split(",");
                for (int i = 0; i < ary.Length; ++i)
                {
                    _outAwdItems.pushBack(APP.createGroup("tpid", ary[i]));
                }
            }
            Variant _WEQETT = new Variant();
            // Copies every field of the first drop entry as a string, then replaces itm with the
            // parsed list before GetAwardItems builds the reward items.
            foreach (Variant arr in wqeet._dct)
            {
                _WEQETT[wqeet.GetDctKey(arr)] = (string)arr;
            }

            _WEQETT["itm"] = _outAwdItems;

            info["itms"] = UIUtility.GetAwardItems(_WEQETT);
        }
        info["prize"] = SystemManager.database.GetLanguagePark("activity_view_xml", (string)data["prize"]);
        return info;
    }

    #region PVP
    /// <summary>
    /// Shows when the camp war next starts. The level id comes from the "campid" common config;
    /// next_start_tm returns 0 or less while the war is running, and otherwise a time that is
    /// formatted as month, day, hour and minute. It also requests the camp rank info for that
    /// level.
    /// </summary>
    public void _setCampWarInfo()
    {
        int campId = LoadConfigManager.clientGeneralConfig.GetCommonConf("campid")._int;
        Variant camp = LoadConfigManager.svrLevelConfig.get_level_data((uint)campId);

        if (camp == null)
        {
            return;
        }

        if (_campWarConf == null)
        {
            _campWarConf = LoadConfigManager.clientGeneralConfig.GetCampWarConf();
        }

        string war_txt = string.Empty;
        if (camp.ContainsKey("tmchk"))
        {
            long curr_tm = NetSocket.Connection.cur_server_tm;
            long open_tm = GameDataManager.activityData.firstracttmt;
            long close_tm = GameDataManager.activityData.combracttm;
            long endu = ConfigUtility.next_start_tm(curr_tm, camp["tmchk"]._arr, open_tm, close_tm);

            DateTime cd = APP.Instance.timer.ConvertIntDateTime(endu);
            if (endu <= 0)
            {
                war_txt = SystemManager.database.GetLanguagePark("script_activity", "doing");
            }
            else
            {
                war_txt = SystemManager.database.GetLanguagePark("script_activity", "next_city_war");
                war_txt = DebugTrace.Printf(war_txt, new string[]{cd.Month.ToString(),cd.Day.ToString(),
                    get_time_txt(cd.Hour),get_time_txt(cd.Minute)});

            }


        }
        else
        {
            war_txt = SystemManager.database.GetLanguagePark("script_activity", "doing");
        }
        SetWarTime(war_txt);
        GameDataManager.awardData.GetPvpRankInfo((uint)campId);
    }


    /// <summary>
    /// Zero-pads to two digits: 7 gives "07", 15 gives "15".
    /// </summary>
    string get_time_txt(int time)
    {
        return time >= 10 ? Convert.ToString(time) : "0" + Convert.ToString(time);
    }

    /// <summary>
    /// Shows camp war results. The reward button is hidden only when the player has a rank index, a
    /// rank time is set and the award time is earlier than it. With no winning side, the
    /// placeholder object shows; otherwise the winner label, win count and up to six winning-side
    /// players are shown. The player names are fetched one at a time starting at _num 0.
    /// </summary>
    public void UpdatePvpRank(s2c_award_res data)
    {
        List<pt_plys_aryC> parr = new List<pt_plys_aryC>();
        if (data.pt_plys_ary.Count > 0)
        {
            parr = data.pt_plys_ary;
        }

        uint pvp_pt_awdtm = 0;
        pvp_pt_awdtm = data.pvp_pt_awdtm;

        if (data.selfidx > 0)
        {
            if (data.pvp_pt_rnk_tm != 0 && pvp_pt_awdtm < data.pvp_pt_rnk_tm)
            {
                GetRewardBtn.SetActive(false);
            }
            else
            {
                GetRewardBtn.SetActive(true);
            }
        }
        else
        {
            GetRewardBtn.SetActive(true);
        }

        int winSidePTNum = 0;
        if (data.side_pt != null && data.side_pt.Count > 0)
        {
            winSidePTNum = _getWinSidePt(data.side_pt);
        }
        if (winSidePTNum == 0)
        {
            campowner1.SetActive(true);
            campowner.gameObject.SetActive(false);
        }
        else
        {
            campowner1.SetActive(false);
            campowner.gameObject.SetActive(true);
            if (winSidePTNum == 1)
            {
                // Side 1 shows "zheng"; any other winning side shows "xie".
                campowner.text = "zheng";
            }
            else
            {
                campowner.text = "xie";
            }

            if (data.side_wincnt > 0)
            {
                campNum.text = data.side_wincnt.ToString();
            }
            else
            {
                campNum.text = "0";
            }

            _rnkary = _getWinSideRank(winSidePTNum, parr);
            _num = 0;


            getValue();
        }
    }

    /// <summary>
    /// Requests the next player in _rnkary; the callback fills that row and calls back here, so the
    /// chain ends when _num reaches the list count.
    /// </summary>
    void getValue()
    {
        if (_num < _rnkary.Count)
        {
            RemotePlayerManager.Instance.GetPlayerInfoByCid(_rnkary[_num].cid, GetPlayerInfoRes, (int)ComType.HALL_RANK);
        }
    }

    /// <summary>
    /// Fills the camp rank row at _num with the player's name and a head sprite named
    /// "head_&lt;carr&gt;_&lt;sex&gt;_&lt;camp&gt;", advances, and asks for the next player. It
    /// then removes the cid from backActlist.
    /// </summary>
    void GetPlayerInfoRes(uint cid, s2c_query_ply_info_res data)
    {

        list_camp_rank[_num].name.text = data.name;
        list_camp_rank[_num].head.spriteName = "head_" + data.carr + "_" + data.sex + "_" + data.camp;
        _num++;
        getValue();
        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }


    /// <summary>
    /// Compares side 1's points with those of the side listed last: it returns side 1's id when
    /// side 1 has more, side 2's id when it has fewer, and 0 on a tie. Example: side 1 with 50
    /// points and side 2 with 30 gives 1. A repeated sideid makes Dictionary.Add throw, and side 1
    /// must be present.
    /// </summary>
    protected int _getWinSidePt(List<msg_level_sidept> arr)
    {
        int i = 0;
        Dictionary<uint, msg_level_sidept> da = new Dictionary<uint, msg_level_sidept>();
        for (; i < arr.Count; i++)
        {
            da.Add(arr[i].sideid, arr[i]);
        }

        int winSide = 0;
        if (da[1].pt > da[arr[i - 1].sideid].pt)
        {
            winSide = (int)da[1].sideid;
        }
        else if (da[1].pt < da[arr[i - 1].sideid].pt)
        {
            winSide = (int)da[2].sideid;
        }
        return winSide;
    }

    /// <summary>
    /// Keeps players whose camp equals the winning side, in input order, capped at six to match the
    /// rank rows.
    /// </summary>
    protected List<pt_plys_aryC> _getWinSideRank(int win_side, List<pt_plys_aryC> arr)
    {
        List<pt_plys_aryC> newArr = new List<pt_plys_aryC>();
        for (int i = 0; i < arr.Count; i++)
        {
            if ((int)arr[i].camp == win_side)
            {
                newArr.Add(arr[i]);
            }
        }

        if (newArr.Count > 6)
        {
            newArr.RemoveRange(6, newArr.Count - 6);
        }
        return newArr;
    }
    #endregion
    #region Taes Funcs
    /// <summary>
    /// Insertion sort that also stamps is_activity_st on each entry. Each entry goes in front of
    /// the first placed entry that compare_pos ranks it before, or at the end if there is none;
    /// entries that never rank ahead keep their arrival order.
    /// </summary>
    public List<Variant> sort_day_data(List<Variant> arr)
    {
        List<Variant> narr = new List<Variant>();

        List<Variant> day_t = arr;
        for (int i = 0; i < day_t.Count; i++)
        {

            set_show_data(day_t[i]);
            if (narr.Count == 0)
            {
                narr.Add(day_t[i]);
            }
            else
            {
                for (int j = 0; j < narr.Count; j++)
                {
                    if (LoadConfigManager.clientActivityViewConf.compare_pos(day_t[i], narr[j]))
                    {
                        narr.Insert(j, day_t[i]);
                        break;
                    }
                    else
                    {
                        if (j == narr.Count - 1)
                        {
                            narr.Add(day_t[i]);
                            break;
                        }
                    }
                }
            }
        }

        return narr;
    }

    /// <summary>
    /// Sort key = state * 10000 + start hour * 100 + start minute, where the state is 0 running, 1
    /// not started, 2 finished. For example, a running 12:00 activity gives 1200, an upcoming 19:30
    /// activity gives 11930, and a finished 08:00 activity gives 20800. Times are rebuilt on
    /// today's date in seconds.
    /// </summary>
    protected int getActSortNum(Variant actdata, long curtm)
    {
        long c_tm = curtm / 1000;
        Variant act_time = actdata["act_tmchk"][0];
        DateTime tm_date = APP.Instance.timer.ConvertIntDateTime(curtm / 1000);
        long endTime = APP.Instance.timer.createByYMDHMS(tm_date.Year, tm_date.Month, tm_date.Day,
            act_time["dte"]["h"]._int, act_time["dte"]["min"]._int, 0, 0);

        long startTime = APP.Instance.timer.createByYMDHMS(tm_date.Year, tm_date.Month, tm_date.Day,
            act_time["dtb"]["h"]._int, act_time["dtb"]["min"]._int, 0, 0);

        int tmNum = 0;
        if (startTime > c_tm)
        {
            tmNum = 1;
        }
        else if (c_tm > endTime)
        {
            tmNum = 2;
        }
        else
        {
            tmNum = 0;
        }
        tmNum = tmNum * 10000 + act_time["dtb"]["h"]._int * 100 + act_time["dtb"]["min"]._int;
        return tmNum;
    }


    /// <summary>
    /// Any entry that is not currently running also gets is_te cleared.
    /// </summary>
    void set_show_data(Variant day_t_data)
    {
        if (is_activity_st(day_t_data))
        {
            day_t_data["is_activity_st"] = true;
        }
        else
        {
            day_t_data["is_activity_st"] = false;
            day_t_data["is_te"] = false;
        }
    }

    /// <summary>
    /// Entries with an allday key always count as running. For others, the variable named endTime
    /// holds today's dtb (begin) time and startTime holds the dte time, so the result is true when
    /// begin &lt; now &lt;= end.
    /// </summary>
    bool is_activity_st(Variant day_t_data)
    {
        if (day_t_data.ContainsKey("allday"))
        {
            return true;
        }
        Variant act_time = day_t_data["act_tmchk"][0];
        DateTime tm_date = APP.Instance.timer.ConvertIntDateTime(NetSocket.Connection.cur_server_tm / 1000);
        long c_tm = NetSocket.Connection.cur_server_tm / 1000;
        long endTime = APP.Instance.timer.createByYMDHMS(tm_date.Year, tm_date.Month, tm_date.Day,
            act_time["dtb"]["h"]._int, act_time["dtb"]["min"]._int, 0, 0);

        long startTime = APP.Instance.timer.createByYMDHMS(tm_date.Year, tm_date.Month, tm_date.Day,
            act_time["dte"]["h"]._int, act_time["dte"]["min"]._int, 0, 0);

        if (endTime < c_tm && c_tm <= startTime)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes isopen and, for timed entries, a colored show label onto the same Variant and returns
    /// it. allday 1 gives isopen 3 and allday 2 gives 4. Otherwise the entry is 1 before today's
    /// dtb time, 2 after its dte time, and 0 between them. As in is_activity_st, endTime here holds
    /// the begin time.
    /// </summary>
    public Variant is_activity_over(Variant day_t_data, long c_tm)
    {
        if ((day_t_data.ContainsKey("allday") && (int)day_t_data["allday"] == 1))
        {
            day_t_data["isopen"] = 3;
            return day_t_data;
        }
        if ((day_t_data.ContainsKey("allday") && (int)day_t_data["allday"] == 2))
        {
            day_t_data["isopen"] = 4;
            return day_t_data;
        }
        Variant act_time = day_t_data["act_tmchk"][0];
        DateTime tm_date = APP.Instance.timer.ConvertIntDateTime(NetSocket.Connection.cur_server_tm / 1000);
        long endTime = APP.Instance.timer.createByYMDHMS(tm_date.Year, tm_date.Month, tm_date.Day,
            act_time["dtb"]["h"]._int, act_time["dtb"]["min"]._int, 0, 0);

        long startTime = APP.Instance.timer.createByYMDHMS(tm_date.Year, tm_date.Month, tm_date.Day,
            act_time["dte"]["h"]._int, act_time["dte"]["min"]._int, 0, 0);

        if (endTime > c_tm)
        {
            day_t_data["isopen"] = 1;
            day_t_data["show"] = "[F84316]미개방";
        }
        else if (c_tm > startTime)
        {
            day_t_data["isopen"] = 2;
            day_t_data["show"] = "[EEE7D1]종료";
        }
        else
        {
            day_t_data["isopen"] = 0;
            day_t_data["show"] = "[8DF900]진행중";
        }

        return day_t_data;
    }
    #endregion

    #region Sch Funcs
    /// <summary>
    /// Opens the clan war tab. It picks the territory for the player's camp (scene 4 for camp 2,
    /// otherwise 2), sends a territory query with tp 1 for it, and immediately draws any territory
    /// info already cached so the tab is not blank while the reply is pending.
    /// </summary>
    public void OpenFaceUI()
    {
        if (_clanWarConf == null)
        {
            _clanWarConf = LoadConfigManager.clientGeneralConfig.GetClanWarConf();
        }

        uint camp = PlayerManager.characterInfo.camp;
        uint sceneID = 2;
        if (camp == 2)
        {
            sceneID = 4;
        }

        _tercon = LoadConfigManager.svrLevelConfig.get_clan_territory(sceneID);

        c2s_clanter p3 = new c2s_clanter();
        p3.tp = 1;
        p3.clteid = _tercon["id"]._uint;
        NetworkManager.ClientHandle.Send(p3);

        if (_tercon != null)
        {
            s2c_clanter_res _data = GameDataManager.levelData.GetClanTerrInfo(_tercon["id"]._uint32);
            if (_data != null)
            {
                GameDataManager.levelData.update_clanter_office_info(_data, true);
                UpdateCltWarInfo(_data);
            }
        }
    }

    /// <summary>
    /// Builds the clan war status text and owner info; it does nothing while the pad is hidden. An
    /// unowned territory shows either the next war time or the war-running text. For an owned
    /// territory with a future war, the text depends on the current minute of day against the first
    /// tmchk window. It then fills the win count, the rank rows and the owner clan name.
    /// </summary>
    public void UpdateCltWarInfo(s2c_clanter_res data)
    {
        if (!IsShow()) return;

        string war_txt = string.Empty;
        if (_tercon != null)
        {
            LevelData leveldata = GameDataManager.levelData;
            long curr_tm = NetSocket.Connection.cur_server_tm;

            long open_tm = GameDataManager.activityData.firstracttmt;
            long close_tm = GameDataManager.activityData.combracttm;
            long endu = ConfigUtility.next_start_tm(curr_tm, _tercon["warlvl"]["tmchk"]._arr, open_tm, close_tm);
            if (endu <= 0)
            {
                war_txt = SystemManager.database.GetLanguagePark("city_war", "is_war");
            }

            int endTerTxid = _tercon["id"]._int;

            DateTime curTm = APP.Instance.timer.ConvertIntDateTime(curr_tm / 1000);
            DateTime war_tm = APP.Instance.timer.ConvertIntDateTime(endu);
            next_city_war = SystemManager.database.GetLanguagePark("city_war", "next_city_war");
            next_city_war = DebugTrace.Printf(next_city_war,new string[]{war_tm.Month.ToString(),war_tm.Day.ToString(),
                get_time_txt(war_tm.Hour),get_time_txt(war_tm.Minute)});

            if (leveldata.IsCltNotOwn((uint)endTerTxid))
            {
                if (endu > 0)
                {
                    war_txt = next_city_war;
                }
                else
                {
                    war_txt = SystemManager.database.GetLanguagePark("city_war", "is_war");
                }
            }
            else
            {
                if(endu > 0) {
                    Variant camp = _tercon["warlvl"]["tmchk"][0];
                    // Compares minutes since midnight: 19:45 is 1185, which is earlier than a
                    // 20:00 start at 1200. Between the start and end minutes, war_txt is left as
                    // it was.
                    if (curTm.Hour*60 + curTm.Minute < (int)camp["dtb"]["h"]*60 + (int)camp["dtb"]["min"]) 
                    {
                        war_txt = next_city_war;
                    }
                    else if(curTm.Hour*60 + curTm.Minute >= (int)camp["dte"]["h"]*60 + (int)camp["dte"]["min"])
                    {
                        war_txt = SystemManager.database.GetLanguagePark("city_war", "no_citywar");
                    }
                }

                if (data.cltwar_wincnt > 0)
                {
                    clanNum.text =data.cltwar_wincnt.ToString();
                }
                if (data.show_ply_list.Count > 0)
                {
                    _setOwnClansInfo(data.show_ply_list);
                }

                uint clanid = (uint)GameDataManager.levelData.IsClanHasClte(_tercon["id"]._uint32);
                // The owner clan's name arrives asynchronously in getInfo.
                GameDataManager.clanData.get_claninfo_by_clanid(clanid, getInfo);

            }
            SetSchoolTime(war_txt);

        }
     
    }

    void getInfo(uint clanid, clan_base_info info)
    {
        clanowner.text = info.clname;
    }

    /// <summary>
    /// Fills the six clan rank rows. For row i it looks up the clan war config entries whose idx is
    /// "&lt;i+1&gt;_&lt;camp&gt;" (for example "1_2" for row 0 in camp 2); any listed player whose
    /// clanc matches fills the row and has their head fetched. Rows at or beyond the list length
    /// are cleared, while rows with no match keep their previous content.
    /// </summary>
    protected void _setOwnClansInfo(List<msg_clanter_show_ply> arr = null)
    {
        _getNum = 0;
        _askNum = 0;

        uint camp = PlayerManager.characterInfo.camp;
        if (camp == 1)
        {
            UnityEngine.Debug.Log("camp =1 *6");
        }
        else{
            UnityEngine.Debug.Log("camp =2 *6");
        }
        if (arr != null)
        {
            
            for (int i = 0; i < list_clan_rank.Count; i++)
            {
                template_act_rank rank = list_clan_rank[i];
                int num = i + 1;
                if (i < arr.Count)
                {
                    for (int j = 0; j < _clanWarConf._arr.Count; j++)
                    {
                        if (_clanWarConf._arr[j].ContainsKey("idx") && _clanWarConf._arr[j]["idx"]._str == num + "_" + camp)
                        {
                            var tor = _clanWarConf._arr[j];
                            for (int k = 0; k < arr.Count; k++)
                            {

                                if (tor["clanc"]._int32 == arr[k].clanc)
                                {
                                    rank.UpdateData(arr[k]);
                                    RemotePlayerManager.Instance.GetPlayerInfoByCid(arr[k].cid, rank.UpdateDataHead, (int)ComType.HALL_RANK);
                                }
                            }
                        }
                    }
                }
                else
                {
                    rank.CleanClanWar();
                }
            }


        }

    }
    #endregion

    #region WL Funcs
    /// <summary>
    /// Loads the world-level tab: the placeholder model on first use, a worship request, and the
    /// start-time text for the battle level that matches the player's world level.
    /// </summary>
    public void _setWLWarInfo()
    {
        initWLModel();
        uint worldlvl = PlayerManager.characterInfo.worldlvl;
        uint ltpid = getCurWLWarLtpid((int)worldlvl);
        GameDataManager.levelData.GetWorship();
        SetWLActstm(getActStarTm(ltpid));
    }

    /// <summary>
    /// Returns the battle level id for a world level from the lazily parsed comma list: with
    /// "10,20,30", world level 1 gives 20. Out-of-range levels give 0.
    /// </summary>
    protected uint getCurWLWarLtpid(int worldlvl)
    {
        if (ltpids == null)
        {
            ltpids = new List<uint>();
            string w_config = LoadConfigManager.clientGeneralConfig.GetCommonConf("WLWarLvl")._str;
            string[] ary_ = w_config.split(",");
            for (int i = 0; i < ary_.Length; ++i)
            {
                ltpids.Add(ary_[i].ToUint());
            }
        }
        if (ltpids.Count > worldlvl)
        {
            return ltpids[(int)worldlvl];
        }
        return 0;
    }

    /// <summary>
    /// True when ltpid appears anywhere in the cached world-level battle list; it builds the same
    /// cache as getCurWLWarLtpid if needed.
    /// </summary>
    protected bool isWLWar(uint ltpid)
    {
        if (ltpids == null)
        {
            ltpids = new List<uint>();
            string w_config = LoadConfigManager.clientGeneralConfig.GetCommonConf("WLWarLvl")._str;
            string[] ary_ = w_config.split(",");
            for (int i = 0; i < ary_.Length; ++i)
            {
                ltpids.Add(ary_[i].ToUint());
            }
        }

        bool ret = false;
        for (int i = 0; i < ltpids.Count; i++)
        {
            if (ltpid == ltpids[i])
            {
                ret = true;
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns the "doing" text while the level's war is running or when it has no tmchk, otherwise
    /// the next start formatted as month, day, hour and minute. An unknown level gives an empty
    /// string.
    /// </summary>
    protected string getActStarTm(uint ltpid)
    {
        Variant lvl = LoadConfigManager.svrLevelConfig.get_level_data(ltpid);
        if (lvl == null)
        {
            return string.Empty;
        }

        string war_txt = string.Empty;
        if (lvl.ContainsKey("tmchk"))
        {
            long curr_tm = NetSocket.Connection.cur_server_tm;
            long open_tm = GameDataManager.activityData.firstracttmt;
            long close_tm = GameDataManager.activityData.combracttm;
            long endu = ConfigUtility.next_start_tm(curr_tm, lvl["tmchk"]._arr, open_tm, close_tm);

            DateTime cd = APP.Instance.timer.ConvertIntDateTime(endu);

            if (endu <= 0)
            {
                war_txt = SystemManager.database.GetLanguagePark("script_activity", "doing");
            }
            else
            {
                war_txt = SystemManager.database.GetLanguagePark("script_activity", "next_city_war");
                war_txt = DebugTrace.Printf(war_txt, new string[] { cd.Month.ToString(), cd.Day.ToString(),
                    get_time_txt(cd.Hour),get_time_txt(cd.Minute) });
            }


        }
        else
        {
            war_txt = SystemManager.database.GetLanguagePark("script_activity", "doing");
        }
        return war_txt;
    }
    #endregion

    /// <summary>
    /// Callback for the first world-level player: it sets the name, spawns their model, and removes
    /// the cid from backActlist.
    /// </summary>
    public void onGetWLPlayerInfoRes(uint cid, s2c_query_ply_info_res data)
    {
        NameLabel.text = data.name;
        AddModeToPanel(data);
        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }

    #region Worldlvlup Models
    /// <summary>
    /// Spawns the character model after a delay. Education equipment and weapon appearances apply
    /// only when present and active, and a nobility level above 0 adds the matching effect for the
    /// player's camp.
    /// </summary>
    public void AddModeToPanel(s2c_query_ply_info_res data)
    {
        DelayAction(3, delegate () {

            uint useTpid2 = 0;
            bool useSword = false;
            uint useTpid = 0;
            bool useEquip = false;
            if (data.edu_equip != null )
            {
                if(data.edu_equip.is_active == true)
                {
                    useTpid = LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_equip.id, data.edu_equip.line, -1);
                    useEquip = true;
                }
                
            }
            if (data.edu_weapon != null )
            {
                if(data.edu_weapon.is_active)
                {
                    useTpid2 = LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_weapon.id, data.edu_weapon.line, -1);
                    useSword = true;
                }
                
            }
            modelParent.SpawnGuiCharModel(modelParent.transform, (int)data.carr, (int)data.sex,
                      (int)useTpid,(int)useTpid2, 0f, useEquip, useSword, null,150);

            if (data.noblv > 0)
            {
                modelParent.AddWuxunEffectToModel((int)data.noblv, (int)data.camp);
            }
        });
        
    }
    /// <summary>
    /// A cid of 0 means nobody holds the spot, so no lookup is made and the placeholder stays.
    /// </summary>
    public void UpDataWLFirst(uint cid)
    {
        if (cid == 0)
        {
            return;
        }
        RemotePlayerManager.Instance.GetPlayerInfoByCid(cid, onGetWLPlayerInfoRes, (int)ComType.HALL_RANK);
    }

    /// <summary>
    /// Shows the vacant placeholder text and NPC model 7107 at its configured scale. The bol flag
    /// makes this happen once per panel instance.
    /// </summary>
    public void initWLModel()
    {
        if(bol)
        {
            this.NameLabel.text = "공석";
            float modelScale = SystemManager.database.GetNpcDataById(7107).modelscale;
            modelParent.SpawnNuiModel(modelParent.transform, 7107, modelScale, 0f, null);
            bol = false;
        }
    }

    /// <summary>
    /// Adds UIDragRotation to the first model under modelParent on the first drag and forwards
    /// every drag to it. A model must already be spawned, or GetChild(0) throws.
    /// </summary>
    private void OnDragObject(GameObject go, Vector2 deltaPos)
    {
        if (_dragRotate == null)
        {
            _dragRotate = modelParent.transform.GetChild(0).gameObject.AddComponent<UIDragRotation>();
        }
        if (_dragRotate != null)
        {
            _dragRotate.OnDragObject(deltaPos);
        }
    }
    #endregion

    #region PVP
    /// <summary>
    /// Keeps the first opponent list until a challenge sets _isChallenged, then takes the new data
    /// once and clears the flag. In either case the cached list is drawn.
    /// </summary>
    public void FreshData(s2c_olarena_ladder data)
    {
        if (_challengerPlayerData == null || _isChallenged)
        {
            _challengerPlayerData = data;
            _isChallenged = false;
        }
        SetPlayersInfo(_challengerPlayerData);
    }

    /// <summary>
    /// Converts the ladder challenge entries to ChallengeData and replaces monster entries' ids
    /// with the "mid" from monster config. With no entries it returns, leaving _PlyPMArray as a new
    /// empty list and the panels unchanged.
    /// </summary>
    public void SetPlayersInfo(s2c_olarena_ladder challengeplyInfo)
    {
        List<ChallengeData> backData = new List<ChallengeData>();
        _PlyPMArray = new List<ChallengeData>();
        if (challengeplyInfo.challenge != null)
        {
            for (int i = 0; i < challengeplyInfo.challenge.Count; i++)
            {
                ChallengeData data = new ChallengeData(challengeplyInfo.challenge[i]);
                backData.Add(data);
            }
        }

        if (backData == null || backData.Count == 0)
        {
            return;
        }

        _PlyPMArray = backData;

        for (int i = 0; i < _PlyPMArray.Count; i++)
        {
            if (_PlyPMArray[i].ismon)
            {
                Variant monster_config = LoadConfigManager.svrMonsterConfig.get_monster_data(_PlyPMArray[i].id);
                if (monster_config != null)
                {
                    _PlyPMArray[i].id = (uint)monster_config["mid"];
                }
            }
        }

        SetPlyModeChallengeTileInfo();
    }

    /// <summary>
    /// Fills panels in reverse: with three panels, panel 0 shows entry 2, panel 1 entry 1 and panel
    /// 2 entry 0. There must be at least as many entries as panels. The click handler is attached
    /// only once per panel.
    /// </summary>
    private void SetPlyModeChallengeTileInfo()
    {
        for (int i = 0; i < modelPvp.Length; i++)
        {
            modelPvp[i].SetValue(_PlyPMArray[modelPvp.Length - 1 - i]);
            if (modelPvp[i].ActionOnClick == null)
            {
                modelPvp[i].ActionOnClick = OnClickMode;
            }
            modelPvp[i].SetShowAtk(false);
        }
    }

    /// <summary>
    /// Highlights the clicked opponent: all other panels turn gray and hide their attack marker,
    /// and the clicked one shows its attack marker in color.
    /// </summary>
    public void OnClickMode(ModePanel go)
    {
        for (int i = 0; i < modelPvp.Length; i++)
        {
            if (modelPvp[i] != go)
            {
                modelPvp[i].SetShowAtk(false);
                modelPvp[i].SetModeGray(true);
            }
        }
        go.SetModeGray(false);
        go.SetShowAtk(true);
    }

    /// <summary>
    /// Asks the server for opponents when none are cached or a challenge happened, otherwise
    /// redraws the cached ones, and always requests the player's own ladder info.
    /// </summary>
    public void ShowInfoText()
    {
        if (_challengerPlayerData == null || _isChallenged)
        {
            GameDataManager.activityData.GetChallengePlayerInfo();
        }
        else
        {
            SetPlayersInfo(_challengerPlayerData);
        }

        GameDataManager.activityData.GetSelfChallengeInfoMsg();
    }

    /// <summary>
    /// When the reply follows a cooldown clear, only the cooldown and lock are updated and the
    /// clear cost is announced. Otherwise the data is kept and the whole self panel is redrawn. A
    /// null cd_lock leaves the previous lock state.
    /// </summary>
    public void SetSelfInfo(s2c_olarena_ladder data)
    {
        if (isClerTime)
        {
            cd = data.cd;
            if (data.cd_lock != null)
            {
                cd_lock = (bool)data.cd_lock;
            }
            isClerTime = false;
            UIToolTipManager.Instance.ShowPopTipMessage("대기시간 초기화에，" + CostYbForClear + "다이아 사용", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
        else
        {
            _selfChallengeInfo = data;
            cd = data.cd;
            if (data.cd_lock != null)
            {
                cd_lock = (bool)data.cd_lock;
            }
            myselfdata();
        }
    }

    /// <summary>
    /// Redraws the player's ladder panel. It reads daily buy, challenge and cost limits from
    /// config, sets the reward button and remaining count, and shows the rank reward names and
    /// counts. The server rank is 0-based, so 0 displays as "1". The award layout shows no award,
    /// one award or two awards depending on the item count.
    /// </summary>
    protected void myselfdata()
    {
        _firstGetBuyTimes = (int)LoadConfigManager.svrGeneralConfig.get_game_general_object("today_ladder_buy_cnt");
        _LimitTimes = (int)LoadConfigManager.svrGeneralConfig.get_game_general_object("olarena_day_plunder_cnt");
        _CostYb = (int)LoadConfigManager.svrGeneralConfig.get_game_general_object("olarena_buy_cnt_cost_yb");

        SetGetAwardsButton(_selfChallengeInfo);

        if (_selfChallengeInfo != null)
        {
            SetChallengeTimes(_selfChallengeInfo.cawdcnt, _selfChallengeInfo.buycnt);
        }

        if (_selfChallengeInfo.self != null)
        {
            Variant _rankAwd = LoadConfigManager.svrGeneralConfig.GetCurRank_awd(_selfChallengeInfo.self.rank);

            if (_rankAwd != null)
            {
                // Item 0 also fills the first info label and item 1 the second; pvpWward needs at
                // least as many labels as the rank award has items.
                for (int i = 0; i < _rankAwd["itm"].Length; i++)
                {
                    if (i == 0)
                    {
                        wuxuninfolable.text = SystemManager.database.GetLanguagePark("itemname", (string)_rankAwd["itm"][i]["id"]);
                    }
                    if (i == 1)
                    {
                        jingyaninfolable.text = SystemManager.database.GetLanguagePark("itemname", (string)_rankAwd["itm"][i]["id"]);
                    }
                    pvpWward[i].text = SystemManager.database.GetLanguagePark("itemname", (string)_rankAwd["itm"][i]["id"]) + " x" + (string)_rankAwd["itm"][i]["cnt"];
                }
            }
            if (_rankAwd == null || _rankAwd["itm"].Length == 0)
            {
                pvpWward[0].text = string.Empty;
                pvpWward[1].text = string.Empty;
                pvpAward1.SetActive(false);
                pvpWward2.SetActive(false);
                pvpNoAward.SetActive(true);
            }
            else if (_rankAwd != null && _rankAwd["itm"].Length < 2)
            {
                pvpAward1.SetActive(true);
                pvpWward2.SetActive(false);
                pvpWward[1].text = string.Empty;
                pvpNoAward.SetActive(false);
            }
            else if (_rankAwd != null && _rankAwd["itm"].Length >= 2)
            {
                pvpWward2.SetActive(true);
                pvpAward1.SetActive(true);
                pvpNoAward.SetActive(false);
            }

            pvpRank.text = (_selfChallengeInfo.self.rank + 1).ToString();
            myNowRank = ((int)_selfChallengeInfo.self.rank + 1);
        }
        else
        {
            pvpWward[0].text = string.Empty;
            pvpWward[1].text = string.Empty;
            pvpAward1.SetActive(false);
            pvpWward2.SetActive(false);
            pvpNoAward.SetActive(true);
            pvpRank.text = "공석";
            myNowRank = -1;
        }

        // Wraps each digit in an "[h…]" tag for the number font: 305 becomes "[h3][h0][h5]".
        string powerStr = PlayerManager.characterInfo.combpt.ToString();
        string powernum = string.Empty;
        for (int i = 0; i < powerStr.Length; i++)
        {
            powernum += string.Format("[h{0}]", powerStr[i]);
        }
        pvpCom.text = powernum;
    }

    public int GetCostYbForClear()
    {
        return CostYbForClear;
    }

    /// <summary>
    /// Every fifth frame, recomputes the cooldown left as cd minus the server seconds. The clear
    /// cost is the whole minutes left (125 s gives 2), and the timer label uses the lock color
    /// while time remains, otherwise "00:00:00" in green.
    /// </summary>
    protected void timeProcess()
    {
        if (Time.frameCount % 5 == 0)
        {
            long c_tm = NetSocket.Connection.cur_server_tm / 1000;
            long time = 0;
            time = cd - c_tm;

            if (time > 0)
            {
                CostYbForClear = (int)time / 60;
            }
            else
            {
                CostYbForClear = 0;
            }

            if (time > 0)
            {
                string timestr = UIUtility.get_time((uint)time);
                ShowCdTime(timestr, cd_lock);
            }
            else
            {
                ShowCdTime("00:00:00", false);
            }
        }
    }

    /// <summary>
    /// Red prefix when locked, green otherwise, followed by the time string.
    /// </summary>
    public void ShowCdTime(string str, bool isLock)
    {
        string startcolor = string.Empty;
        if (isLock)
        {
            startcolor = "[ff0000]";
        }
        else
        {
            startcolor = "[00ff00]";
        }
        pvpTime.text = "대기시간:" + startcolor + str;
    }

    /// <summary>
    /// Buying challenges requires purchases so far below the daily buy limit and no remaining
    /// challenges; otherwise a message explains which condition failed.
    /// </summary>
    public void OnClickAddCount()
    {
        if (_buyCount < _firstGetBuyTimes)
        {
            if (curLeftPvpCount <= 0)
            {
                UIToolTipManager.Instance.ToolPvpBuyCountTip.SetMsg((uint)_CostYb, (uint)_firstGetBuyTimes, _buyCount);
                UIToolTipManager.Instance.ShowToolPvpBuyCountTip();
            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage("도전 기회가 남아있습니다.도전기회 전부 사용시 구매 가능", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            }
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage("도전기회를 모두 구입하셨습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
    }

    /// <summary>
    /// Asks for confirmation showing the current diamond cost; nothing is offered when no cooldown
    /// remains.
    /// </summary>
    public void OnClickClerTime()
    {
        if (CostYbForClear > 0)
        {
            UIToolTipManager.Instance.ShowDialogTip(CostYbForClear + "다이아를 사용하여,대기사간을 초기화하시겠습니까?", _onClerTime, null, false, "확인", "취소");
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage("초기화할 대기시간이 없습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
    }

    /// <summary>
    /// The flag is set before sending so that the reply reaching SetSelfInfo is recognised as the
    /// clear result.
    /// </summary>
    private void _onClerTime()
    {
        isClerTime = true;
        GameDataManager.activityData.sendClearCdTimeMsg();
    }

    /// <summary>
    /// Counts below 1 are clamped to 0 and shown in red; 3 challenges with a limit of 5 show
    /// "[00ff00]3/5". The red dot here and on the main panel's PVP entry shows only while
    /// challenges remain.
    /// </summary>
    public void SetChallengeTimes(int cawdcnt, int buycont)
    {
        string starColor = "[00ff00]";
        if (cawdcnt < 1)
        {
            starColor = "[ff0000]";
            cawdcnt = 0;

        }
        curLeftPvpCount = cawdcnt;
        _buyCount = buycont;
        pvpCount.text = starColor + cawdcnt + "/" + _LimitTimes;
        RedPoint.SetActive(cawdcnt > 0);
        GUIManager.MainGUIPanel.RedBack(cawdcnt > 0, (int)E_RedBack.PVP);
    }

    /// <summary>
    /// A null list keeps the previous logs. The pool of log rows grows to the log count and is
    /// never trimmed. Rows are filled newest-last: with three logs, row 0 shows log 2 and row 2
    /// shows log 0. The grid is then repositioned.
    /// </summary>
    public void setlogInfo(List<msg_olarena_logs> mangerArray)
    {
        if (mangerArray != null)
        {
            logArray = mangerArray;
        }
        if (logArray.Count - logPvps.Count > 0)
        {
            for (int i = 0, max = logArray.Count - logPvps.Count; i < max; i++)
            {
                logPvps.Add(CreateGuiLogItems());
            }
        }
        for (int i = 0; i < logPvps.Count; i++)
        {
            logPvps[i].SetValue(logArray[logPvps.Count - 1 - i]);
        }
        logGrid.repositionNow = true;
    }

    public void OnClickOpenLog()
    {
        OpenLog();
    }

    public void OnClickCloseLog()
    {
        CloseLog();
    }

    public void OpenLog()
    {
        GameDataManager.activityData.sendGetChallengeLogMsg();
        logPanle.SetActive(true);
    }

    public void CloseLog()
    {
        logPanle.SetActive(false);
    }

    /// <summary>
    /// needCallBack is set before this pad closes and the rank pad opens on its Pvp tab.
    /// </summary>
    public void OnClickRankList()
    {
        PadBase.needCallBack = true;
        GUIManager.ActivityHallPanel.ShowPad(false);
        GUIManager.PadRank.SetCurToggle("Pvp");
        GUIManager.PadRank.ShowPad(true);
    }

    /// <summary>
    /// Builds the full reward table rows once, then shows the player's rank in art font or the
    /// vacant text. The player's own reward is looked up with the 0-based rank (myNowRank - 1).
    /// When that lookup returns an award, the rank label is shown and each item fills MyRankReward
    /// by index, so there must be enough slots for its items.
    /// </summary>
    void setRankAwdList()
    {
        if (rankAwd == null)
        {
            rankAwd = LoadConfigManager.svrGeneralConfig.GetCurRank_awd();
            tempRewar = new TemplateReward[rankAwd.Length];
            for (int i = 0; i < rankAwd.Length; i++)
            {
                tempRewar[i] = CreateGuiRewardItems();
                tempRewar[i].SetValue(rankAwd[i]);
            }
        }
        Variant rankAwd_cur = LoadConfigManager.svrGeneralConfig.GetCurRank_awd((uint)(myNowRank - 1));
        if (myNowRank > 0)
        {
            rewardRank.gameObject.SetActive(true);
            NOrewardRank.gameObject.SetActive(false);
            rewardRank.text = UIUtility.transToArtword(myNowRank.ToString());
        }
        else
        {
            rewardRank.gameObject.SetActive(false);
            NOrewardRank.gameObject.SetActive(true);
            NOrewardRank.text = "공석";
        }
        if (rankAwd_cur != null)
        {
            rewardRank.gameObject.SetActive(true);
            NOrewardRank.gameObject.SetActive(false);
            for (int j = 0; j < rankAwd_cur["itm"].Length; j++)
            {
                MyRankReward[j].SetValue((int)rankAwd_cur["itm"][j]["id"]);
                MyRankReward[j].SetItemNum((int)rankAwd_cur["itm"][j]["cnt"]);
            }
        }

    }

    public void OnClickDayReward()
    {
        rewardPanle.SetActive(true);
        setRankAwdList();
    }

    public void CloseDayReward()
    {
        rewardPanle.SetActive(false);
    }

    public void GetDailyAwards()
    {
        GameDataManager.activityData.SendGetAwards();
    }

    /// <summary>
    /// Toggles the first info popup and always hides the second, so at most one stays open;
    /// OnClickJingyanIcon does the reverse.
    /// </summary>
    public void OnClickWuxunIcon()
    {
        if (wuxunInfo != null)
            wuxunInfo.SetActive(!wuxunInfo.activeSelf);
        if(jyinfo.activeSelf)
        {
            jyinfo.SetActive(false);
        }
    }

    public void OnClickJingyanIcon()
    {
        if (jyinfo != null)
            jyinfo.SetActive(!jyinfo.activeSelf);
        if (wuxunInfo.activeSelf)
        {
            wuxunInfo.SetActive(false);
        }
    }
    /// <summary>
    /// A null awdfetched keeps the last known value; the reward button is grayed once the daily
    /// award has been collected.
    /// </summary>
    public void SetGetAwardsButton(s2c_olarena_ladder data)
    {
        if (data.awdfetched != null)
        {
            awdfetched = (bool)data.awdfetched;
        }
        rewardButton.SetGray(awdfetched);
    }

    #endregion

    #region Goto Battle district 2016.9.30

    /// <summary>
    /// The three battle entries differ only in the fixed NPC id passed to EnterSpecialBattleNpc.
    /// </summary>
    private void EnterClanNpc()
    {
        EnterSpecialBattleNpc(7201);
    }

    private void EnterCampNpc()
    {
        EnterSpecialBattleNpc(7202);
    }

    private void EnterWlBattle()
    {
        EnterSpecialBattleNpc(7203);
    }

    /// <summary>
    /// Closes the hall and travels to a battle NPC. If the NPC has no map info but lies on a level
    /// map and its config lists a level, the entry NPC of that level is used instead. Travel goes
    /// to the NPC's live position when it is loaded in MapManager, else one unit right and up from
    /// its configured position; with no info at all, nothing happens.
    /// </summary>
    private void EnterSpecialBattleNpc(int npcId_)
    {
        ShowPad(false);
        uint npcid = (uint)npcId_;
        uint map_id = LoadConfigManager.svrMapConfig.get_npc_map_id(npcid);
        NpcsInfo ni = LoadConfigManager.svrMapConfig.get_npc_info(npcid);
        if (ni == null)
        {
            if (map_id != 0)
            {
                Variant npcDt = LoadConfigManager.svrNpcConfig.get_npc_data(npcid);
                if (LoadConfigManager.svrLevelConfig.is_level_map(map_id) && npcDt.ContainsKey("level"))
                {
                    uint ltpid = (uint)npcDt["level"][0]["id"];
                    npcid = LoadConfigManager.svrNpcConfig.getLevelEntryNpc(ltpid);
                }
            }
            ni = LoadConfigManager.svrMapConfig.get_npc_info(npcid);
        }

        if (ni != null)
        {
            // Travel context recording the map id and the final NPC id.
            Variant dicInfo = APP.createGroup("map", map_id, "npc", npcid);
            Map_npcInfo ni1 = MapManager.Instance.get_NPC((int)npcid);
            if (ni1 != null)
            {
                UIUtility.TrantoNPC(npcid, ni1.x, ni1.y, true, dicInfo);
            }
            else
            {
                UIUtility.TrantoNPC(npcid, (uint)ni.npc_x + 1, (uint)ni.npc_y + 1, true, dicInfo);
            }
        }
    }

    #endregion Goto Battle

}
