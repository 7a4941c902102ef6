/*
 * Shows the end-of-dungeon result panel and runs its exit countdown. OnLevelFinish reports a
 * level-keyed analytics event, waits 1500 on the APP timer, then uses config lists, the win flag
 * and the server's level data to show one of three pages (the tower-style page, the simple page or
 * the team page) or to hand off elsewhere. The award builders merge a reward entry from the level
 * config with the drops collected in _allDropItem into one slot per kind, and they set star
 * sprites from the elapsed clear time. Update counts _remainTime down against server seconds and
 * calls OnClickExit at zero, but on the team page it instead sends a delayed player message and
 * refreshes the teammate buttons each second. OnDisable hides the pages and clears the bonus
 * counters, so the next result recounts them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetSocket.Request;
using Cross;


/// <summary>
/// Result panel built on PadBase. ShowPad is overridden so a fail code can pick one of the failure
/// layouts.
/// </summary>
public class CopyEndPanel : PadBase
{
    /// <summary>
    /// Template cloned by CreateGuiBagItems. The award builders use GuiBagItemTools' shared item
    /// instead.
    /// </summary>
    public GuiBagItem templateBg;
    public GameObject starParent;
    public GameObject ItemParent;
    /// <summary>
    /// Points to whichever grid the last award builder filled: ItemParent's grid from setAward, or
    /// TeamItemParent's grid from setTeamAward.
    /// </summary>
    UIGrid item_Grid;
    /// <summary>
    /// Drops added to this list by other code are merged into the next setAward or setTeamAward
    /// call, which then clears it, so each drop is counted into one result only.
    /// </summary>
    public List<dropItem> _allDropItem = new List<dropItem>();
    public UILabel RemainTime;
    public UISprite WinLoseSp;  
    public GameObject LoseHide;
    public UILabel loseLabel;
    public UIPlayTween StarsPlayTween;
    Vector3 Rotation = new Vector3();
    /// <summary>
    /// setAward replaces this with an array that has one entry per merged reward.
    /// </summary>
    public GuiBagItem[] bagitems;
    /// <summary>
    /// Time.realtimeSinceStartup at the last step of Rotation. Update advances Rotation once this
    /// is more than 1 second old.
    /// </summary>
    double gap;
    /// <summary>
    /// Absolute server time in seconds at which the panel leaves the level. Zero means no countdown
    /// is running.
    /// </summary>
    double _remainTime = 0;
    /// <summary>
    /// Level start in server seconds: the level's end_tm minus its "tm" minutes times 60.
    /// </summary>
    double _startTm;

     /// <summary>
     /// Seconds left on a second exit timer. Update subtracts frame time while the value is
     /// positive.
     /// </summary>
     double exitTime = 0;
 
    void Awake()
    {
        
    }

    /// <summary>
    /// Runs from the component's inspector context menu, to build four empty slots under
    /// ItemParent.
    /// </summary>
    [ContextMenu("creatckbag")]
    public void creatckbag()
    {
        bagitems = null;
        // The old slot objects are destroyed first, so the rebuilt row replaces them instead of
        // adding to them.
        NGUITools.DestroyChildren(ItemParent.transform);
        if (bagitems == null || bagitems.Length == 0)
        {
            // Four slots spaced 85 apart sit at local x 0, 85, 170 and 255.
            bagitems = CreateGuiBagItems(ItemParent.transform, 4, 85);
        }
    }

    /// <summary>
    /// Clones the template column times into one row under tf. The x position is width * i, and y
    /// and z stay 0. Each clone is initialised with Maincreat and given an empty icon before its
    /// component is stored at index i.
    /// </summary>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
    {
        GuiBagItem[] _items = new GuiBagItem[column];

        var startPos = Vector3.zero;
        for (int i = 0; i < column; i++)
        {
            var go = (GameObject)UnityEngine.Object.Instantiate(templateBg.gameObject);
            // Position and scale are set after parenting, because assigning a parent keeps the
            // world transform and the local values would be off.
            go.transform.parent = tf;
            startPos.x = width * i;
            go.transform.localPosition = startPos;
            go.transform.localScale = Vector3.one;
            // Maincreat runs before SetIcon, so the icon is set on a slot that has already been
            // initialised.
            go.transform.GetComponent<GuiBagItem>().Maincreat();
            go.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            _items[i] = go.transform.GetComponent<GuiBagItem>();
        }
        return _items;
    }

    #region zudui
    /// <summary>
    /// Widgets of the tower-style page. OnLevelFinish, showfail and the losing path of
    /// SetSimpleWinOrLose all reuse this page.
    /// </summary>
    public UISprite WinOrLose;
    public GameObject TowerlevelBtn;
    public GameObject TowerToNextBtn;
    public UILabel TowerRemainTime;


    public Transform TowerItemsParent;
    public UILabel failLabel;

    public GameObject bgname;
    #endregion

    #region zudui
    public GameObject SimplePage;
    public GameObject TowerPage;
    public GameObject ZuDuiPage;
    /// <summary>
    /// Bonus experience granted by the friend and clan checks, 10 each. OnDisable resets it to 0.
    /// </summary>
    int _addExp = 0;


    public UILabel utilityTiem;
    public UISlider addSlider;
    public UILabel addExpLable;
    public UILabel plyLv;
    public UISlider plyExpSlider;
    public CopyEndPlayerItem[] TeamPlayerItems;
    public GameObject TeamItemParent;
    public GuiBagItem[] Teambagitems;
    
    public GameObject TeamStarParent;
    public UIPlayTween TeamStarsPlayTween;
    /// <summary>
    /// Collects frame time so that the team page refreshes its buttons roughly once per second
    /// rather than every frame.
    /// </summary>
    float restTm = 0;
    long endTm;//发送时间
    long now_tm;//当前时间
    uint _id;//player_id
    bool _isSend = false;

    /// <summary>
    /// Schedules the message instead of sending it now. Update sends it once server time passes
    /// endTm. A second call before that overwrites the id and the deadline, so only the latest id
    /// is sent. The send check sits inside the team-page branch of Update, so it only fires while
    /// _isZuDui is true.
    /// </summary>
    public void SendPly_msg60(uint id)
    {
        // cur_server_tm is divided by 1000 to get seconds. At 1,000,500 ms, endTm becomes 1002,
        // and because the test in Update is strict the message goes out once now_tm reaches 1003.
        endTm = NetSocket.Connection.cur_server_tm / 1000 + 2;
        _id = id;
        _isSend = true;
    }

    void Update()
    {
        // The team page returns early, so the _remainTime and exitTime countdowns below never run
        // while it is shown, and this panel does not leave the level automatically on that page.
        if (_isZuDui)
        {
            if (_isSend)
            {
                now_tm = NetSocket.Connection.cur_server_tm / 1000;
                if (now_tm > endTm)
                {
                    // The flag is cleared before sending, so each schedule sends exactly one
                    // message.
                    _isSend = false;
                    var msg = new c2s_ply_msg();
                    msg.tp = (byte)60;
                    msg.id = _id;
                    NetworkManager.ClientHandle.Send(msg);
                }
            }
            restTm += Time.deltaTime;
            if (restTm > 1)
            {
                restTm = 0;
                // Refreshes the friend and clan buttons, since their state can change while the
                // panel is open.
                SetButtonState();
            }
            return;
        }

        if( Time.realtimeSinceStartup - gap > 1)
        {
           gap = Time.realtimeSinceStartup;
           Rotation = Rotation + new Vector3(0,0,4);
        }
        if(_remainTime>0)
        {
            // Seconds left on the countdown. With _remainTime at 1010 and the server at 1004
            // seconds, newTime is 6 and the label shows 6.
            double newTime = _remainTime - NetSocket.Connection.cur_server_tm / 1000;
            // Only the label on the active page is updated. The team page has no countdown label.
            if (SimplePage.activeSelf)
            {
                if (newTime >= 0)
                {
                    RemainTime.text = (uint)newTime + "초 후 자동이탈";
                }
            }
            else if (TowerPage.activeSelf)
            {
                if (newTime >= 0)
                {
                    TowerRemainTime.text = (uint)newTime + "초 후 자동이탈";
                }
            }
            // Leaves once at zero or below. Resetting _remainTime to 0 stops this block from
            // calling OnClickExit again on later frames.
            if (newTime <= 0)
            {
                OnClickExit();
                _remainTime = 0;
            }
        }

        if(exitTime > 0)
        {
            exitTime -= Time.deltaTime;
            // Once the timer drops below zero it is zeroed before exiting, so OnClickExit runs
            // once.
            if(exitTime < 0 && exitTime != 0)
            {
                exitTime = 0;
                OnClickExit();
            }
        }
    } 
    
    #endregion
//==================================================================================================================
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// Hiding all three pages and resetting the level id, the bonus counters and their one-shot
    /// flags means the next result starts from a blank state.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        nowLeveTpid = -1;
        TowerPage.SetActive(false);
        SimplePage.SetActive(false);
        ZuDuiPage.SetActive(false);
        _friendCount = 0;
        _menpeiFriendCount = 0;
        _addExp = 0;
        _isAddMenPeiCount = false;
        _isAddFrdCount = false;
    }

    //伏魔
    bool IsTower = false;
    /// <summary>
    /// Set by OnClickNextTower when the player meets the next tower level's requirement. LeaveTo
    /// reads it.
    /// </summary>
    bool TONext = false;
    public bool _isSingleBossTimeOut = false;
    /// <summary>
    /// Decides which mode Update runs in. It is written only in OnLevelFinish and keeps its last
    /// value between results.
    /// </summary>
    bool _isZuDui = false;

    public bool GetToNext()
    {
        return TONext;
    }

    public void SetToNext(bool flag)
    {
        TONext = flag;
    }

    /// <summary>
    /// Maps the current level id to an analytics retention key and reports it. For example, level
    /// 133 gives "dungeon_solo_d2". Level ids not listed leave the key null and nothing is sent.
    /// </summary>
    void IGAworks()
    {
        string retentionKey = null;
        switch (GameDataManager.levelData.current_lvl)
        {
            case 101: case 102: case 103: case 104: case 105: case 106: case 107:
                retentionKey = "dungeon_solo_d1";
                break;
            case 131: case 132: case 133: case 134: case 135: case 136: case 137:
                retentionKey = "dungeon_solo_d2";
                break;
            case 302:
                retentionKey = "dungeon_solo_d3";
                break;
            case 301:
                retentionKey = "dungeon_solo_d4";
                break;
            case 351:
                retentionKey = "dungeon_solo_d5";
                break;
            case 371:
                retentionKey = "dungeon_solo_d6";
                break;
            case 2014: case 2015: case 2016: case 2017: case 2018:
                retentionKey = "dungeon_party_d1";
                break;
            case 2031: case 2032: case 2033: case 2034:
                retentionKey = "dungeon_party_d2";
                break;
            case 541: case 542: case 543: case 544: case 545: case 546:
                retentionKey = "dungeon_time_d1";
                break;
            case 561: case 562: case 563: case 564: case 565: case 566:
                retentionKey = "dungeon_time_d2";
                break;
            case 551: case 552: case 553: case 554: case 555: case 556: case 557:
                retentionKey = "dungeon_time_d3";
                break;
            case 571: case 572: case 573: case 574: case 575: case 576:
                retentionKey = "dungeon_time_d4";
                break;
            case 581: case 582: case 583: case 584: case 585: case 586:
                retentionKey = "dungeon_time_d5";
                break;
            case 501:
                retentionKey = "dungeon_time_d6";
                break;
            case 502: case 512:
                retentionKey = "dungeon_time_d7";
                break;
            case 2086: case 2087:
                retentionKey = "dungeon_time_d8";
                break;
        }
        if (retentionKey != null)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(retentionKey);
        }
    }

    string[] hideLevel;
    public bool isbattle = false;
    List<string> bagItemList = new List<string>();
    string[] zuduilevel;
    /// <summary>
    /// Entry point when a level ends. The analytics call happens at once, and cut-scene maps return
    /// right after it. All page selection is deferred into the callback that runs after the 1500
    /// timer delay, and it reads lvlConf and data as captured here.
    /// </summary>
    public void OnLevelFinish(Variant lvlConf, s2c_lvl_fin data)
    {
        IGAworks();
        if (MapManager.Instance.IsCurmapCutSceneMap())
        {
            return;
        }

        IsTower = false;

        Callback call = delegate()
        {
            
            // The hidden-level id list is read from config on first use and cached for later
            // results.
            if (hideLevel == null)
            {
                hideLevel = LoadConfigManager.clientGeneralConfig.GetCommonConf("need_hide_suc_ltpid")._str.split(",");
            }
            bool _isHide = false;
            if (hideLevel != null)
            {
                // Compares against the tpid as a string, because the cached list holds the split
                // config strings.
                if (Array.IndexOf(hideLevel, lvlConf["tpid"]._str) > -1)
                {
                    _isHide = true;
                }
            }
            // Guide copy types 1 and 3 hand the exit to their own guide handlers, and this panel
            // shows nothing.
            if (GUIManager.CopyGuidePanel.copyType == 1)
            {
                GUIManager.CopyGuidePanel._pointGuide.OnClickExit();
                return;
            }
            else if (GUIManager.CopyGuidePanel.copyType == 3)
            {
                GUIManager.CopyGuidePanel._practiceGuide.OnClickExit();
                return;
            }
            else if(_isHide)
            {
                // Hidden levels show no result at all and leave the level after a 6000 delay on
                // the APP timer.
                APP.Instance.timer.doOnce(6000, delegate()
                {
                    GameDataManager.levelData.OutLevel();
                }, true);
            }
            else
            {
                GUIManager.CopyGuidePanel.ShowPad(false);
                GUIManager.MainGUIPanel.ShowPad(false);
                // Per-level config flag that selects the tower page with only the leave button.
                bool isHid = LoadConfigManager.clientGeneralConfig.GetHidAllUI((int)lvlConf["tpid"]);

                // Computed before the win/lose split, so Update switches to team mode on a loss as
                // well as a win.
                _isZuDui = _IsZuiDuiFB((int)lvlConf["tpid"]);
                // The branches are checked in a fixed order: tower mission data, then the
                // hide-all-UI flag, then team levels, then the simple page. A level that matches
                // several categories gets the first one that matches.
                if (data.real_win == true)
                {
                    if (GameDataManager.levelData._cur_level != null)
                    {
                        TowerPage.SetActive(false);
                        SimplePage.SetActive(false);
                        ZuDuiPage.SetActive(false);

                        // A non-null mission record marks the level as a tower level with a
                        // next-level button.
                        Variant lvl_data = LoadConfigManager.svrLevelConfig.get_levelmis_data((uint)lvlConf["tpid"]);

                        if (lvl_data != null && !_isHide)
                        {
                            IsTower = true;
                            TowerPage.SetActive(true);
                            ZuDuiPage.SetActive(false);
                            ShowPad(true);
                            // close_tm is used as an absolute time in server seconds. Update
                            // compares it with cur_server_tm / 1000.
                            _remainTime = data.close_tm;
                            // With the next button visible, the leave button moves left to x -105.
                            // When it is shown alone it sits at x 20.
                            TowerlevelBtn.transform.localPosition = new Vector3(-105, -106, 0);
                            TowerlevelBtn.SetActive(true);
                            TowerToNextBtn.SetActive(true);
                            TowerItemsParent.gameObject.SetActive(true);
                            failLabel.gameObject.SetActive(false);
                            WinOrLose.spriteName = "胜利";

                            bgname.SetActive(true);
                            setToweAward(lvlConf["tpid"]._uint);
                        }
                        else if (isHid)
                        {
                            TowerPage.SetActive(true);
                            ZuDuiPage.SetActive(false);
                            ShowPad(true);
                            _remainTime = data.close_tm;
                            TowerlevelBtn.transform.localPosition = new Vector3(20, -106, 0);
                            TowerlevelBtn.SetActive(true);
                            TowerToNextBtn.SetActive(false);
                            TowerItemsParent.gameObject.SetActive(true);
                            failLabel.gameObject.SetActive(false);
                            WinOrLose.spriteName = "胜利";

                            bgname.SetActive(true);
                            setPvpAward(lvlConf["tpid"]._uint, data.real_win);
                        }
                        else if (_isZuDui)
                        {
                            ShowPad(true);
                            TowerPage.SetActive(false);
                            SimplePage.SetActive(false);
                            ZuDuiPage.SetActive(true);
                            // initTeamMsg must run first, because it rebuilds _teamData, which
                            // UpdateFriendMsg and UpdateMenpeiMsg count from.
                            initTeamMsg();
                            UpdateFriendMsg();
                            UpdateMenpeiMsg();
                            // On a win, setTeamAward's star step can add to the bonus slider on
                            // top of the friend and clan bonuses applied just before.
                            setTeamAward(true);
                            SetButtonState();
                            SetEndMsg();
                            ResetTeamUITween();
                        }
                        else if (!_isHide)
                        {
                            // Battle levels show a settlement tooltip with the experience gained
                            // instead of the panel. No _remainTime is set on this path.
                            if (isbattle)
                            {
                                bagItemList.Clear();
                                string des = "경험치：" + GUIManager.CopyGuidePanel._battleGuide.expNum.ToString() + '\n';
                                des += "획득칭호：최강왕자" + '\n';
                                bagItemList.Add(des);
                                UIToolTipManager.Instance.ShowSettlementTip(bagItemList,true,1);
                            }
                            else {
                                SetSimpleWinOrLose(true);
                                // The level's start time: end_tm minus the duration in minutes
                                // times 60.
                                _startTm = GameDataManager.levelData._cur_level.end_tm - (int)lvlConf["tm"]*60;
                                _remainTime = data.close_tm;
                                ResetUITween();
                            }
                          
                        }
                    }
                }
                else
                {

                    // The losing branches use the same order as the winning ones, but they show
                    // failure text and the lose rewards.
                    Variant lvl_data = LoadConfigManager.svrLevelConfig.get_levelmis_data(lvlConf["tpid"]._uint);
                    if (lvl_data != null && !_isHide)
                    {
                        IsTower = true;
                        TowerPage.SetActive(true);
                        ShowPad(true);
                        TowerItemsParent.gameObject.SetActive(false);
                        _remainTime = data.close_tm;
                        TowerlevelBtn.transform.localPosition = new Vector3(20, -106, 0);
                        TowerlevelBtn.SetActive(true);
                        TowerToNextBtn.SetActive(false);
                        TowerItemsParent.gameObject.SetActive(false);
                        failLabel.gameObject.SetActive(true);
                        // The fixed failure text asks the player to raise combat power and retry.
                        failLabel.text = "전투력이 낮아 던전 클리어를 실패하셨습니다, 전투력을 올려 재도전하세요!";
                        WinOrLose.spriteName = "失败";
                        bgname.SetActive(false);
                    }
                    else if (isHid)
                    {
                        TowerPage.SetActive(true);
                        ShowPad(true);
                        TowerItemsParent.gameObject.SetActive(false);
                        _remainTime = data.close_tm;
                        TowerlevelBtn.transform.localPosition = new Vector3(20, -106, 0);
                        TowerlevelBtn.SetActive(true);
                        TowerToNextBtn.SetActive(false);
                        // This parent is shown in the end, so the lose rewards filled by
                        // setPvpAward below are visible.
                        TowerItemsParent.gameObject.SetActive(true);
                        failLabel.gameObject.SetActive(true);
                        failLabel.text = SystemManager.database.GetLanguagePark("scriptenter", "loseLabel");
                        WinOrLose.spriteName = "失败";

                        bgname.SetActive(false);
                        setPvpAward(lvlConf["tpid"]._uint, data.real_win);
                    }
                    else if (_isZuDui)
                    {
                        ShowPad(true);
                        TowerPage.SetActive(false);
                        SimplePage.SetActive(false);
                        ZuDuiPage.SetActive(true);
                        initTeamMsg();
                        UpdateFriendMsg();
                        UpdateMenpeiMsg();
                        SetButtonState();
                        setTeamAward(false);
                        SetEndMsg();
                        // Runs after setTeamAward and zeroes the bonus slider. Any increments from
                        // the friend, clan or star steps above do not remain on a loss.
                        SetAddStarSlid(false);
                    }
                    else
                    {
                        SetSimpleWinOrLose(false);
                    }
                }
                // Runs after every path that reaches this branch, so the main GUI stays hidden and
                // the copy map refreshes its data at index 0.
                GUIManager.MainGUIPanel.ShowPad(false);
                GUIManager.pad_CopyMap.reflushPageData(0);
            }
        };

        // The result appears 1500 after the finish event, on the APP timer.
        APP.Instance.timer.doOnce(1500, delegate()
        {
            call.Invoke();
        }, true);
    }

    /// <summary>
    /// Rewinds every star scale and position tween under starParent, then plays the group forward
    /// so the stars animate again on each result.
    /// </summary>
    private void ResetUITween()
    {
        var tweenScales = starParent.GetComponentsInChildren<TweenScale>();
        var tweenPosition = starParent.GetComponentsInChildren<TweenPosition>();

        for (var count = 0; count < tweenScales.Length; count++)
        {
            tweenScales[count].ResetToBeginning();
            tweenPosition[count].ResetToBeginning();
        }

        StarsPlayTween.Play(true);
    }

    /// <summary>
    /// Checks whether ltpid appears in the comma-separated "zuduilevel" config list. The list is
    /// cached on first use. Entries are parsed with int.Parse on every call, so an entry that is
    /// not a number throws FormatException.
    /// </summary>
    bool _IsZuiDuiFB(int ltpid)
    {
        bool _isZuDui = false;
        if (zuduilevel == null)
        {
            zuduilevel = LoadConfigManager.clientGeneralConfig.GetCommonConf("zuduilevel")._str.split(",");
        }
        
        for(int i=0;i<zuduilevel.Length;i++)
        {
            if(ltpid == int.Parse(zuduilevel[i]))
            {
                _isZuDui = true;
                return _isZuDui;
            }
        }
        return false;
    }

    /// <summary>
    /// A win fills the simple page with setAward and restarts the star tweens. A loss uses the
    /// tower page when the level is flagged hide-all-UI, and the simple page with lose rewards
    /// otherwise.
    /// </summary>
    void SetSimpleWinOrLose(bool flag)
    {
        if (flag)
        {
            IsTower = false;
            TowerPage.SetActive(false);
            ZuDuiPage.SetActive(false);
            SimplePage.SetActive(true);
            setAward(true);
            ShowPad(true);
            ResetUITween();
            WinLoseSp.spriteName = "战斗胜利";
            LoseHide.SetActive(true);
            loseLabel.gameObject.SetActive(false);
        }
        else
        {
            // Uses the id stored by SetLeveTpid. It is -1 after OnDisable if nothing has set it
            // since.
            bool isHid = LoadConfigManager.clientGeneralConfig.GetHidAllUI(nowLeveTpid);
            if (isHid)
            {
                TowerPage.SetActive(true);
                ZuDuiPage.SetActive(false);
                ShowPad(true);
                TowerItemsParent.gameObject.SetActive(false);
                // Gives the failure page five seconds before Update leaves the level.
                _remainTime = NetSocket.Connection.cur_server_tm / 1000 + 5;
                TowerlevelBtn.transform.localPosition = new Vector3(20, -106, 0);
                TowerlevelBtn.SetActive(true);
                TowerToNextBtn.SetActive(false);
                TowerItemsParent.gameObject.SetActive(true);
                failLabel.gameObject.SetActive(true);
                failLabel.text = SystemManager.database.GetLanguagePark("scriptenter", "loseLabel");
                WinOrLose.spriteName = "失败";

                bgname.SetActive(false);
                setPvpAward((uint)nowLeveTpid, flag);
            }
            else
            {
                IsTower = false;
                TowerPage.SetActive(false);
                ZuDuiPage.SetActive(false);
                SimplePage.SetActive(true);
                ShowPad(true);

                WinLoseSp.spriteName = "战斗失败";
                setAward(false);
                LoseHide.SetActive(false);
                loseLabel.text = SystemManager.database.GetLanguagePark("scriptenter", "loseLabel");
                loseLabel.gameObject.SetActive(true);
                // Four seconds until auto-exit. isdead is cleared again when the player moves to
                // the next tower level.
                _remainTime = NetSocket.Connection.cur_server_tm / 1000 + 4;
                isdead = true;
            }
        }
    }
    private int nowLeveTpid = -1;
    public void SetLeveTpid(int tempTpid)
    {
        nowLeveTpid = tempTpid;
    }
    
    public bool isdead = false;
    /// <summary>
    /// Works out the star rating and rewards for the current level and difficulty, then fills the
    /// simple page's item grid. A missing level config leaves the grid untouched.
    /// </summary>
    void setAward(bool isWin)
    {
        Variant data = GameDataManager.levelData.get_curr_lvl_conf();
        if (data == null)
        {
            return;
        }
        uint level = GameDataManager.levelData.current_diff;
        Variant lvlDiffData = data["diff_lvl"][level];

        Variant temp_data = null;
        if (lvlDiffData.ContainsKey("score_awd_tm"))
        {
		    starParent.SetActive(true);
            // The time thresholds are sorted ascending in place, so the first threshold the
            // elapsed time fits under is the best one reached.
            List<Variant> awd_score = lvlDiffData["score_awd_tm"]._arr;
            awd_score.Sort(delegate(Variant small, Variant big)
            {
                return small["tm"]._int - big["tm"]._int;
            });
            // Elapsed seconds since the level started. With "tm" 10, end_tm 2000 and the server at
            // 1700 s, the start is 1400 and the elapsed time is 300. Against thresholds 180, 300
            // and 600, index 1 is the first match, so SetStar(1) runs. If no threshold matches, no
            // star is set and temp_data stays null.
            double end_tm = NetSocket.Connection.cur_server_tm/1000 - (GameDataManager.levelData._cur_level.end_tm - (int)data["tm"]*60);

            for (int i = 0; i < awd_score.Count; i++)
            {
                int star_time = (int)awd_score[i]["tm"];
                if (end_tm <= star_time)
                {
                    SetStar(i);
                    temp_data = awd_score[i];
                    break;
                }
            }
        }
        else
        {
			starParent.SetActive (false);
		}

        // A win_awd or lose_awd entry overrides the time-based reward and stars: a win sets
        // SetStar(0), and a loss sets SetStar(3).
        if (isWin)
        {
            if (lvlDiffData.ContainsKey("win_awd"))
            {
                List<Variant> awd = lvlDiffData["win_awd"]._arr;
                SetStar(0);
                temp_data = awd[0];
            }
        }
        else
        {
            if (lvlDiffData.ContainsKey("lose_awd"))
            {
                List<Variant> awd = lvlDiffData["lose_awd"]._arr;
                SetStar(3);
                temp_data = awd[0];
            }
        }
        
        // Rewards are summed by key: "exp", "gld", "itm+<id>" or "eqp+<id>+flvl". Gold from the
        // reward and gold from drops therefore end up in one slot.
        Dictionary<string, int> _numData = new Dictionary<string, int>();
        List<Variant> _valData = new List<Variant>();
        #region award

        if (temp_data != null)
        {
            if (temp_data.ContainsKey("exp"))
                combineItem(_numData, "exp", temp_data["exp"]._int);
            if (temp_data.ContainsKey("gld"))
                combineItem(_numData, "gld", temp_data["gld"]._int);
            if (temp_data.ContainsKey("itm"))
            {
                // Only the first entry of the reward's item list is counted.
                string temitem = temp_data["itm"][0]["id"]._int.ToString();
                combineItem(_numData, "itm+" + temitem, temp_data["itm"][0]["cnt"]._int);
            }
        }
        for (int j = 0; j < _allDropItem.Count; j++)
        {
            dropItem _dropItem = _allDropItem[j];
            // Each drop counts as one kind only. Gold wins when it is above zero, then item, then
            // equipment, and each equipment drop counts as 1.
            if (_dropItem.gold != null && _dropItem.gold.gold > 0)
            {
                combineItem(_numData, "gld", (int)_dropItem.gold.gold);
            }
            else if (_dropItem.itm != null)
            {
                string _temitem = _dropItem.itm.id.ToString();
                combineItem(_numData, "itm+" + _temitem, (int)_dropItem.itm.cnt);
            }
            else if (_dropItem.eqp != null)
            {
                string _temitem = _dropItem.eqp.id.ToString();
                combineItem(_numData, "eqp+" + _temitem + "+flvl", 1);
            }
        }
         
        foreach (KeyValuePair<string, int> item in _numData)
        {
            // Splitting the key recovers the kind and the id. The trailing "flvl" on equipment
            // keys is not used. Items and equipment both become tpid/cnt groups.
            string[] _arr = item.Key.Split('+');
            switch(_arr[0])
            {
                case "exp":
                    _valData.Add(APP.createGroup("exp", item.Value));
                    break;
                case "gld":
                    _valData.Add(APP.createGroup("gld", item.Value));
                    break;
                case "itm":
                        _valData.Add(APP.createGroup(
                        "tpid", _arr[1].ToUint(),
                        "cnt", item.Value));
                    break;
                case "eqp":
                    _valData.Add(APP.createGroup(
                        "tpid", _arr[1].ToUint(),
                        "cnt", item.Value));
                    break;
            }
        }
        
        #endregion      
				                        
		item_Grid = ItemParent.GetComponent<UIGrid> ();
        // All existing slots are hidden first. Slots are then reused by index and new ones are
        // cloned only when there are more rewards than children, so any extra old slots stay
        // hidden.
        for (int i = 0; i < ItemParent.transform.childCount; i++)
        {
            ItemParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        int _num = _valData.Count;
        bagitems = new GuiBagItem[_num];
        var bagTransform = GuiBagItemTools.instance.guiBagItem.transform;
        for (int i = 0; i < _num; i++)
        {
            if(i< ItemParent.transform.childCount)
            {
                bagitems[i] = ItemParent.transform.GetChild(i).GetComponent<GuiBagItem>();
            }
            else
            {
                bagitems[i] = NGUITools.AddChild(ItemParent.gameObject, bagTransform.gameObject).GetComponent<GuiBagItem>();
            }
            bagitems[i].gameObject.SetActive(true);
        }

		// The grid is laid out after the slots are activated. repositionNow then asks NGUI for
		// another layout pass once the slot contents are set.
		item_Grid.Reposition ();

        for (int i = 0; i < _num; i++)
        {
			bagitems[i].ShowAwdInfo(_valData[i]);
        }

        item_Grid.repositionNow = true;

        // Drops are cleared here so they are not counted again in a later result.
        _allDropItem.Clear();
        _numData.Clear();
    }
    /// <summary>
    /// Adds _num to the running total for _type. For example, "gld" 100 from the reward plus a 50
    /// gold drop gives 150.
    /// </summary>
    void combineItem(Dictionary<string, int> _numData, string _type, int _num)
    {
        if (!_numData.ContainsKey(_type))
        {
            _numData.Add(_type, _num);
        }
        else
        {
            _numData[_type] += _num;
        }
    }
    /// <summary>
    /// Fills the tower page's item slots from the first win_awd or lose_awd entry of difficulty
    /// index 1, whatever the current difficulty is. Children past the reward count are cleared with
    /// a null item. It needs at least as many children under TowerItemsParent as there are reward
    /// items.
    /// </summary>
    void setPvpAward(uint id,bool isWin)
    {
        Variant data = LoadConfigManager.svrLevelConfig.get_level_data(id);
        if (data == null)
        {
            return;
        }
        List<Variant> awd = new List<Variant>();
        Variant temp_data=new Variant();
        if (data.ContainsKey("diff_lvl"))
        {
            if (isWin)
            {
                temp_data = data["diff_lvl"][1]["win_awd"][0];
            }
            else
            {
                temp_data = data["diff_lvl"][1]["lose_awd"][0];
            }
            
        }
        if (temp_data != null && temp_data.ContainsKey("itm"))
        {
            awd = temp_data["itm"]._arr;
        }
        for (int i = 0; i < awd.Count; i++)
        {
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetValue(awd[i]["id"]._int);
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetItemNum(awd[i]["cnt"]._int, 0);
        }
        for (int i = awd.Count; i < TowerItemsParent.childCount; i++)
        {
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetValue((BagItem)null);
        }

    }

    /// <summary>
    /// Fills the tower page's slots from the level's fin_awd item list, whatever the outcome.
    /// Leftover children are cleared as in setPvpAward.
    /// </summary>
    void setToweAward(uint id)
    {
        Variant data = LoadConfigManager.svrLevelConfig.get_level_data(id);
        if (data == null)
        {
            return;
        }
        
        List<Variant> awd = new List<Variant>();
        Variant temp_data = new Variant();
        if (data.ContainsKey("fin_awd"))
        {
            temp_data = data["fin_awd"]["itm"];
        }
        if (temp_data != null)
        {
            awd = temp_data._arr;
        }
        for (int i = 0; i < awd.Count; i++)
        {
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetValue(awd[i]["id"]._int);
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetItemNum(awd[i]["cnt"]._int, 0);
        }
        for (int i = awd.Count; i < TowerItemsParent.childCount; i++)
        {
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetValue((BagItem)null);
        }
    }

    /// <summary>
    /// Stars whose name number N (from "starN") is at least count get the 星星 sprite, and the others
    /// get 星星灰. With star0 to star2, count 1 gives star0 the 星星灰 sprite, count 0 gives every star
    /// 星星, and count 3 gives every star 星星灰.
    /// </summary>
    void SetStar(int count)
    {
        // The stars are set while the result is still hidden (it is shown after): inactive ones too.
        UISprite[] allSps = starParent.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < allSps.Length; i++)
        {
            int starNum = allSps[i].name.Replace("star", string.Empty).ToInt();
            if (starNum >= count)
            {
                allSps[i].spriteName = "星星";
            }
            else
            {
                allSps[i].spriteName = "星星灰";
            }
        }
    }

    public void UpdateInfo()
    {
    }

    /// <summary>
    /// Plays the UI click sound and leaves the level. Both countdowns in Update also call it.
    /// </summary>
    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        GameDataManager.levelData.OutLevel();   
    }

    /// <summary>
    /// Looks up the next tower level from the copy map and compares the player's level with the
    /// "min" of its first difficulty's first attchk entry. Only when the requirement is met does it
    /// set TONext, clear isdead and fire "onNextLvl". OutLevel runs in either case.
    /// </summary>
    public void OnClickNextTower()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);

        Variant towerData = GUIManager.pad_CopyMap.Get_towerLvlData();
        Variant lvl_data = LoadConfigManager.svrLevelConfig.get_level_data(towerData["tpid"]._uint);

        bool flag = false;
        if (lvl_data != null)
        {
            int level_min = lvl_data["diff_lvl"]._arr[0]["attchk"][0]["min"]._int;
            if (PlayerManager.characterInfo.level >= level_min)
            {
                flag = true;
            }
        }
        if (flag)
        {
            SetToNext(true);
            GUIManager.CopyEndPanel.isdead = false;
            GUIManager.CopyGuidePanel.loseCallback("onNextLvl", null);
        }
        GameDataManager.levelData.OutLevel();
    }

    /// <summary>
    /// True only when the tower page was opened as a tower level and a move to the next level has
    /// been approved.
    /// </summary>
    public bool LeaveTo()
    { 
        if (IsTower)
        {
            if (TONext == false)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The fail code only matters when showing: 1 picks the fixed-text tower failure page and 2
    /// picks the simple failure flow. Those helpers call ShowPad(true) with the default code 0, so
    /// they do not loop back here.
    /// </summary>
    public override void ShowPad(bool isShow,int fail =0 )
    {
        base.ShowPad(isShow);        
        if(isShow)
        {
            if(fail == 1)
                showfail();

            if(fail ==2)
                showfail2();
        }
    }
    
    /// <summary>
    /// Tower-page failure with no rewards and the fixed failure text. Auto-exit comes after 15
    /// seconds.
    /// </summary>
    public void showfail()
    {
        IsTower = true;
        TowerPage.SetActive(true);
        ShowPad(true);
        _remainTime = NetSocket.Connection.cur_server_tm / 1000 + 15;
        TowerItemsParent.gameObject.SetActive(false);
        TowerlevelBtn.transform.localPosition = new Vector3(20, -106, 0);
        TowerlevelBtn.SetActive(true);
        TowerToNextBtn.SetActive(false);
        TowerItemsParent.gameObject.SetActive(false);
        failLabel.gameObject.SetActive(true);
        failLabel.text = "전투력이 낮아 던전 클리어를 실패하셨습니다, 전투력을 올려 재도전하세요!";
        WinOrLose.spriteName = "失败";
        bgname.SetActive(false);
    }

    public void showfail2()
    {
        SetSimpleWinOrLose(false);
    }
    #region zudui
    /// <summary>
    /// Resets the bonus slider and time label, then collects every teammate except the local
    /// character. All player items are cleared before the first ones are filled in order, so
    /// leftover items from an earlier, larger team stay empty. There must be no more other
    /// teammates than TeamPlayerItems entries.
    /// </summary>
    void initTeamMsg()
    {
        addSlider.value = 0.0f;
        utilityTiem.text = "클리어시간： 00:00:00";

        //除了自己之外的其他组队玩家
        _teamData = new List<team_teammate>();
        for (int i = 0; i < GameDataManager.teamData.TeamPlayNum(); i++)
        {
            team_teammate tdata = GameDataManager.teamData.teamdata[i];
            if (tdata.cid != PlayerManager.characterInfo.cid)
            {
                _teamData.Add(tdata);
            }
        }

        //hide other player msg
        for (int i = 0; i < TeamPlayerItems.Length; i++)
        {
            TeamPlayerItems[i].SetPlayerData(null);
        }

        if (_teamData != null)
        {
            //show other player msg
            for (int i = 0; i < _teamData.Count; i++)
            {
                TeamPlayerItems[i].SetPlayerData(_teamData[i]);
            }
        }

    }

    void SetEndMsg()
    {
        plyLv.text = "Lv " + PlayerManager.characterInfo.level;
        // The float cast avoids integer division. For example, 300 exp out of 1200 gives 0.25.
        plyExpSlider.value = (float)PlayerManager.characterInfo.exp / PlayerManager.characterInfo.max_exp_;
    }

    /// <summary>
    /// Team-page version of ResetUITween: it rewinds the star tweens under TeamStarParent and plays
    /// them forward.
    /// </summary>
    void ResetTeamUITween()
    {
        var tweenScales = TeamStarParent.GetComponentsInChildren<TweenScale>();
        var tweenPosition = TeamStarParent.GetComponentsInChildren<TweenPosition>();

        for (var count = 0; count < tweenScales.Length; count++)
        {
            tweenScales[count].ResetToBeginning();
            tweenPosition[count].ResetToBeginning();
        }

        TeamStarsPlayTween.Play(true);
    }

    /// <summary>
    /// Same reward merge as setAward, but for the team grid. It also writes the clear time, or a
    /// failure text on a loss.
    /// </summary>
    void setTeamAward(bool isWin)
    {
        Variant data = GameDataManager.levelData.get_curr_lvl_conf();
        if (data == null)
        {
            return;
        }
        uint level = GameDataManager.levelData.current_diff;
        Variant lvlDiffData = data["diff_lvl"][level];

        Variant temp_data = null;
        if (lvlDiffData.ContainsKey("score_awd_tm"))
        {
            TeamStarParent.SetActive(true);
            List<Variant> awd_score = lvlDiffData["score_awd_tm"]._arr;
            awd_score.Sort(delegate (Variant small, Variant big)
            {
                return small["tm"]._int - big["tm"]._int;
            });
            // Elapsed seconds since level start, computed the same way as in setAward.
            double end_tm = NetSocket.Connection.cur_server_tm / 1000 - (GameDataManager.levelData._cur_level.end_tm - (int)data["tm"] * 60);

            if (isWin)
            {
                utilityTiem.text = "클리어시간：" + UIUtility.get_time((uint)end_tm, true);
            }
            else
            {
                utilityTiem.text = "클리어실패";
            }

            for (int i = 0; i < awd_score.Count; i++)
            {
                int star_time = (int)awd_score[i]["tm"];
                if (end_tm <= star_time)
                {
                    // On a win the win_awd step below sets the stars anyway, so the time-based
                    // star is set only when that step will not run.
                    if (!isWin || !lvlDiffData.ContainsKey("win_awd"))
                    {
                        SetTeamStar(i);
                    }
                    temp_data = awd_score[i];
                    break;
                }
            }

        }
        else
        {
            TeamStarParent.SetActive(false);
        }

        if (isWin)
        {
            if (lvlDiffData.ContainsKey("win_awd"))
            {
                List<Variant> awd = lvlDiffData["win_awd"]._arr;
                SetTeamStar(0);
                temp_data = awd[0];
            }
        }
        else
        {
            if (lvlDiffData.ContainsKey("lose_awd"))
            {
                List<Variant> awd = lvlDiffData["lose_awd"]._arr;
                temp_data = awd[0];
            }
            // On a loss the stars are set to 3 even when there is no lose_awd, unlike setAward.
            SetTeamStar(3);
        }
        Dictionary<string, int> _numData = new Dictionary<string, int>();
        List<Variant> _valData = new List<Variant>();
        #region award
        if (temp_data != null)
        {
            if (temp_data.ContainsKey("exp"))
                combineItem(_numData, "exp", temp_data["exp"]._int);
            if (temp_data.ContainsKey("gld"))
                combineItem(_numData, "gld", temp_data["gld"]._int);
            if (temp_data.ContainsKey("itm"))
            {
                string temitem = temp_data["itm"][0]["id"]._int.ToString();
                combineItem(_numData, "itm+" + temitem, temp_data["itm"][0]["cnt"]._int);
            }
        }
        for (int j = 0; j < _allDropItem.Count; j++)
        {
            dropItem _dropItem = _allDropItem[j];
            if (_dropItem.gold != null && _dropItem.gold.gold > 0)
            {
                combineItem(_numData, "gld", (int)_dropItem.gold.gold);
            }
            else if (_dropItem.itm != null)
            {
                string _temitem = _dropItem.itm.id.ToString();
                combineItem(_numData, "itm+" + _temitem, (int)_dropItem.itm.cnt);
            }
            else if (_dropItem.eqp != null)
            {
                string _temitem = _dropItem.eqp.id.ToString();
                combineItem(_numData, "eqp+" + _temitem + "+flvl", 1);
            }
        }

        foreach (KeyValuePair<string, int> item in _numData)
        {
            string[] _arr = item.Key.Split('+');
            switch (_arr[0])
            {
                case "exp":
                    _valData.Add(APP.createGroup("exp", item.Value));
                    break;
                case "gld":
                    _valData.Add(APP.createGroup("gld", item.Value));
                    break;
                case "itm":
                    _valData.Add(APP.createGroup(
                        "tpid", _arr[1].ToUint(),
                        "cnt", item.Value));
                    break;
                case "eqp":
                    _valData.Add(APP.createGroup(
                        "tpid", _arr[1].ToUint(),
                        "cnt", item.Value));
                    break;
            }
        }

        #endregion

        // Reuses the shared item_Grid field for the team grid.
        item_Grid = TeamItemParent.GetComponent<UIGrid>();
        for (int i = 0; i < TeamItemParent.transform.childCount; i++)
        {
            TeamItemParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        int _num = _valData.Count;
        Teambagitems = new GuiBagItem[_num];
        var bagTransform = GuiBagItemTools.instance.guiBagItem.transform;
        for (int i = 0; i < _num; i++)
        {
            if (i < TeamItemParent.transform.childCount)
            {
                Teambagitems[i] = TeamItemParent.transform.GetChild(i).GetComponent<GuiBagItem>();
            }
            else
            {
                Teambagitems[i] = NGUITools.AddChild(TeamItemParent.gameObject, bagTransform.gameObject).GetComponent<GuiBagItem>();
            }
            Teambagitems[i].gameObject.SetActive(true);
        }

        item_Grid.Reposition();

        for (int i = 0; i < _num; i++)
        {
            Teambagitems[i].ShowAwdInfo(_valData[i]);
        }

        item_Grid.repositionNow = true;

        _allDropItem.Clear();
        _numData.Clear();

    }

    /// <summary>
    /// Only active star sprites are found here. Each one that gets the 星星 sprite also adds 0.2 to
    /// the bonus slider, so with star0 to star4 active, count 2 adds 0.6.
    /// </summary>
    void SetTeamStar(int count)
    {
        UISprite[] allSps = TeamStarParent.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < allSps.Length; i++)
        {
            int starNum = allSps[i].name.Replace("star", string.Empty).ToInt();
            if (starNum >= count)
            {
                allSps[i].spriteName = "星星";
                SetAddStarSlid(true);
            }
            else
            {
                allSps[i].spriteName = "星星灰";
            }
        }
    }

    /// <summary>
    /// A win adds one 0.2 step. A loss clears the slider.
    /// </summary>
    void SetAddStarSlid(bool iswin)
    {
        if(iswin)
        {
            addSlider.value += 0.2f;
        }
        else
        {
            addSlider.value = 0;
        }
    }

    List<team_teammate> _teamData;
    int _friendCount = 0;
    int _menpeiFriendCount = 0;
    bool _isAddFrdCount = false;
    bool _isAddMenPeiCount = false;
    /// <summary>
    /// Counts teammates who are in buddy list 1, and grants the bonus of +0.2 slider and +10 exp
    /// once there are more than one. The count keeps adding across calls until OnDisable resets it,
    /// and the flag stops any further calls after the bonus.
    /// </summary>
    public void UpdateFriendMsg()
    {
        if(_isAddFrdCount == true)
        {
            return;
        }
        if (_teamData != null)
        {
            for (int i = 0; i < _teamData.Count; i++)
            {
                if (GameDataManager.buddyData.isBuddyInList(1, _teamData[i].cid))
                {
                    _friendCount++;
                }
            }
            
            if (_friendCount > 1)
            {
                addSlider.value = addSlider.value + 0.2f;
                _addExp += 10;
                _isAddFrdCount = true;
            }
        }
    }

    public void UpdateMenpeiMsg()
    {
        if (_isAddMenPeiCount == true)
        {
            return;
        }
        // The clan bonus is checked only when the player has a clan id above 0 and a non-empty
        // clan name.
        if ((PlayerManager.characterInfo.clanid > 0) && (PlayerManager.characterInfo.clanname != string.Empty))//自己也有帮会
        {
            if (_teamData != null)
            {
                for (int i = 0; i < _teamData.Count; i++)
                {
                    if (GameDataManager.clanData.isClanPly(_teamData[i].cid))
                    {
                        _menpeiFriendCount++;
                    }
                }

                // Same threshold as the friend bonus: at least two clan teammates grant +0.2
                // slider and +10 exp, once.
                if (_menpeiFriendCount > 1)
                {
                    addSlider.value = addSlider.value + 0.2f;
                    _addExp += 10;
                    _isAddMenPeiCount = true;
                }
            }
        }
    }

    /// <summary>
    /// Called once when the team page opens, then about every second from Update while team mode is
    /// on.
    /// </summary>
    public void SetButtonState()
    {
        if (TeamPlayerItems != null)
        {
            for (int i = 0; i < TeamPlayerItems.Length; i++)
            {
                TeamPlayerItems[i].SetButtonFriend();
                TeamPlayerItems[i].SetButtonMenPai();
            }
        }
    }

    public void SetInviteAdd(s2c_ply_msg msg)
    {
        // The clan name is wrapped in NGUI green colour markup. Confirming runs _yesAdd, and
        // cancelling has no callback.
        UIToolTipManager.Instance.ShowDialogTip(msg.name + "[00ff00]" + msg.clan_name + "[-] 길드초대를 수락하시겠습니까?", _yesAdd, null, false, "확인", "취소");
    }

    void _yesAdd()
    {
        GameDataManager.clanData.agreeInvite_add_clan();
    }
    #endregion
}
