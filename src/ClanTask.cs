/*
 * Drives the clan task panel. It reads the clan's task array config, builds one entry per server
 * task slot and shows the entries in pooled template_clan_task views. It also sends accept and
 * commit calls, a single refresh (tp 14) and a full refresh (tp 15). RefreshClanMis and
 * GetClanTask each request the server info once when it is missing and then return, so a later
 * call, after the data manager holds the reply, does the real work. Update runs the refresh
 * countdown, re-requests data when the countdown expires or the list stays empty, and throttles
 * goal-text updates. OnClick stores the selected entry that OnClickDo later acts on, while
 * hasFinishNum gates both refresh actions and the all-done prompt.
 */
using Cross;
using NetSocket;
using NetSocket.Request;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The number 8 is used throughout as the size of a task array: the finished count, the progress
/// label, the effect and every refresh gate compare against it.
/// </summary>
public class ClanTask : MonoBehaviour
{
    public GameObject addEffect;
    public UILabel taskNum;
    public UILabel _time;
    public UILabel btn_label;
    public GuiBagItem[] awardItems;
    public GameObject itemCont;

    /// <summary>
    /// Config entry picked by GetClanRmisData for the clan's task array; its "id" keys every server
    /// request and its "reflush_cost_yb" prices a single refresh.
    /// </summary>
    private Variant _clanMisData;
    private Variant _playerRmisInfo;
    /// <summary>
    /// 返回第一次打开竞赛场后返回的数据
    /// </summary>
    private Variant _clanMissAllInfo;
    private bool _isNeedResetSendMsg = false;
    private List<Variant> _clanMissInfoArray;
    /// <summary>
    /// _firstSendMsg and _firstGetSendMsg are separate flags, so RefreshClanMis and GetClanTask can
    /// each send one initial info request while the server info is still missing.
    /// </summary>
    private bool _firstSendMsg = true;
    private bool _firstGetSendMsg = true;
    /// <summary>
    /// Array ids already re-requested after an id mismatch; an id is added before its request is
    /// sent, so each id is re-requested at most once for the lifetime of this component.
    /// </summary>
    private List<string> _hasSendMsgArr = new List<string>();

    public GameObject taskParent;
    public template_clan_task template;

    public Variant _curClickMissInfo;

    /// <summary>
    /// Finished-slot count from the last RefreshClanMis or GetClanTask; RefreshClanMis reads the
    /// old value before overwriting it, to catch the step from 7 to 8.
    /// </summary>
    public int hasFinishNum = 0;
    public GameObject UIEffect;

    private void Awake()
    {
        // Builds the award slots that setAward fills; their number caps how many rewards a
        // selection can show.
        awardItems = GuiBagItemTools.instance.CreateGuiBagItems(itemCont.transform,4,85);
    }

