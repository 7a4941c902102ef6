/*
 * Turns the server's open-activity list into a sorted list of kf_info entries and drives the
 * activity panels from the player's current selection. RefreshActivityInfo keeps the selection
 * (mode, type, id) in fields; OnGetAwdInfo and the "firstModTileFin" event later re-run the panel
 * for that same selection without passing it again. UI clicks come back through _onEvtBack and
 * evtCallBack, which pass requests on to the GameDataManager data objects. Refresh paths store
 * red-dot counts in ChargeBackRedTips and then ask MainGUIPanel, when it exists, to redraw its
 * reminders. Panels are filled either through named Lua functions or, when isCbAct is set,
 * straight through CbPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Cross;

public class act_tm_str
{
    public long act_startm;
    public long act_endtm;
    public string act_tm;
}

/// <summary>
/// One entry of the list built by _fomatKfActConf: type and id come from the open-activity entry,
/// act_start and act_over are the set_time_str values divided by 1000, and cltm, optm and sort come
/// from the same entry.
/// </summary>
public class kf_info
{
    public string type = string.Empty;
    public int id = 0;
    /// <summary>
    /// Defaults to true, and nothing in this class changes it.
    /// </summary>
    public bool isOpen = true;
    public long act_over = 0;
    public long act_start = 0;
    public int cltm;
    public int optm;
    public int sort;
}

public class LGUINewKfActivityData
{
    /// <summary>
    /// Red-dot counters with one slot per panel section: 0 counts mode-9 buy buttons in state 1 (0
    /// to 4), 1 and 4 count cards with st 1 for idx 0 and idx 2, 2 is taken from the first idx-1
    /// card only, 3 is the up-level invest flag, and 5 is the set by setTzBtnState.
    /// </summary>
    public int[] ChargeBackRedTips = new int[6];
    /// <summary>
    /// 1 * 1000 * 60 * 60 * 24 = 86,400,000, a day counted in the same millisecond units as
    /// cur_server_tm.
    /// </summary>
    protected long _oneDay = 1 * 1000 * 60 * 60 * 24;
    protected List<kf_info> _activityConfArr;
    /// <summary>
    /// The first read builds the list through _fomatKfActConf and caches it, because that method
    /// always leaves _activityConfArr non-null. Later reads return the cached list until something
    /// calls _fomatKfActConf again.
    /// </summary>
    public List<kf_info> activityConfArr
    {
        get
        {
            if(_activityConfArr == null)
            {
                return _fomatKfActConf();
            }
            return _activityConfArr;
        }
    }
    /// <summary>
    /// Makes the cardData.initTZAwd call happen once per instance, on the first build of the list.
    /// </summary>
    private bool _isFirstOpen = true;
    /// <summary>
    /// Rebuilds the activity list on every call, replacing the cached list, and returns it. An
    /// entry is kept only if the server general config has it, or its type is TYPE_SHOPPING.
    /// Entries with sort 4 pass only for one camp/id pair. The result is ordered by sort, lowest
    /// first.
    /// </summary>
    public List<kf_info> _fomatKfActConf()
    {
        if(_isFirstOpen)
        {
            _isFirstOpen = false;
            // This runs before any early return, so the first call always triggers it, even when
            // the server list is empty.
            GameDataManager.cardData.initTZAwd();
        }
        
        // The cached list is replaced before the null check, so a missing server list still leaves
        // an empty list in the cache, not null.
        _activityConfArr = new List<kf_info>();

        Variant favConf = GameDataManager.newActivityData.getOpenKFActCliConf();
        if(favConf == null) { return _activityConfArr;}
        
        kf_info lact = null;
        Variant conf;
        Variant szt_kc;
        long servertm = NetSocket.Connection.cur_server_tm;
        // Each element of favConf is read as an object holding type, id, sort and a tmchk array.
        for(int i = 0; i < favConf._arr.Count; ++i)
        {
            Variant f = favConf._arr[i];
            lact = new kf_info();
            lact.type = f["type"]._str;
            lact.id = f["id"]._int;
            conf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(lact.type, lact.id);
            // A shopping activity with no general config stays in the list; its act_start and
            // act_over remain 0 because no time data is built for it.
            if(conf == null && lact.type != GameDataManager.newActivityData.TYPE_SHOPPING) { continue;}
            
            // Cleared each pass so that time data from the previous entry never carries over to
            // this one.
            szt_kc = null;
            if(conf != null)
            {
                szt_kc = GameDataManager.activityData.set_time_str(f);
            }
            else if(lact != null)
            {
                szt_kc = null;
            }

            if(szt_kc != null)
            {
                // Integer division truncates: a raw act_over of 90,500 becomes 90.
                lact.act_over   = szt_kc["act_over"]._int64  / 1000;
                lact.act_start  = szt_kc["act_start"]._int64  / 1000;
            }
            // Only the first tmchk element is read, so the entry must have at least one.
            lact.cltm = f["tmchk"][0]["cltm"]._int;
            lact.optm = f["tmchk"][0]["optm"]._int;

            lact.sort = f["sort"]._int;
            // Entries with sort 4 are kept only when camp 1 goes with id 16 or camp 2 goes with id
            // 17; any other sort-4 entry is dropped. Entries with any other sort value are always
            // kept.
            if(lact.sort == 4)
            {
                if(PlayerManager.characterInfo.camp == 1
                    && lact.id == 16)
                {
                    _activityConfArr.Add(lact);
                }
                else if(PlayerManager.characterInfo.camp == 2
                    && lact.id == 17)
                {
                    _activityConfArr.Add(lact);
                }
            }
            else
            {
                _activityConfArr.Add(lact);
            }
        }
        // List.Sort is not stable, so entries with equal sort values may end up in any order
        // relative to each other.
        _activityConfArr.Sort((a, b)=>{
            return a.sort.CompareTo(b.sort);
        });
        return _activityConfArr;
    }
    public long getServerTime()
    {
        // Turns the millisecond server clock into whole seconds, e.g. 125,900 becomes 125.
        return NetSocket.Connection.cur_server_tm / 1000;
    }
    /// <summary>
    /// With isNeedYear the stamp is turned into a DateTime and formatted by UIUtility. Without it,
    /// TimerManager.get_time_ydms formats the raw stamp, with false as its second argument.
    /// </summary>
    public string TimeStampToTime(uint timeStamp, bool isNeedYear)
    {
        if (isNeedYear)
        {
            DateTime converDate = APP.Instance.timer.ConvertIntDateTime(timeStamp);
            return UIUtility.strGetFormatTime(converDate);
        }
        return TimerManager.get_time_ydms(timeStamp, false);
    }
    public string _curSelectActType = string.Empty;

    /// <summary>
    /// Forwards all of its arguments unchanged to RefreshActivityInfo.
    /// </summary>
    public void SendTitleMessage(uint mode, string type, int id, int CurrentIndex = -1, bool isCbAct = false)
    {
        RefreshActivityInfo(mode, type, id, CurrentIndex, isCbAct);
    }

    public void GotoPos(int mapid, int x, int y)
    {
        AImgr.goto_map((uint)mapid, (uint)x, (uint)y);

        // Set after goto_map is called. It replaces any earlier LoadOverAct, so only the most
        // recent GotoPos target gets the autokillmon call.
        SystemManager.Loading.LoadOverAct = () =>
        {
            GUIManager.CopyGuidePanel.autokillmon((uint)mapid, (uint)x, (uint)y);
        };
    }
    
    /// <summary>
    /// The selected mode picks which branch of RefreshActivityInfo and OnGetAwdInfo runs; 0 means
    /// nothing has been selected yet.
    /// </summary>
    public uint _curSelectActMode = 0;
    public int _curSelectActId = 0;
    /// <summary>
    /// Index of the chosen mode-9 gift tier. Set by the "buyShopAct" event and read when mode 9
    /// refreshes.
    /// </summary>
    public uint _awdInfoIdx = 0;
    /// <summary>
    /// With no arguments, re-renders the last stored selection. Each mode block is a separate if,
    /// but only one mode can match at a time, so at most one block runs per call.
    /// </summary>
    public void RefreshActivityInfo(uint mode = 0, string type = "", int id = 0, int currentIndex = -1, bool isCbAct = false)
    {
        // The selection is stored only when mode, id and type are all given. A partial call, e.g.
        // mode 3 with id 0, keeps the old selection and refreshes that instead.
        if(mode != 0 && id != 0 && !ExtensionMethods.IsNullOrEmpty(type))
        {
            _curSelectActMode = mode;
            _curSelectActType = type;
            _curSelectActId = id;
        }
        
        if (_curSelectActMode == 1 || _curSelectActMode == 2)
        {
            GameDataManager.newActivityData.flush_normal_act((uint)_curSelectActId);
        }
        if (_curSelectActMode == 3)
        {
            // Rank activities go to different panels by id: 11 to the festival content with 5, 6
            // and 7 to InitDayContent23 with 1, 5 to InitDayContent23 with 2, and any other id to
            // the Lua InitDayContent.
            if (_curSelectActType == GameDataManager.newActivityData.TYPE_RANKACT)
            {
                third_mode tmode = GameDataManager.newActivityData.GetRankInfo(_curSelectActId);
                if (tmode != null)
                {
                    if (_curSelectActId == 11)
                    {
                        GUIManager.CbPanel.InitFestivalContent(null, null, null, 5, tmode);
                    }
                    else if (_curSelectActId == 6 || _curSelectActId == 7)
                    {
                        GUIManager.CbPanel.InitDayContent23(tmode, 1);
                    }
                    else if (_curSelectActId == 5)
                    {
                        GUIManager.CbPanel.InitDayContent23(tmode, 2);
                    }
                    else
                    {
                        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitDayContent", tmode);
                    }
                }
            }
            else if (_curSelectActType == GameDataManager.newActivityData.TYPE_YBACT)
            {
                ybract yb = GameDataManager.newActivityData.GetYbRankInfo(_curSelectActId);
                if (yb != null)
                {
                    LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitDayContent", yb);
                }
            }
        }

        if(_curSelectActMode == 4)
        {
            third_mode tmode = GameDataManager.newActivityData.GetRankInfo(_curSelectActId);
            if(tmode != null)
            {
                LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitDayContent", tmode);
            }
        }
        
        // Mode 9 fills the gift panel for tier _awdInfoIdx, then sets the red marks for tiers 0 to
        // 3.
        if(_curSelectActMode == 9)
        {
            Variant award = getAllNineModAwd((uint)_curSelectActId);
            int btnstate = GameDataManager.newActivityData.getBuyBtnState(_awdInfoIdx, (uint)_curSelectActId);
            List<int> items = new List<int>();

            // Flattens the tier's drop list into tpid/count pairs; two items become [tpid1, cnt1,
            // tpid2, cnt2].
            for(int i = 0; i < award._arr[(int)_awdInfoIdx].Length; ++i)
            {
                items.Add(award._arr[(int)_awdInfoIdx]._arr[i]["tpid"]._int);
                items.Add(award._arr[(int)_awdInfoIdx]._arr[i]["cnt"]._int);
            }

            LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent1", items, btnstate);

            int buyBtn0 = GameDataManager.newActivityData.getBuyBtnState(0, (uint)_curSelectActId);
            int buyBtn1 = GameDataManager.newActivityData.getBuyBtnState(1, (uint)_curSelectActId);
            int buyBtn2 = GameDataManager.newActivityData.getBuyBtnState(2, (uint)_curSelectActId);
            int buyBtn3 = GameDataManager.newActivityData.getBuyBtnState(3, (uint)_curSelectActId);

            LuaBindingManager.CallLuaFunction("Pad_NewServerActive.SetRedGift", buyBtn0, buyBtn1, buyBtn2, buyBtn3);

            // Counts the tiers whose button state is 1; states 1, 0, 1, 2 give 2.
            ChargeBackRedTips[0] = ((buyBtn0 == 1) ? 1 : 0)
                              + ((buyBtn1 == 1) ? 1 : 0)
                              + ((buyBtn2 == 1) ? 1 : 0)
                              + ((buyBtn3 == 1) ? 1 : 0);
            if(GUIManager.MainGUIPanel != null)
            {
                GUIManager.MainGUIPanel.ShowUIRemind();
            }
        }

        // Mode 100 shows the time left on the activity, then a red mark on tab 1 and the login-day
        // content. isCbAct sends all of this to CbPanel in place of the Lua panel.
        if (_curSelectActMode == 100)
        {
            Variant acTb = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId("awdact", _curSelectActId);
            Variant time_str = GameDataManager.activityData.set_time_str(acTb);
            long servertm;
            long actovertm;
            if (time_str != null)
            {
                servertm = NetSocket.Connection.cur_server_tm;
                if (time_str.ContainsKey("act_over"))
                {
                    // act_over is read here as a string and parsed, and the remaining milliseconds
                    // are divided by 1000 for display: "5000000" against server time 4,000,000
                    // gives 1000.
                    actovertm = long.Parse(time_str["act_over"]._str) - servertm;
                    if(!isCbAct)
                    {
                        LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetFestivalOverTime", 1, actovertm / 1000);
                    }
                    else
                    {
                        GUIManager.CbPanel.SetFestivalOverTime(1, (int)(actovertm / 1000));
                    }
                }
            }
            // The 7 is passed through to GetContinueLoginData unchanged. A null result is only
            // logged; the later steps skip the data but still clear the red mark.
            List<int> continueLoginData = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId, 7);
            if (continueLoginData == null)
            {
                Debug.LogError("-----" + _curSelectActId);
            }
            bool continueLoginFlag = false;
            // The flag turns true if any entry is 1: [0, 1, 2] sets the red mark, [0, 2, 2] clears
            // it.
            for (int i = 0; continueLoginData != null && i < continueLoginData.Count; i++)
            {
                if (continueLoginData[i] == 1)
                {
                    continueLoginFlag = true;
                }
            }

            if (continueLoginFlag)
            {
                if(!isCbAct)
                {
                    LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 1, 1);
                }
                else
                {
                    GUIManager.CbPanel.SetRedTable(1, 1);
                }
            }
            else
            {
                if(!isCbAct)
                {
                    LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 1, 0);
                }
                else
                {
                    GUIManager.CbPanel.SetRedTable(1, 0);
                }
            }

            if (continueLoginData != null)
            {
                if (!isCbAct)
                {
                    LuaBindingManager.CallLuaFunction("Pad_FestivalActive.InitFestivalContent", continueLoginData);
                }
                else
                {
                    GUIManager.CbPanel.InitFestivalContent(continueLoginData, null, null, currentIndex);
                }
            }
        }

        // Mode 101 first advances cdol_tm by the time passed on the server clock, then sets the
        // red mark on tab 2 and fills the content.
        if (_curSelectActMode == 101)
        {
            List<int> continueLoginData = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId, 7);
            // Adds whole seconds since serverTime to the old value: cdol_tm_old 100, server clock
            // 70,000 and serverTime 10,000 give 160.
            PlayerManager.characterInfo.cdol_tm = PlayerManager.characterInfo.cdol_tm_old +
                (uint)((NetSocket.Connection.cur_server_tm - PlayerManager.characterInfo.serverTime) / 1000);
            bool continueLoginFlag = false;
            for (int i = 0; i < continueLoginData.Count; i++)
            {
                if (continueLoginData[i] == 1)
                {
                    continueLoginFlag = true;
                }
            }

            if (continueLoginFlag)
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 2, 1);
            }
            else
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 2, 0);
            }
            LuaBindingManager.CallLuaFunction("Pad_FestivalActive.InitFestivalContent", continueLoginData);
        }

        // Same as mode 100 but always goes to the Lua panel and uses tab 7 for both the timer and
        // the red mark.
        if (_curSelectActMode == 102)
        {
            Variant acTb = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId("awdact", _curSelectActId);
            Variant time_str = GameDataManager.activityData.set_time_str(acTb);
            long servertm;
            long actovertm;
            if (time_str != null)
            {
                servertm = NetSocket.Connection.cur_server_tm;
                if (time_str.ContainsKey("act_over"))
                {
                    actovertm = long.Parse(time_str["act_over"]._str) - servertm;
                    LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetFestivalOverTime", 7, actovertm / 1000);
                }
            }
            List<int> continueLoginData = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId, 7);
            bool continueLoginFlag = false;
            for (int i = 0; i < continueLoginData.Count; i++)
            {
                if (continueLoginData[i] == 1)
                {
                    continueLoginFlag = true;
                }
            }

            if (continueLoginFlag)
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 7, 1);
            }
            else
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 7, 0);
            }
            LuaBindingManager.CallLuaFunction("Pad_FestivalActive.InitFestivalContent", continueLoginData);
        }

        // Mode 103 does not build data here; it sends an "onRadio" event with data 12 to cardData,
        // and because 12 is not 1 no chess message is sent.
        if(_curSelectActMode == 103)
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 12);
        }
    }

    /// <summary>
    /// Called once a reward has been claimed. It re-renders the stored selection with no arguments,
    /// so the selection fields must still hold the activity that was claimed.
    /// </summary>
    public void OnGetAwdInfo()
    {
        // The success popup is turned off and the stored item text is cleared before the panels
        // are refreshed.
        GUIManager.GetItmSuccessPanel.needshow = false;
        ItemsStr = string.Empty;
        // The info is fetched for every mode but is only passed on for modes 1 and 2.
        awdacts info = GameDataManager.newActivityData.GetAwdActInfo((uint)_curSelectActId);
        if (_curSelectActMode == 1)
        {
            GameDataManager.newActivityData._refershFirMode(info, _curSelectActType, _curSelectActId);
        }
        else if (_curSelectActMode == 2)
        {
            GameDataManager.newActivityData._refreshSecMode(info, _curSelectActType, _curSelectActId);
        }
        else if (_curSelectActMode == 3)
        {
            RefreshActivityInfo();
        }
        else if(_curSelectActMode == 9)
        {

        }
        else if (_curSelectActMode == 100)
        {
            // Modes 100 to 102 repeat only the red-mark and content steps of RefreshActivityInfo,
            // without the timer and without the cdol_tm update.
            List<int> continueLoginData = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId, 7);
            bool continueLoginFlag = false;
            for (int i = 0; i < continueLoginData.Count; i++)
            {
                if (continueLoginData[i] == 1)
                {
                    continueLoginFlag = true;
                }
            }

            if (continueLoginFlag)
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 1, 1);
            }
            else
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 1, 0);
            }
            LuaBindingManager.CallLuaFunction("Pad_FestivalActive.InitFestivalContent", continueLoginData);
        }
        else if (_curSelectActMode == 101)
        {
            List<int> continueLoginData = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId, 7);
            bool continueLoginFlag = false;
            for (int i = 0; i < continueLoginData.Count; i++)
            {
                if (continueLoginData[i] == 1)
                {
                    continueLoginFlag = true;
                }
            }

            if (continueLoginFlag)
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 2, 1);
            }
            else
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 2, 0);
            }
            LuaBindingManager.CallLuaFunction("Pad_FestivalActive.InitFestivalContent", continueLoginData);
        }
        else if (_curSelectActMode == 102)
        {
            List<int> continueLoginData = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId, 7);
            bool continueLoginFlag = false;
            for (int i = 0; i < continueLoginData.Count; i++)
            {
                if (continueLoginData[i] == 1)
                {
                    continueLoginFlag = true;
                }
            }

            if (continueLoginFlag)
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 7, 1);
            }
            else
            {
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 7, 0);
            }
            LuaBindingManager.CallLuaFunction("Pad_FestivalActive.InitFestivalContent", continueLoginData);
        }
        else{
            // Any mode not matched above, modes 4 and 103 included, refreshes fully through
            // RefreshActivityInfo.
            RefreshActivityInfo();
        }
    }

    /// <summary>
    /// Item text kept between calls; _setItemStr sets it and OnGetAwdInfo clears it.
    /// </summary>
    string ItemsStr = string.Empty;
    public void _setItemStr(string itemStr)
    {
        ItemsStr = itemStr;
    }

    public string GetItemStr()
    {
        return ItemsStr;
    }

    /// <summary>
    /// Handles string events from the panel by type. Several types, such as "radio", "onClose" and
    /// "spreeRadio", have no action.
    /// </summary>
    public void _onEvtBack(string type, string par)
    {
        if (type == "radio") { }
        else if (type == "clkGetLvlAwd")
        {
            _getAwdActAwd(par);
        }
        else if (type == "getAwd")
        {
            GameDataManager.newActivityData.get_normal_act_awds();
        }
        else if (type == "clkGetRankAwd")
        {
            first_mode mode = new first_mode();
            // par must be "actid,awdid", e.g. "5,2" gives actid 5 and awdid 2; a part that is not
            // a number makes Convert.ToUInt32 throw.
            mode.actid = Convert.ToUInt32(par.split(",")[0]);
            mode.awdid = Convert.ToUInt32(par.split(",")[1]);
            GameDataManager.newActivityData._getRankAwd(mode);
        }
        else if (type == "clkGetRankAwdyb")
        {
            first_mode mode = new first_mode();
            mode.actid = Convert.ToUInt32(par.split(",")[0]);
            mode.awdid = Convert.ToUInt32(par.split(",")[1]);
            GameDataManager.newActivityData._getRankAwdyb(mode);
        }
        else if (type == "getFirstRankAwd")
        {

        }
        else if (type == "onClose")
        {
        }
        else if (type == "firstModTileFin")
        {
            this.OnGetAwdInfo();
        }
        else if (type == "spreeRadio")
        {

        }
        else if (type == "buyShopAct")
        {
            // Stores the tier index for the next mode-9 refresh. A par that int.TryParse cannot
            // read leaves index 0.
            _awdInfoIdx = 0;
            int awdIdx = 0;
            int.TryParse(par, out awdIdx);
            _awdInfoIdx = (uint)awdIdx;
            TempShop tmpShop = new TempShop();
            tmpShop.buyType = "shop";
            // Opens the shop tooltip for a single unit of the tier's item, paid with gold
            // (usegold), with no NPC and no gift target.
            tmpShop.tpid = (uint)GameDataManager.newActivityData.getCurBuyTpid((int)_awdInfoIdx, (uint)_curSelectActId);
            tmpShop.npcid = 0;
            tmpShop.mktp = 1;
            tmpShop.buydata = null;
            tmpShop.gift_cid = -1;
            tmpShop.cnt = 1;
            tmpShop.usegold = true;
            UIToolTipManager.Instance.ToolTipShop.Show(tmpShop, true);
        }
        else if(type == "Active_Festival_Title")
        {
            _getAwdActAwd(par);
        }
    }

    /// <summary>
    /// Builds one drop-item list per shopping item, in ascending key order. Returns null when the
    /// shopping config is missing.
    /// </summary>
    protected Variant getAllNineModAwd(uint actid)
    {
        Variant award = new Variant();
        Variant conf = LoadConfigManager.svrGeneralConfig.GetShoppingActConf(actid);
        if (conf == null) { return null; }

        Variant itmconf;
        Variant items = new Variant();
        List<int> keys = new List<int>();

        int i;
        // The config's integer keys are copied out and sorted so that award order follows the
        // keys: keys 3, 1, 2 are read as 1, 2, 3.
        for (i = 0; i < conf["item"].IntKeys.Count; ++i)
        {
            keys.Add(conf["item"].IntKeys[i]);
        }
        keys.Sort();
        for (i = 0; i < keys.Count; ++i)
        {
            items.pushBack(conf["item"][keys[i]]);
        }

        foreach (Variant item in items._arr)
        {
            itmconf = LoadConfigManager.svrItemConfig.get_item_conf(item["tpid"]._uint);
            // An item with no config or no itempkg is skipped. Later award indexes then move up by
            // one and no longer match the item's key position.
            if (itmconf == null || !itmconf["conf"].ContainsKey("itempkg")) { continue; }
            // Only the first itempkg entry's dpid is used, and the drops are resolved for the
            // current character.
            award.pushBack(
                LoadConfigManager.clientGeneralConfig.GetGetDropItms(itmconf["conf"]["itempkg"][0]["dpid"]._int,
                    PlayerManager.characterInfo)
            );
        }
        return award;
    }

    /// <summary>
    /// Expects "actid,d,awdid", e.g. "12,3,7". Empty input or fewer than three parts is ignored
    /// without any message, and parts after the third are not read.
    /// </summary>
    protected void _getAwdActAwd(string data)
    {
        if (data.IsNullOrEmpty())
        {
            return;
        }
        string[] tmdata = data.split(",");
        if (tmdata.Length >= 3)
        {
            uint actid = Convert.ToUInt32(tmdata[0]);
            uint d = Convert.ToUInt32(tmdata[1]);
            uint awdid = Convert.ToUInt32(tmdata[2]);
            GameDataManager.newActivityData.get_normal_act_awds(actid, d, awdid);
        }
    }

    public void refreshFirModeInfo(List<first_mode> arr)
    {
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitDayContent", arr);
    }

    public void SetGetBtnEnable(int btnstate, int btnIndex = 0)
    {
        int[] strs = { btnstate, btnIndex };
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitDayContent", strs);
    }

    #region 角色功能中活动数据

    /// <summary>
    /// Confirm callback for the "buyWeek" dialog.
    /// </summary>
    void _sendWeekInvestMsg()
    {
        GameDataManager.playerFunData.SendWeekInvestMsg();
    }
    /// <summary>
    /// Handles investment and card events; data is an id, an index or an amount depending on type.
    /// Cases such as "clkpay" or "onClose" have no action.
    /// </summary>
    public void evtCallBack(string type, int data, int currentIndex = -1)
    {
        switch(type)
        {
            case "get":
            {
                GameDataManager.cardData.getAwardBytp((uint)data);
                break;
            }
            case "onRadio":
            {
                GameDataManager.cardData.onRadioClk(data, currentIndex);
                if(data == 1)
                {
                    GameDataManager.playerFunData.sendChessMsg(1);
                }
                break;
            }
            case "clkpay":
                break;
            case "buyWeek":
            {
                // The 100 matches the amount shown in the dialog text. Below that balance, the
                // shortage dialog opens instead.
                if (PlayerManager.characterInfo.yb >= 100)
                {
                    UIToolTipManager.Instance.ShowDialogTip("[ffff00]100다이아[-]를 사용하여" +
                                                            "7일 투자 하시겠습니까?",
                        _sendWeekInvestMsg, null, true, "확인", "취소");
                }
                else
                {
                    UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("ui_text", "noYB"),
                        GotoShop, null, false, "확인", "취소");
                }
                break;
            }
            case "getWeekAwd":
            {
                GameDataManager.playerFunData.GetWeekAward();
                break;
            }
            case "overTouziHelp":
                break;
            case "outTouziHelp":
                break;
            case "investYb":
            {
                // The balance is checked again here, so an amount confirmed through "askInvestYb"
                // is still refused if the balance has dropped since.
                if(PlayerManager.characterInfo.yb >= data)
                {
                    GameDataManager.playerFunData.SendUplvlInvestMsg((uint)data);
                }
                else
                {
                    UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("ui_text", "noYB"),
                        GotoShop, null, false, "확인", "취소");
                }
                break;
            }
            case "SltInvChg":
                break;
            case "getUplvlYb":
            {
                // data为下标
                if(data >= 0)
                {
                    // Negative indexes are never sent, because of the check above.
                    GameDataManager.playerFunData.GetUplvlInvestAward((uint)data);
                }
                break;
            }
            case "toBybShop":
                break;
            case "onClose":
                break;
            case "askInvestYb":
                {
                    // data is put into the dialog text as the amount. On confirm, "SltInvChg" runs
                    // first, and it has no action, then "investYb" runs with the same amount.
                    UIToolTipManager.Instance.ShowDialogTip(string.Format("[ffff00]{0}다이아[-]를 사용하여" +
                        "레벨업 투자 하시겠습니까？", data),
                        ()=>{
                            evtCallBack("SltInvChg", data);
                            evtCallBack("investYb", data);
                        }, null, false, "확인", "취소");
                }
                break;
        }
    }

    void GotoShop()
    {
        
    }

    /// <summary>
    /// A negative ind returns before any state is changed. Otherwise slot 5 is 1 only when state is
    /// exactly 1, and the Lua panel gets the raw ind and state.
    /// </summary>
    public void setTzBtnState(int ind, int state)
    {
        if(ind < 0) { return; }
        ChargeBackRedTips[5] = (state == 1) ? 1 : 0;
        if(GUIManager.MainGUIPanel != null)
        {
            GUIManager.MainGUIPanel.ShowUIRemind();
        }
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent6Msg", ind, state);
    }   

    public void SetBuyTzBtnState(bool state)
    {
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent6Msg1", state);
    }

    public void SetDay(uint d)
    {
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent6Msg2", d);
    }

    public void SetInvestInfo(int invest,int canInvest)
    {
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent4Msg1", invest, canInvest);
    }

    /// <summary>
    /// Slot 3 becomes 1 when the player has invested (inverstnum &gt; 0) and any entry has bndyb
    /// above 0 and a level the player has reached: at level 40, entries for levels 30 (bndyb 50)
    /// and 50 give 1.
    /// </summary>
    public void setUpLvlAwdList(List<msg_noretbndyb> infos, uint inverstnum)
    {
        ChargeBackRedTips[3] = 0;
        for(int i = 0; i < infos.Count; ++i)
        {
            if(inverstnum > 0 && infos[i].bndyb > 0
                && PlayerManager.characterInfo != null
                && PlayerManager.characterInfo.level >= infos[i].level)
            {
                ChargeBackRedTips[3] = 1;
            }
        }
        if(GUIManager.MainGUIPanel != null)
        {
            GUIManager.MainGUIPanel.ShowUIRemind();
        }
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent4Msg4", infos, inverstnum);
    }

    public void SetInvestNumber(List<int> numarr)
    {
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent4Msg3", numarr);
    }

    public void SetBuySjTzBtnState(bool state)
    {
        LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent4Msg2", state);
    }

    public void hideRadio(uint idx)
    {
        
    }

    /// <summary>
    /// Turns server card records into display cards for panel section idx, then updates the red-dot
    /// slot and panel for that idx. ShowUIRemind runs at the end even for an idx the switch does
    /// not handle.
    /// </summary>
    public void _setShowData(List<msg_cards> datas, int idx, int currentIndex = -1)
    {
        List<msg_cards> arr = new List<msg_cards>();
        msg_cards card = null;
        for (int i = 0; i < datas.Count; i++)
        {
            msg_cards obj = datas[i];
            card = new msg_cards();
            // A null record still adds a card with st 0, so the output always has as many cards as
            // datas.
            if (obj != null)
            {
                // btn_state on the output card is 1 when the record holds any cards, and 0 when it
                // holds none.
                if (obj.cards.Count > 0)
                {
                    card.btn_state = 1;
                }
                else
                {
                    card.btn_state = 0;
                }
                // When cardConf is null, the award list is an empty list, not null, and the
                // missing type is logged.
                msg_tpawds cardConf = GameDataManager.cardData.get_tpawd(obj.tp);
                if (cardConf != null)
                {
                    card.awd = cardConf.itm;
                }
                else
                {
                    card.awd = new List<msg_itm>();
                    DebugTrace.Log("cardConf = null   obj.tp == " + obj.tp + "   i  " + i + "  idx  " + idx);
                }
                card.num = obj.funcpar;
                card.tp = obj.tp;
                card.cards = obj.cards;
                card.lasttm = GameDataManager.cardData.GetActTimeStr(obj);

                int state = 2;

                if (obj.btn_state == 1)
                {
                    state = 0;
                }
                else if (obj.btn_state == -1)
                {
                    state = 1;
                }

                // For idx 0, st is 1 when cardData already holds cards of this type, and 0
                // otherwise.
                if (idx == 0)
                {
                    var tkys = GameDataManager.cardData.getCardsByTp(obj.tp);
                    card.st = 0;

                    if (tkys.Count > 0)
                    {
                        card.st = 1;
                    }
                }
                // For the idx values in this chain, st copies the record's btn_state. For idx
                // values outside 0 to 6 and 10 to 13, st keeps whatever msg_cards starts with.
                if (idx == 3)
                {
                    card.st = obj.btn_state;
                }
                else if (idx == 4)
                {
                    card.st = obj.btn_state;
                }
                else if (idx == 1)
                {
                    card.st = obj.btn_state;
                }
                else if (idx == 2)
                {
                    card.st = obj.btn_state;
                    // idx 2 replaces the time text set above with the getKfTimeStr2 form.
                    card.lasttm = GameDataManager.cardData.getKfTimeStr2(obj); ;
                }
                else if (idx == 5)
                {
                    card.st = obj.btn_state;
                }
                else if (idx == 6)
                {
                    card.st = obj.btn_state;
                }
                else if (idx == 10)
                {
                    card.st = obj.btn_state;
                }
                else if (idx == 11)
                {
                    card.st = obj.btn_state;
                }
                else if (idx == 12)
                {
                    card.st = obj.btn_state;
                }
                else if (idx == 13)
                {
                    card.st = obj.btn_state;
                }
            }
            else
            {
                card.st = 0;
            }
            arr.Add(card);
        }

        // Only idx 0, 1, 2, 12 and 13 push data to a panel; idx 0, 1 and 2 also reset their
        // red-dot slot first.
        switch (idx)
        {
            case 0:
            {
                ChargeBackRedTips[1] = 0;
                for(int i = 0; i < arr.Count; ++i)
                {
                    ChargeBackRedTips[1] +=  ((arr[i].st == 1) ? 1 : 0);
                }
                LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent2", arr);
            }
            break;
            case 1:
            {
                ChargeBackRedTips[2] = 0;
                // Only the first card counts for slot 2, so the slot is 0 or 1.
                if(arr.Count > 0)
                {
                    ChargeBackRedTips[2] += (arr[0].st == 1) ? 1 : 0;
                }
                LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent3", arr);
            }
            break;
            case 2:
            {
                ChargeBackRedTips[4] = 0;
                for(int i = 0; i < arr.Count; ++i)
                {
                ChargeBackRedTips[4] += (arr[i].st == 1) ? 1 : 0;
                }
                LuaBindingManager.CallLuaFunction("Pad_NewServerActive.InitContent5", arr);
                break;
            }
            // Festival tab 6 is red when any card has st 1, and the cards go to the Lua festival
            // panel.
            case 12:
            {
                bool continueLoginFlag = false;
                for (int i = 0; i < arr.Count; i++)
                {
                    if (arr[i].st == 1)
                    {
                        continueLoginFlag = true;
                    }
                }

                if (continueLoginFlag)
                {
                    LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 6, 1);
                }
                else
                {
                    LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 6, 0);
                }
                LuaBindingManager.CallLuaFunction("Pad_FestivalActive.InitFestivalContent", arr);
            }
            break;
            // Same as case 12 but for CbPanel tab 5; the loop stops at the first card with st 1.
            case 13:
            {
                bool flag = false;
                for (int i = 0; i < arr.Count; ++i)
                {
                    if (arr[i].st == 1)
                    {
                        flag = true;
                        break;
                    }
                }
                GUIManager.CbPanel.SetRedTable(5, flag ? 1 : 0);
                GUIManager.CbPanel.InitFestivalContent(null, arr, null, currentIndex);
            }
            break;
        }

        if (GUIManager.MainGUIPanel != null)
        {
            GUIManager.MainGUIPanel.ShowUIRemind();
        }
    }

    #endregion

    public void OnGetAwardRes(msg_cards cards)
    {
        
    }

    public void OpenRemind(msg_cards obj)
    {

    }

    public void OpenRemindOne(List<string> obj)
    {
        
    }
}

/// <summary>
/// One reward row as sent to the panels. actid and awdid carry the ids that _onEvtBack reads from
/// "actid,awdid" strings before calling _getRankAwd or _getRankAwdyb.
/// </summary>
public class first_mode
{
    public uint tid;
    public bool selfgot = false;
    public uint left_cnt;
    public uint mon_cnt;
    public bool canGet = false;
    public string left_cnt_str = string.Empty;
    public string mon_cnt_str = string.Empty;
    public string type = string.Empty;
    public uint actid;
    public uint awdid;
    public uint rnk;
    public bool isCanGet;
    public bool isFin;
}

/// <summary>
/// Rank data returned by GetRankInfo and passed unchanged to CbPanel or the Lua InitDayContent.
/// </summary>
public class third_mode
{
    public bool act_over;
    public List<first_mode> encAwdState;
    public uint expire_tm;
    public List<first_mode> finAwdState;
    public uint ractid;
    public uint recrnkv;
    public uint rnkv;
    public uint rnkvdist;
    public uint self_idx;
    public List<top> top;
    public uint total_cnt;
    public uint tp;
    public List<pls> rnk_pls;
    public List<pls> pls;

    public int fget = -9999999;
}