    /// <summary>
    /// 刷新竞赛场
    /// </summary>
    public void RefreshClanMis()
    {
        // An inactive panel skips all work, including the initial request, so the list is only
        // built while the panel is shown.
        if (!gameObject.activeSelf)
        {
            return;
        }
        Variant data = LoadConfigManager.svrMissionConfig.get_rmisarr_conf();
        if (data == null)
        {
            return;
        }


        _clanMisData = GameDataManager.rmissionData.GetClanRmisData(data);
        if (_clanMisData != null)
        {
            _clanMissAllInfo = GameDataManager.rmissionData.GetClanRmisInfo();
            if (_clanMissAllInfo == null)
            {
                // With no server info yet, the request goes out once and the method returns; the
                // reply must reach the data manager before a later call can build the list.
                if (_firstSendMsg)
                {
                    _firstSendMsg = false;
                    GameDataManager.rmissionData.get_clan_rmis_info(_clanMisData["id"]);
                }
                return;
            }
            // A server array id that differs from the config id means the held info belongs to
            // another array, so fresh info is requested; the held info is still used for the rest
            // of this pass.
            if (_clanMissAllInfo["rmisarryid"]._int != _clanMisData["id"]._int)
            {
                _isNeedResetSendMsg = true;
            }
          
            //刷新所有任务，需要重发请求
            if (_isNeedResetSendMsg)
            {
                _isNeedResetSendMsg = false;
                if (!_hasSendMsgArr.Contains(_clanMisData["id"]._str))
                {
                    _hasSendMsgArr.Add(_clanMisData["id"]._str);
                    GameDataManager.rmissionData.get_clan_rmis_info(_clanMisData["id"]);
                }
            }
           
     
            _clanMissInfoArray = new List<Variant>();
            Variant playRmisInfo = null;
            Variant miscConfig = null;
            int currMisId = 0;
            bool isAcceptMis = false;
            bool isCommitMis = false;
            bool iscomplete = false;
            Variant misconf = null;
            int currFinishCount = 0;
            bool isallcomplete = true;
            for (int i = 0; i < _clanMissAllInfo["rmisarry"].Count; i++)
            {
                Variant itemInfo = _clanMissAllInfo["rmisarry"]._arr[i];
                isAcceptMis = false;
                //通过id获取任务池信息
                playRmisInfo = GameDataManager.rmissionData.GetPlayerRmisInfo((int)itemInfo["rmis_id"]);
                if (playRmisInfo == null)
                {
                    continue;
                }
                Variant appgoal = playRmisInfo["appgoal"];
                int qual = 1;
                if (appgoal != null)
                {
                    qual = (int)appgoal["qual"];
                }

                currMisId = (int)playRmisInfo["misid"];
                // A positive finmis marks the slot finished; it is counted here, before the
                // mission-config check, so a slot later skipped for a missing config still counts.
                iscomplete = (itemInfo.ContainsKey("finmis") && itemInfo["finmis"]._int > 0);
                if (iscomplete)
                {
                    currFinishCount++;
                }
                //有已接任务显示已接任务
                if (itemInfo.ContainsKey("acpmis") && itemInfo["acpmis"]._int != 0)
                {
                    currMisId = (int)itemInfo["acpmis"];
                    isAcceptMis = true;
                }
                //只要还存在一个未接的就认为所有任务没有完成
                if (!isAcceptMis)
                {
                    isallcomplete = false;
                }
                misconf = LoadConfigManager.svrMissionConfig.get_mission_conf((uint)currMisId, PlayerManager.characterInfo.camp);
                if (misconf == null)
                {
                    continue;
                }

                Variant goaldetail = PlayerManager.Instance.mission.get_goal_detail(misconf, null, "#c1472b", "notrans", isAcceptMis);
                isCommitMis = goaldetail["complete"]._bool;
                // The key meanings matter: "commit" holds the server's finished flag (finmis) and
                // "complete" holds the goal detail's complete flag; setButton and UpdateUI read
                // them with exactly these meanings.
                _clanMissInfoArray.Add(APP.createGroup(
                    "rmis", itemInfo["rmis_id"],
                    "misid", currMisId,
                    "commit", iscomplete,
                    "complete", isCommitMis,
                    "accept", isAcceptMis,
                    "playRmisInfo", playRmisInfo,
                    "misinfo", goaldetail,
                    "misconf", misconf));
            }
            // Sorting by pool id fixes the display order, and UpdateUI relies on view i matching
            // entry i of this list.
            _clanMissInfoArray.Sort((small, big) =>
            {
                return small["rmis"]._int.CompareTo(big["rmis"]._int);
            });

            //设置刷新任务提示窗
            if (hasFinishNum == 7 && currFinishCount == 8)
            {
                ShowTipsOverTaskBuy();
            }
            taskNum.text = currFinishCount + " / 8";
            hasFinishNum = currFinishCount;
            addEffect.SetActive((currFinishCount == 8));
        }
        // This sits outside the config branch, so it can redraw a list built by an earlier call
        // when this call found no config entry.
        if (_clanMissInfoArray != null)
        {
            UpdateTask();
        }
      
    }
    
    /// <summary>
    /// 获得氏族任务
    /// </summary>
    public void GetClanTask()
    {
        // Runs the same lookup as RefreshClanMis but only updates hasFinishNum, without building
        // views, so the refresh gates work before the list exists.
        Variant data = LoadConfigManager.svrMissionConfig.get_rmisarr_conf();
        if (data == null)
        {
            return;
        }
        _clanMisData = GameDataManager.rmissionData.GetClanRmisData(data);
        if (_clanMisData != null)
        {
            _clanMissAllInfo = GameDataManager.rmissionData.GetClanRmisInfo();
            if (_clanMissAllInfo == null)
            {
                if (_firstGetSendMsg)
                {
                    _firstGetSendMsg = false;
                    GameDataManager.rmissionData.get_clan_rmis_info(_clanMisData["id"]);
                }
                
                return;
            }
            bool iscomplete = false;
            int currFinishCount = 0;
            for (int i = 0; i < _clanMissAllInfo["rmisarry"].Count; i++)
            {
                Variant itemInfo = _clanMissAllInfo["rmisarry"]._arr[i];
                iscomplete = (itemInfo.ContainsKey("finmis") && itemInfo["finmis"]._int > 0);
                if (iscomplete)
                {
                    currFinishCount++;
                }
            }
            hasFinishNum = currFinishCount;
        }
    }


    //剩余刷新时间
    private float cacheTime = 0;
    private float cachetime = 0;
    /// <summary>
    /// 倒计时 时间刷新
    /// </summary>
    private void Update()
    {
        if (_clanMissAllInfo == null)
        {
            return;
        }
        // cur_server_tm is divided by 1000 before the subtraction, against a deadline in seconds.
        // For example, next_reflush_tm 1000 and cur_server_tm 995500 give 1000 - 995 = 5 seconds
        // left.
        long currtm = NetSocket.Connection.cur_server_tm;
        double surplusTime = Math.Ceiling((_clanMissAllInfo["next_reflush_tm"]._uint - currtm / 1000) * 1.0);
        string timestr = UIUtility.get_time((uint)surplusTime, true);
        // Once the deadline has passed, the array info is requested again and the label keeps its
        // last text; this repeats each frame until new info moves the deadline.
        if (surplusTime < 0)
        {
            GameDataManager.rmissionData.get_clan_rmis_info(_clanMissAllInfo["rmisarryid"]);
            return;
        }
        _time.text = timestr + "";
        //有没做的的时候
        
        if (gameObject.activeSelf && hasFinishNum < 8)
        {
            if (_clanMissInfoArray != null && _clanMissInfoArray.Count > 0 && _clanMisData != null && _clanMissAllInfo.ContainsKey("rmisarry") && _clanMissAllInfo["rmisarry"].Count > 0 && (PlayController.Instance.ObState == ObjectState.Attack))
            {
                if (Time.realtimeSinceStartup - cacheTime > 1.0f) {
                    cacheTime = Time.realtimeSinceStartup;
                    UpdateUI();
                }

            }
        }

        // An empty or missing list triggers a new info request at most every two seconds, using
        // cachetime, a timer separate from the one-second cacheTime.
        if (_clanMissInfoArray == null || _clanMissInfoArray.Count == 0)
        {
            if (_clanMisData != null && _clanMisData.ContainsKey("id") && Time.realtimeSinceStartup - cachetime > 2.0f)
            {
                GameDataManager.rmissionData.get_clan_rmis_info(_clanMisData["id"]);
                cachetime = Time.realtimeSinceStartup;
            }
        }
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    private void UpdateUI() {
        //做任务时都会自动更新 所以需要设置UI的信息
        for (int i = 0; i < _clanMissInfoArray.Count; i++)
        {
            // Only slots that are accepted, unfinished and not yet goal-complete can change
            // progress, so only these are rebuilt; index i assumes listtask was filled by
            // UpdateTask from this same list.
            if (_clanMissInfoArray[i]["accept"]._bool && !_clanMissInfoArray[i]["commit"]._bool && !_clanMissInfoArray[i]["complete"]._bool)
            {
                Variant goaldetail = PlayerManager.Instance.mission.get_goal_detail(_clanMissInfoArray[i]["misconf"], null, "#c1472b", "notrans", _clanMissInfoArray[i]["accept"]);
                _clanMissInfoArray[i]["misinfo"] = goaldetail;
                listtask[i].UpdateDesc(_clanMissInfoArray[i]);
            }
        }
    }

    /// <summary>
    /// Pool of task views; it only grows, so views past the current list count keep their previous
    /// data.
    /// </summary>
    List<template_clan_task> listtask = new List<template_clan_task>();
    /// <summary>
    /// 刷新UI
    /// </summary>
    private void UpdateTask()
    {

        // New clones are put on layer 23 together with their children, parented under taskParent
        // with zero offset and unit scale. The table is asked to reposition once, after all of
        // them are added.
        if (listtask.Count < _clanMissInfoArray.Count)
        {
            int count = _clanMissInfoArray.Count - listtask.Count;
            for (int i = 0; i < count; i++)
            {
                template_clan_task g = Instantiate(template) as template_clan_task;
                NGUITools.SetChildLayer(g.transform, 23);
                NGUITools.SetLayer(g.gameObject, 23);
                g.transform.parent = taskParent.transform;
                g.transform.localPosition = Vector3.zero;
                g.transform.localScale = Vector3.one;
                NGUITools.SetActive(g.gameObject, true);
                listtask.Add(g);
            }
            taskParent.GetComponent<UITable>().repositionNow = true;
        }

        for (int i = 0; i < _clanMissInfoArray.Count; i++)
        {
            // Every view up to the list count is re-initialised, including reused ones, so they
            // all show the current entries.
            listtask[i].InitData(_clanMissInfoArray[i]);
        }
    }
    /// <summary>
    /// 选中任务
    /// </summary>
    /// <param name="data"></param>
    public void OnClick(Variant data)
    {
        // Kept for OnClickDo, which acts on the last entry clicked.
        _curClickMissInfo = data;
        setButton(data);
        setAward(data);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    /// <summary>
    /// 指定选中的任务
    /// </summary>
    /// <param name="currmission">0->服务器数据 1->本地配置数据</param>
    private void setAward(Variant currmission)
    {
		// A zero misid falls back to the pool entry's misid further down.
		uint curMisId = currmission["misid"];
        for (int i = 0; i < awardItems.Length; i++)
        {
            // All slots are cleared first, so an early return below leaves no rewards from a
            // previous selection on screen.
            awardItems[i].SetValue(null);
        }
        Variant currawad = new Variant();
        Variant playrmissinfo = GameDataManager.rmissionData.GetPlayerRmisInfo(currmission["rmis"]);
        if (curMisId ==0)
        {
            curMisId = playrmissinfo["misid"];
            
        }
        if (playrmissinfo["appgoal"] == null)
        {
            return;
        }
        int qual = 1;
        if (playrmissinfo["appgoal"].ContainsKey("qual") && playrmissinfo["appgoal"]["qual"] != null)
        {
            qual = playrmissinfo["appgoal"]["qual"];
        }
        // A missing appgoal leaves the award slots empty above, unlike in RefreshClanMis, where a
        // missing appgoal defaults the quality to 1.
        int appawd = playrmissinfo["appgoal"]["appawd"];
        //查找品质信息
        Variant appawddata = LoadConfigManager.svrMissionConfig.get_mis_appawd((uint)appawd);
        if (appawddata == null)
        {
            return;
        }
        Variant qualDatas = appawddata["qual_grp"];
        Variant awards = GameDataManager.missionData.get_mis_award(curMisId, -1, null);
        Variant mlawad = new Variant();
        foreach (string key in awards.StrKeys)
        {
            mlawad[key] = awards[key];
            if (mlawad[key].isInteger)
                mlawad[key] = (int)awards[key] + (int)awards[key] / 100 * (int)qualDatas[qual]["per"];

        }
        currawad["award"] = UIUtility.GetAwardItems(mlawad);
        //防止直接在线上改数据 异常
        if (qualDatas[qual]["awards"] != null && qualDatas[qual]["awards"]["award"] != null)
        {
            if (qualDatas[qual]["awards"]["award"][0] != null && qualDatas[qual]["awards"]["award"][0].ContainsKey("itm"))
            {
                Variant award = qualDatas[qual]["awards"]["award"][0]["itm"];
                for (int i = 0; i < award._arr.Count; i++)
                {
                    Variant anitem = award._arr[i];
                    if (!anitem.ContainsKey("tpid"))
                    {
                        anitem["tpid"] = anitem["id"];
                    }
                    currawad["award"].pushBack(anitem);
                }
            }
        }
        // The slot's own quality goes to GetDailyQual only when the pool's quality group has more
        // than two entries; otherwise 5 is passed.
        if (playrmissinfo["appgoal"]["qual_grp"].Count > 2)
        {
            currawad["qual"] = qual;
        }
        else
        {
            currawad["qual"] = 5;
        }
        currawad["qual"] = LoadConfigManager.clientGeneralConfig.GetDailyQual((int)curMisId, appawd, currawad["qual"]);
        // Rewards beyond the slot count are not shown, and unused slots are hidden.
        for (int i = 0; i < awardItems.Length; i++)
        {
            if (i < currawad["award"]._arr.Count)
            {
                awardItems[i].SetActive(true);
                awardItems[i].ShowAwdInfo(currawad["award"][i], false);
            }
            else
            {
                awardItems[i].SetActive(false);
            }
        }
    }

    public GameObject showtip;
    public UILabel tip;
    /// <summary>
    /// 刷新单个任务
    /// </summary>
    public void onClickRefersh()
    {
        // Counts views whose state object is active in the hierarchy; eight or more blocks the
        // single refresh with a message.
        int b = 0;
        for (int i = 0; i < listtask.Count; i++)
        {
            if (listtask[i].state.gameObject.activeInHierarchy)
            {
                b++;
            }
        }

        if (b >= 8)
        {
            UIToolTipManager.Instance.ShowPopTipMessage("모든퀘스트를 수락,완수하였습니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
            return;
        }
        if (_clanMissAllInfo == null || _clanMisData == null)
        {
            return;
        }
        // A single refresh needs a balance of at least reflush_cost_yb. With AutoRefersh on, tp 14
        // is sent at once; otherwise the confirmation box shows the cost and OnSure sends it.
        int num = (int)_clanMisData["reflush_cost_yb"];
        if (PlayerManager.characterInfo.yb >= num)
        {
            if (AutoRefersh)
            {
                c2s_rmis rmis = new c2s_rmis();
                rmis.tp = 14;
                rmis.rmisarryid = _clanMisData["id"];
                NetworkManager.ClientHandle.Send(rmis);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
           
            }
            else
            {
                tip.text = num +"다이아를 사용하여，퀘스트를 갱신하시겠습니까?";
                showtip.SetActive(true);
            }
        }
        else
        {
           string notenoughmoneytip = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
           UIToolTipManager.Instance.ShowPopTipMessage(notenoughmoneytip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
    }

    public UIToggle direciton;
    public void OnSure()
    {
        // Sends the same tp 14 refresh as the auto path; the balance was checked in onClickRefersh
        // before the box opened.
        c2s_rmis rmis = new c2s_rmis();
        rmis.tp = 14;
        rmis.rmisarryid = _clanMisData["id"];
        NetworkManager.ClientHandle.Send(rmis);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        showtip.SetActive(false);
    }
    public void OnCanel()
    {
        showtip.SetActive(false);
    }

    private bool AutoRefersh = false;
    /// <summary>
    /// AutoRefersh copies the toggle's state on each call, so clearing the toggle brings the
    /// confirmation box back.
    /// </summary>
    public void NeverShow() {
        if (direciton.value)
        {
            AutoRefersh = true;
        }
        else
        {
            AutoRefersh = false;
        }
    }

    private float clickTime = 0;
    public void OnClickDo()
    {
        // Clicks within one second of the last handled click are ignored, though the sound at the
        // end still plays.
        if (Time.realtimeSinceStartup - clickTime > 1.0f) {
            clickTime = Time.realtimeSinceStartup;
            if (_curClickMissInfo == null)
            {
                return;
            }
            // An unaccepted slot is accepted. An accepted slot whose mission is not complete paths
            // to it and closes the panel. Any other accepted slot is committed.
            if (!_curClickMissInfo["accept"]._bool)
            {
                GameDataManager.rmissionData.AcceptRmis(_curClickMissInfo["rmis"]);
            }
            else
            {
                uint Misid = _curClickMissInfo["misid"];
                if (Misid > 0 && !GameDataManager.missionData.is_mis_complete(Misid))
                {
                    Gotomis(Misid);
                    GUIManager.ClanPanel.ShowPad(false);
                }
                else
                {
                    autocomitmis(_curClickMissInfo["misid"]);
                }


            }
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// 寻路
    /// </summary>
    public void Gotomis(uint misid)
    {
        Variant mis = LoadConfigManager.svrMissionConfig.get_mission_conf(misid, PlayerManager.characterInfo.camp);
        if (mis == null)
        {
            return;
        }
        // Only kill-monster goals lead anywhere: the first entry whose monster exists in config
        // and that has a pos sends the player to its first position, and the loop stops there.
        // Other goal types do nothing.
        Variant mission = mis["goal"];
        if (mission.ContainsKey("kilmon"))
        {
            List<Variant> kilmon = mission["kilmon"]._arr;
            for (int i = 0; i < kilmon.Count; i++)
            {
                Variant item = kilmon[i];
                Variant moninfo = LoadConfigManager.svrMonsterConfig.get_monster_data(item["monid"]);
                if (moninfo == null) { continue; }
                if (item.ContainsKey("pos"))
                {
                    Variant pos = item["pos"][0];
                    AImgr.Transpos("kilmon", pos["x"], pos["y"], misid);
                    break;
                }
          
            }
        }
    }
    /// <summary>
    /// 自动完成
    /// </summary>
    /// <param name="mis_id"></param>
    private void autocomitmis(int mis_id)
    {
        // The mission config is checked before the commit, so an unknown id sends nothing.
        Variant mis = LoadConfigManager.svrMissionConfig.get_mission_conf((uint)mis_id, PlayerManager.characterInfo.camp);
        if (mis == null)
        {
            return;
        }
        GameDataManager.missionData.comit_mis((uint)mis_id, false, false);
    }


    /// <summary>
    /// 设置按钮信息
    /// </summary>
    /// <param name="data"></param>
    private void setButton(Variant data)
    {
        // Each call first resets the button to its active look (effect on, 152 by 52 collider,
        // yellow sprite), because the finished case below changes all three.
        UIEffect.SetActive(true);
        btn_label.transform.parent.GetComponent<BoxCollider>().size = new Vector3(152f,52f,0);
        btn_label.GetComponentInChildren<UISprite>().spriteName = "黄按钮（大）_0";
        if ((bool)data["accept"])
        {
            if ((bool)data["commit"])
            {
                // Finished slot: the zero-size collider stops clicks, and the grey sprite and
                // hidden effect show the button is spent.
                btn_label.text = "퀘스트완수";
                btn_label.transform.parent.GetComponent<BoxCollider>().size = new Vector3(0, 0,0);
                UIEffect.SetActive(false);
                btn_label.GetComponentInChildren<UISprite>().spriteName = "按钮（大）_灰";
            }
            else if ((bool)data["complete"])
            {
                btn_label.text = "보상수령";
            }
            else
            {
                btn_label.text = "퀘스트이동";
            }
        }
        else
        {
            btn_label.text = "퀘스트 수락";
        }
    }

    //重置按钮
    //打终极屠魔获得8次后会有100钻石的购买完成按钮
    public void OnClickReTask()
    {
        // The full refresh opens only when all eight slots are finished, using the count from the
        // last RefreshClanMis or GetClanTask.
        if (hasFinishNum < 8)
        {
            UIToolTipManager.Instance.ShowPopTipMessage("수락한 퀘스트를 완수하면 퀘스트 갱신이 가능합니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
            return;
        }

        int money = 0;
        
        money = (int)LoadConfigManager.svrGeneralConfig.get_game_general_data("reflush_rmisarry_total");
        UIToolTipManager.Instance.ShowSystemTip(money+ "다이아를 사용하여 모든퀘스트를 갱신하시겠습니까?", delegate()
        {
            // The confirm callback sends tp 15 only when the balance is strictly greater than the
            // reflush_rmisarry_total cost; the cancel callback does nothing.
            if (PlayerManager.characterInfo.yb > money)
            {
                NetSocket.Request.c2s_rmis rmis = new NetSocket.Request.c2s_rmis();
                rmis.tp = 15;
                rmis.rmisarryid = _clanMisData["id"];
                NetworkManager.ClientHandle.Send(rmis);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage("보유 다이아가 부족합니다，충전하세요", PopTipMsgType.SYSMSG_TYPE_CENTER3);
            }
        }, delegate()
        {
        }, "확인","취소");
    }
    /// <summary>
    /// 购买显示提示框
    /// </summary>
    private void ShowTipsOverTaskBuy()
    {
        // Offers the same tp 15 full refresh as OnClickReTask, but through the dialog tip;
        // RefreshClanMis calls it on the pass where the last slot finishes.
        int money = 0;
        money = (int)LoadConfigManager.svrGeneralConfig.get_game_general_data("reflush_rmisarry_total");
        UIToolTipManager.Instance.ShowDialogTip("모든 길드 퀘스트를 완료했습니다,"+ money + "다이아를 사용하여 모든 퀘스트를 초기화 하시겠습니까?", delegate()
        {
            if (PlayerManager.characterInfo.yb > money)
            {
                NetSocket.Request.c2s_rmis rmis = new NetSocket.Request.c2s_rmis();
                rmis.tp = 15;
                rmis.rmisarryid = _clanMisData["id"];
                NetworkManager.ClientHandle.Send(rmis);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage(" 보유 다이아가 부족합니다，충전하세요", PopTipMsgType.SYSMSG_TYPE_CENTER3);
            }
        }, delegate()
        {
        }, false, "확인", "취소");
    }
}
