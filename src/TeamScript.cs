/*
 * Drives a team panel on top of PadBase: the player picks a team dungeon target from one of two
 * config lists, and the panel either lists other published teams for that target or shows the
 * player's own team slots and leader-only buttons. Two ids carry most of the state:
 * NowServCopyTpid is the target the server reports for the current team, and CopyTpid is the
 * target chosen locally. The config lookups in SvrLevelData and SetNowLevelCosttp fill ctop,
 * diff_lvl, minPly, min and max, which the create, change, enter and recruit requests then send.
 * Server callbacks (set_teammates, add_teammate, remove_teammate, get_publish_team, AskTeamBack,
 * SetNowServCopyltpid) feed data in, and ShowPad and _openPanlLogic rebuild the view from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cross;
using LitJson;
using UnityEngine;
using NetSocket.Request;

public class TeamScript : PadBase
{
    private const int _maxTeamMemberNum = 10;

    /// <summary>
    /// Throttle interval in milliseconds for member detail queries: 2 * 60 * 1000 = 120000, or two
    /// minutes of server time.
    /// </summary>
    private long _update_teamMbInfo_tmspace = 2 * 60 * 1000;
    /// <summary>
    /// Server time in milliseconds after which the next member detail query may run; starting at
    /// zero lets the first check pass.
    /// </summary>
    private long _update_teamMbInfo_tm;
    public GameObject TeamPrefab;
    public Transform TeamPrefabList;
    /// <summary>
    /// Page index passed to ShowPad; it stays -1 until the pad is first shown, and only page 1
    /// builds the own-team view.
    /// </summary>
    private int _CurPageIndex = -1;

    public UIToggle toggle1;
    public UIToggle toggle2;

    public GameObject teampage;

    public GameObject youdui;
    public GameObject wudui;
    public UILabel copyName;
    public UILabel copyNum;
    public GameObject select1;
    public GameObject select2;
    public UILabel lableName1;
    public UILabel lableName2;
    /// <summary>
    /// Set after the first set_teammates call so that _onRefreshTeamPanel runs only once per
    /// instance.
    /// </summary>
    private bool _isRegProcess = false;

    public UIToggle _receiveApply;

    public GameObject receiveApply;
    public GameObject CreatTeamBtn;
    public GameObject QuitTeamBtn;
    public GameObject recruitBtn;

    public GameObject ExitNoBtn;
    public GameObject enterCopyBtn;
    public GameObject AddGoalBtn;
    public GameObject ChangeGoalBtn;
    public GameObject applyBtn;
    public GameObject applyRed;

    public GameObject TeamTeamObj;
    public Transform teamTeamLis;
    public GameObject teamTeamItem;
    public GameObject noLabel;

    public GameObject up;
    public GameObject down;
    public GameObject eventLisn;
    public GameObject list2Tween;

    public UILabel timer;
    public GameObject enterCopyBtnGray;

    /// <summary>
    /// Handle of the one-second loop that counts down leastTime after the entry confirmation is
    /// refused.
    /// </summary>
    private TimerHandler _timerHandle;
    /// <summary>
    /// Last level record read from svrLevelConfig, reused across SvrLevelData and
    /// SetNowLevelCosttp.
    /// </summary>
    private Variant LvlDataSvr = new Variant();
    /// <summary>
    /// Difficulty level sent with team and level requests; it starts at 1 and is overwritten from
    /// the config field "lv".
    /// </summary>
    private uint diff_lvl = 1;
    /// <summary>
    /// Drives the up and down arrows: SetUpDown flips it, so the arrows always show opposite
    /// states.
    /// </summary>
    private bool isUp;
    private int SelectCurrentType = -1;
    private bool _isFirstOpenTeamInfo = true;
    #region Unity Life Cycle
    protected override void Awake()
    {
        UIEventListener.Get(eventLisn).onClick = SetUpDown;
    }

    /// <summary>
    /// Click handler registered on eventLisn in Awake; each click swaps which of the up and down
    /// objects is active.
    /// </summary>
    private void SetUpDown(GameObject GO)
    {
        isUp = !isUp;
        up.SetActive(isUp);
        down.SetActive(!isUp);
    }

    public void ChangTogNew()
    {
        // Only reacts to a toggle in group 110 that has just been switched on; the toggle switched
        // off in the same group also calls this, and it must be ignored.
        if (UIToggle.current.value && UIToggle.current.group == 110)
        {
            if (UIToggle.current.name == "Title")
            {

                up.SetActive(false);
                down.SetActive(true);
                select1.SetActive(false);
                select2.SetActive(false);
                // Choosing the "Title" toggle clears the local target, so setTitleMsg shows the
                // no-target texts and SetTeamTeamData filters published teams by id 0.
                CopyTpid = 0;
                setTitleMsg();
                SetTeamTeamData();
            }
            else if (UIToggle.current.name == "Title1")
            {

            }
        }
    }
    /// <summary>
    /// Selects the type 1 level list: it marks select1, switches to toggle2, resolves the level
    /// that fits the player through SvrLevelData, and then redraws the header and the team list.
    /// </summary>
    public void OnClickExpfb()
    {
        levelState = 1;
        toggle1.Set(false);
        toggle2.Set(true);
        select1.SetActive(true);
        select2.SetActive(false);
        // Must run before setTitleMsg and SetTeamTeamData, because it sets the CopyTpid and minPly
        // that those two read.
        SvrLevelData(levelState);
        setTitleMsg();
        SetTeamTeamData();
    }
    public void OnClickBaoShifb()
    {
        levelState = 2;
        toggle1.Set(false);
        toggle2.Set(true);
        select1.SetActive(false);
        select2.SetActive(true);
        SvrLevelData(levelState);
        setTitleMsg();
        SetTeamTeamData();

    }
    /// <summary>
    /// Fills the two level-requirement labels by finding, in each config list, the entry whose
    /// min..max range holds the player's level, and colours the label red when the player is below
    /// that entry's min and green otherwise.
    /// </summary>
    public void SetFbLv()
    {
        Variant dataCfg = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(1);
        string[] tpid = dataCfg[0]["ltpid"]._str.split(",");
        Variant tmpData = LoadConfigManager.svrLevelConfig.get_level_data(uint.Parse(tpid[0]));
        int minLvl = tmpData["diff_lvl"]._arr[0]["attchk"]._arr[0]["min"]._int;
        int maxLvl = tmpData["diff_lvl"]._arr[0]["attchk"]._arr[0]["max"]._int;
        // The scan only starts when the player is above the first entry's min; at or below it the
        // first entry's min is shown. For ranges 30-49 and 50-69 and level 55, the loop stops at
        // the second entry, so the label reads green 50.
        if (PlayerManager.characterInfo.level > minLvl)
        {
            // When no range matches, the loop runs to the end and the last entry's min stays in
            // minLvl.
            for (int i = 0; i < tpid.Length; i++)
            {
                tmpData = LoadConfigManager.svrLevelConfig.get_level_data(uint.Parse(tpid[i]));
                minLvl = tmpData["diff_lvl"]._arr[0]["attchk"]._arr[0]["min"]._int;
                maxLvl = tmpData["diff_lvl"]._arr[0]["attchk"]._arr[0]["max"]._int;
                if (minLvl <= PlayerManager.characterInfo.level && maxLvl >= PlayerManager.characterInfo.level)
                {
                    break;
                }
            }
        }

        // The type 2 list is read from element 1 of its config result, while type 1 reads element
        // 0; SvrLevelData and _openPanlLogic index the two lists the same way.
        Variant dataCfgbaoshi = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(2);
        string[] baoshitpid = dataCfgbaoshi[1]["ltpid"]._str.split(",");
        Variant baoshiData = LoadConfigManager.svrLevelConfig.get_level_data(uint.Parse(baoshitpid[0]));
        int baoshiminLvl = baoshiData["diff_lvl"]._arr[0]["attchk"]._arr[0]["min"]._int;
        int baoshimaxLvl = baoshiData["diff_lvl"]._arr[0]["attchk"]._arr[0]["max"]._int;
        if (PlayerManager.characterInfo.level > baoshiminLvl)
        {
            for (int i = 0; i < baoshitpid.Length; i++)
            {
                baoshiData = LoadConfigManager.svrLevelConfig.get_level_data(uint.Parse(baoshitpid[i]));
                baoshiminLvl = baoshiData["diff_lvl"]._arr[0]["attchk"]._arr[0]["min"]._int;
                baoshimaxLvl = baoshiData["diff_lvl"]._arr[0]["attchk"]._arr[0]["max"]._int;
                if (baoshiminLvl <= PlayerManager.characterInfo.level && baoshimaxLvl >= PlayerManager.characterInfo.level)
                {
                    break;
                }
            }
        }
        // minLvl can only be above the player's level when the player sits below the first entry's
        // min.
        if (PlayerManager.characterInfo.level < minLvl)
        {
            lableName1.text = "[FF0000](" + minLvl + "레벨)[-]";
        }
        else
        {
            lableName1.text = "[00ff00](" + minLvl + "레벨)[-]";
        }
        if (PlayerManager.characterInfo.level < baoshiminLvl)
        {
            lableName2.text = "[FF0000](" + baoshiminLvl + "레벨)[-]";
        }
        else
        {
            lableName2.text = "[00ff00](" + baoshiminLvl + "레벨)[-]";
        }

    }
    /// <summary>
    /// Chooses between the published-team list and the own-team slots: published teams show when
    /// the player has no team or when the selected target differs from the team's server target,
    /// and the own slots show only when the two targets match.
    /// </summary>
    public void SetTeamTeamData()
    {
        // team_id 0 means the player is not in a team.
        if (GameDataManager.teamData.team_id == 0)
        {
            _refreshPubedTeamData();
            TeamTeamObj.SetActive(true);
        }
        else if (GameDataManager.teamData.team_id != 0 && NowServCopyTpid != CopyTpid)
        {
            // get_pubed_team only sends the request; the list is filled later when
            // get_publish_team receives the reply.
            _refreshPubedTeamData();
            TeamTeamObj.SetActive(true);
            TeamPrefabList.gameObject.SetActive(false);
        }
        else
        {
            TeamTeamObj.SetActive(false);
            noLabel.SetActive(false);
            TeamPrefabList.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Asks for confirmation before switching the team's target to the locally selected CopyTpid;
    /// the dungeon name comes from the "zuduifuben" language table.
    /// </summary>
    public void OnClickChangeTeamType()
    {
        UIToolTipManager.Instance.ShowDialogTip("던전을 전환하시겠습니까" + SystemManager.database.GetLanguagePark("zuduifuben", "zuduifuben_" + CopyTpid) + "？", _yesChanger, null);
    }
    void _yesChanger()
    {
        // Sends the selected target with the ctop and diff_lvl that SvrLevelData last produced.
        GameDataManager.teamData.change_teamType((uint)CopyTpid, (uint)ctop, diff_lvl);
    }

    public void OnClickFindTeam()
    {
        UIToolTipManager.Instance.ShowTeamPanelTip();
    }
    public void OnClickApplyBtn()
    {
        GUIManager.MainGUIPanel.ShowBottomTip(6, false);
        UIToolTipManager.Instance.ShowApplyPanelTip();
    }

    /// <summary>
    /// Server notice of the team's current target: it shows a pop-up only when the target actually
    /// changes (id 0 gets the no-target message), then aligns CopyTpid with it and replays the open
    /// logic so the toggles and list follow the new target.
    /// </summary>
    public void SetNowServCopyltpid(int id)
    {
        // The comparison runs before NowServCopyTpid is overwritten below, so a repeated notice
        // for the same id stays silent.
        if (NowServCopyTpid != id)
        {
            if (id == 0)
            {
                UIToolTipManager.Instance.ShowPopTipMessage("목표가 없는 파티로 전환", PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage("던전 전환" + SystemManager.database.GetLanguagePark("zuduifuben", "zuduifuben_" + id), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
            }
        }
        NowServCopyTpid = id;
        CopyTpid = NowServCopyTpid;
        _openPanlLogic();
    }
    /// <summary>
    /// Set by OnClickExitNo so that the next setTitleMsg switches back to toggle1 once and then
    /// clears the flag.
    /// </summary>
    bool isExit = false;
    /// <summary>
    /// Drops the team's target by changing the type to 0, then sends publish_team with mode 3 using
    /// the old NowServCopyTpid.
    /// </summary>
    public void OnClickExitNo()
    {
        isExit = true;
        GameDataManager.teamData.change_teamType(0, 0, diff_lvl);
        GameDataManager.teamData.publish_team(3, (uint)NowServCopyTpid, diff_lvl);

    }
    /// <summary>
    /// Starts the entry check for the current server target; the reply ends up in
    /// SetAskTeamCondition or AskTeamBack.
    /// </summary>
    public void OnClickEnterLevel()
    {
        GameDataManager.teamData.AskTeamCondition((uint)NowServCopyTpid, (uint)ctop, diff_lvl);
    }

    /// <summary>
    /// Refreshes ctop and diff_lvl from the server target before asking for entry conditions,
    /// because the local values may still belong to a different selection.
    /// </summary>
    public void SetAskTeamCondition()
    {
        SetNowLevelCosttp();
        GameDataManager.teamData.AskEnterCondition((uint)NowServCopyTpid, (uint)ctop, diff_lvl);
    }
    public void SetShowCentPly(s2c_create_team_res data)
    {
        ShowPad(false);
        UIToolTipManager.Instance.ToolTeamPanelTip.Show(false);
        GUIManager.TeamConfirm.ShowPad(true);
    }

    /// <summary>
    /// Handles the team's answer to the entry confirmation. The leader either enters the level or,
    /// when refused, starts a 10-second countdown that keeps the enter button grey. Non-leaders
    /// only get a pop-up message. For every member a refusal closes the confirm pad and reopens
    /// this pad on page 1.
    /// </summary>
    public void AskTeamBack(s2c_create_team_res data)
    {
        bool res = data.res;
        uint cid = data.cid;
        if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
        {
            if (res)
            {
                enterLevel();
            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage("던전입장을 취소했습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
                // Ten ticks of the one-second loop below: leastTime goes 10, 9, ... 1, and the
                // tenth tick reaches 0 and restores the enter button.
                leastTime = 10;
                timer.text = "[ff0000]" + leastTime + "S[-]";
                timer.gameObject.SetActive(true);
                // The loop calls _updateTeampopTime every 1000 ms.
                _timerHandle = APP.Instance.timer.doLoop(1000, _updateTeampopTime) as TimerHandler;
            }
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage("파티장이 던전입장을 취소했습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
        }
        if (!res)
        {
            GUIManager.TeamConfirm.ShowPad(false);
            ShowPad(true, 1);
        }
    }
    /// <summary>
    /// Enters the level only when the team has at least minPly members and the caller is the
    /// leader. The leader sends c2s_create_lvl and then posts a channel 7 chat announcement built
    /// from the template that matches levelState.
    /// </summary>
    void enterLevel()
    {
        int palNum = GameDataManager.teamData.TeamPlayNum();
        if (palNum >= minPly)
        {
            if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
            {
                teamCreat();
                string msgStr = string.Empty;
                // levelState values other than 1 and 2 leave msgStr empty, and that empty string
                // is still sent to chat.
                if (levelState == 1)
                {
                    msgStr = DebugTrace.Printf(
                        SystemManager.database.GetLanguagePark("char", "team_jingyan"), new[]
        			{
						PlayerManager.characterInfo.name
					});
                }
                else if (levelState == 2)
                {
                    msgStr = DebugTrace.Printf(
                        SystemManager.database.GetLanguagePark("char", "team_baoshi"), new[]
        			{
						PlayerManager.characterInfo.name
					});
                }
                GameDataManager.chatData.chat_msg(7, msgStr, 0);
            }
            else
            {
                string groupInfotip = "파티장이 아닙니다.";
                UIToolTipManager.Instance.ShowPopTipMessage(groupInfotip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            }
        }
        else
        {
            string groupInfotip = "인원이 부족합니다.";
            UIToolTipManager.Instance.ShowPopTipMessage(groupInfotip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
    }

    /// <summary>
    /// Builds the level creation request for the server target; npcid is always 0 here.
    /// </summary>
    private void teamCreat()
    {
        NetSocket.Request.c2s_create_lvl msg = new NetSocket.Request.c2s_create_lvl();
        msg.npcid = 0;
        msg.ltpid = (uint)NowServCopyTpid;
        msg.diff_lvl = diff_lvl;
        // cost_tp is only filled when ctop is nonzero, so the field keeps its default when no cost
        // type is configured.
        if (ctop != 0)
        {
            msg.cost_tp = ctop;
        }
        NetworkManager.ClientHandle.Send(msg);
    }

    #endregion
    /// <summary>
    /// Sets the header labels and the button visibility from team membership, leadership and the
    /// two target ids. Members who are not the leader see the action buttons hidden. For the leader
    /// the buttons depend on whether the server target is set and whether it matches the local
    /// selection.
    /// </summary>
    public void setTitleMsg()
    {
        // The isExit flag is one-shot: it switches toggle1 on after leaving a target, then clears
        // itself.
        if (isExit)
        {
            isExit = false;
            toggle1.Set(true);
        }
        // Without a team, only the no-team layout is switched on; the header shows the selected
        // target and its minimum member count, or the no-target text.
        if (GameDataManager.teamData.team_id == 0)
        {
            SetIsAddTeam(false);

            if (CopyTpid == 0)
            {
                copyName.text = "없음";
                copyNum.text = "없음";
            }
            else
            {
                copyName.text = SystemManager.database.GetLanguagePark("zuduifuben", "zuduifuben_" + CopyTpid);
                copyNum.text = minPly.ToString();
            }
        }
        else
        {
            SetIsAddTeam(true);
            // Non-leaders get every leader action hidden and return early, so the leader branches
            // below never run for them.
            if (GameDataManager.teamData.team_leader != PlayerManager.characterInfo.cid)
            {
                ExitNoBtn.SetActive(false);
                recruitBtn.SetActive(false);

                enterCopyBtn.SetActive(false);

                AddGoalBtn.SetActive(false);
                ChangeGoalBtn.SetActive(false);
                receiveApply.SetActive(false);
                applyBtn.SetActive(false);

                if (CopyTpid != 0)
                {
                    copyName.text = SystemManager.database.GetLanguagePark("zuduifuben", "zuduifuben_" + CopyTpid);
                    copyNum.text = minPly.ToString();
                }
                else
                {
                    copyName.text = "없음";
                    copyNum.text = "없음";
                }
                return;
            }
            else if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
            {

                // Leader with a server target that matches the selection: recruit, exit and enter
                // are offered, and the enter button stays grey while the refusal countdown in
                // leastTime is above zero.
                if (NowServCopyTpid != 0 && NowServCopyTpid == CopyTpid)
                {
                    ExitNoBtn.SetActive(true);
                    recruitBtn.SetActive(true);
                    // leastTime is only set above zero by AskTeamBack, and _updateTeampopTime
                    // counts it down.
                    if (leastTime > 0)
                    {
                        enterCopyBtn.SetActive(false);
                        enterCopyBtnGray.SetActive(true);
                    }
                    else
                    {
                        enterCopyBtn.SetActive(true);
                        enterCopyBtnGray.SetActive(false);
                    }

                    receiveApply.SetActive(true);

                    applyBtn.SetActive(true);
                    AddGoalBtn.SetActive(false);
                    ChangeGoalBtn.SetActive(false);
                }
                else if (NowServCopyTpid != 0 && NowServCopyTpid != CopyTpid && CopyTpid != 0)
                {
                    // Leader who selected a different, nonzero target: only changing the goal and
                    // the apply list are offered.
                    ChangeGoalBtn.SetActive(true);
                    applyBtn.SetActive(true);

                    recruitBtn.SetActive(false);
                    ExitNoBtn.SetActive(false);
                    AddGoalBtn.SetActive(false);
                    enterCopyBtnGray.SetActive(false);
                    enterCopyBtn.SetActive(false);
                    receiveApply.SetActive(false);
                }
                else if (NowServCopyTpid != 0 && NowServCopyTpid != CopyTpid && CopyTpid == 0)
                {
                    applyBtn.SetActive(true);

                    ChangeGoalBtn.SetActive(false);
                    recruitBtn.SetActive(false);
                    ExitNoBtn.SetActive(false);
                    AddGoalBtn.SetActive(false);
                    enterCopyBtn.SetActive(false);
                    receiveApply.SetActive(false);
                    enterCopyBtnGray.SetActive(false);
                }
                else if (NowServCopyTpid == 0 && CopyTpid != 0)
                {
                    applyBtn.SetActive(true);

                    AddGoalBtn.SetActive(true);

                    receiveApply.SetActive(false);
                    recruitBtn.SetActive(false);
                    ChangeGoalBtn.SetActive(false);
                    ExitNoBtn.SetActive(false);
                    enterCopyBtn.SetActive(false);
                }
                else if (NowServCopyTpid == 0 && CopyTpid == 0)
                {
                    applyBtn.SetActive(true);

                    receiveApply.SetActive(true);

                    recruitBtn.SetActive(true);
                    AddGoalBtn.SetActive(false);
                    ChangeGoalBtn.SetActive(false);
                    ExitNoBtn.SetActive(false);
                    enterCopyBtn.SetActive(false);

                    copyName.text = "없음";
                    copyNum.text = "없음";
                }
                else
                {
                    applyBtn.SetActive(true);

                    receiveApply.SetActive(true);

                    AddGoalBtn.SetActive(false);
                    recruitBtn.SetActive(false);
                    ChangeGoalBtn.SetActive(false);
                    ExitNoBtn.SetActive(false);
                    enterCopyBtn.SetActive(false);
                    copyName.text = "없음";
                    copyNum.text = "없음";
                }

                // After any of the leader branches, the labels are set again from CopyTpid, so the
                // texts written inside a branch are replaced here.
                if (CopyTpid == 0)
                {
                    copyName.text = "없음";
                    copyNum.text = "없음";
                }
                else
                {
                    copyName.text = SystemManager.database.GetLanguagePark("zuduifuben", "zuduifuben_" + CopyTpid);
                    copyNum.text = minPly.ToString();
                }
            }
        }
    }

    /// <summary>
    /// 选择难度调用 1.经验 2.宝石
    /// </summary>
    /// <param name="type"></param>
    void SvrLevelData(int type)
    {
        // Reads the comma-separated level id list for the given type; type 1 uses element 0 and
        // type 2 uses element 1, matching SetFbLv.
        Variant dataCfg = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(type);
        // Each id names a level record; its diff_lvl[0] holds attchk[0].min and max, lv, and
        // cost_ch[0].tp.
        string[] tpid = dataCfg[type - 1]["ltpid"]._str.split(",");
        if (tpid != null && tpid.Length > 0)
        {
            LvlDataSvr = LoadConfigManager.svrLevelConfig.get_level_data(uint.Parse(tpid[0]));
            int minLvl = LvlDataSvr["diff_lvl"]._arr[0]["attchk"]._arr[0]["min"]._int;
            // When the player is below the first entry's min, only a pop-up is shown, and
            // CopyTpid, minPly, ctop and diff_lvl keep their previous values.
            if (minLvl > PlayerManager.characterInfo.level)
            {
                UIToolTipManager.Instance.ShowPopTipMessage("[ff0000]" + minLvl + "레벨[-]파티를 구성하시겠습니까", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            }
            else
            {
                // min, max, diff_lvl and ctop are overwritten on every pass, not only on a match;
                // when no range holds the player's level they end with the last entry's values
                // while CopyTpid stays unchanged.
                for (int i = 0; i < tpid.Length; i++)
                {
                    LvlDataSvr = LoadConfigManager.svrLevelConfig.get_level_data(uint.Parse(tpid[i]));
                    min = LvlDataSvr["diff_lvl"]._arr[0]["attchk"]._arr[0]["min"]._int;
                    max = LvlDataSvr["diff_lvl"]._arr[0]["attchk"]._arr[0]["max"]._int;
                    diff_lvl = LvlDataSvr["diff_lvl"]._arr[0]["lv"]._uint;
                    ctop = LvlDataSvr["diff_lvl"]._arr[0]["cost_ch"]._arr[0]["tp"];
                    // The first entry whose min..max holds the player's level sets CopyTpid and
                    // minPly and ends the scan; for ranges 30-49 and 50-69 and level 55, the
                    // second entry is the one chosen.
                    if (min <= PlayerManager.characterInfo.level && max >= PlayerManager.characterInfo.level)
                    {
                        CopyTpid = LvlDataSvr["tpid"]._int;
                        minPly = LvlDataSvr["minply"]._int;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks up the server target in the type 1 list and then in the type 2 list. On the first
    /// match it loads that level's cost type and difficulty and returns. An id found in neither
    /// list leaves ctop and diff_lvl as they were.
    /// </summary>
    void SetNowLevelCosttp()
    {
        Variant dataCfg = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(1);
        string[] expid = dataCfg[0]["ltpid"]._str.split(",");
        // int.Parse throws on any list entry that is not a plain integer.
        for (int i = 0; i < expid.Length; i++)
        {
            if (NowServCopyTpid == int.Parse(expid[i]))
            {
                LvlDataSvr = LoadConfigManager.svrLevelConfig.get_level_data((uint)NowServCopyTpid);
                ctop = LvlDataSvr["diff_lvl"]._arr[0]["cost_ch"]._arr[0]["tp"];
                diff_lvl = LvlDataSvr["diff_lvl"]._arr[0]["lv"]._uint;
                return;
            }
        }

        Variant baodiCfg = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(2);
        string[] baidupid = baodiCfg[1]["ltpid"]._str.split(",");
        for (int i = 0; i < baidupid.Length; i++)
        {
            if (NowServCopyTpid == int.Parse(baidupid[i]))
            {
                LvlDataSvr = LoadConfigManager.svrLevelConfig.get_level_data((uint)NowServCopyTpid);
                ctop = LvlDataSvr["diff_lvl"]._arr[0]["cost_ch"]._arr[0]["tp"];
                diff_lvl = LvlDataSvr["diff_lvl"]._arr[0]["lv"]._uint;
                return;
            }
        }

    }
    /// <summary>
    /// Clones the team list item template under teamTeamLis with unit scale and returns its
    /// teamTeamItem component.
    /// </summary>
    teamTeamItem CreatTeamItem()
    {
        GameObject tmpGo = GameObject.Instantiate(teamTeamItem) as GameObject;
        // Re-parenting adds the clone to teamTeamLis at once, so the childCount checks in
        // RefreshNearTeambyData see it right away.
        tmpGo.transform.parent = teamTeamLis;
        tmpGo.transform.localScale = Vector3.one;
        return tmpGo.GetComponent<teamTeamItem>();
    }

    private List<team_info> _pubedTeamArr = new List<team_info>();
    /// <summary>
    /// Reply to get_pubed_team: the list is always stored, but it is filtered and drawn only while
    /// the pad is shown.
    /// </summary>
    public void get_publish_team(s2c_get_pubed_team_res data)
    {
        _pubedTeamArr = data.teaminfo;
        if (_shouldSetTeamPanel())
        {
            _getNearbyData();
        }
    }

    /// <summary>
    /// Keeps the published teams whose target equals CopyTpid and, when the player is in a team,
    /// leaves out the player's own team id; the filtered list then goes to RefreshNearTeambyData.
    /// </summary>
    void _getNearbyData()
    {
        if (_pubedTeamArr != null)
        {
            List<team_info> nearByTeam = new List<team_info>();
            for (int i = 0; i < _pubedTeamArr.Count; i++)
            {
                // team_id 0 means no team of the player's own could be in the list, so only the
                // target filter applies.
                if (GameDataManager.teamData.team_id == 0)
                {
                    if (CopyTpid == _pubedTeamArr[i].ltpid)
                    {
                        nearByTeam.Add(_pubedTeamArr[i]);
                    }
                }
                else
                {
                    if (GameDataManager.teamData.team_id != _pubedTeamArr[i].tid && CopyTpid == _pubedTeamArr[i].ltpid)
                    {
                        nearByTeam.Add(_pubedTeamArr[i]);
                    }
                }
            }
            if (nearByTeam != null)
            {
                RefreshNearTeambyData(nearByTeam);
            }
        }

    }
    /// <summary>
    /// Reuses the children of teamTeamLis as a pool: surplus children are hidden, missing ones are
    /// cloned, and the first data.Count children get the data and are shown. With 5 children and 3
    /// teams, children 3 and 4 are hidden and 0 to 2 are filled.
    /// </summary>
    void RefreshNearTeambyData(List<team_info> data)
    {
        if (data == null || data.Count <= 0)
        {
            noLabel.SetActive(true);
        }
        else
        {
            noLabel.SetActive(false);
        }
        if (data != null)
        {

            // An empty list hides every child and shows noLabel.
            if (teamTeamLis.childCount > data.Count)
            {
                for (int i = data.Count; i < teamTeamLis.childCount; ++i)
                {
                    teamTeamLis.GetChild(i).gameObject.SetActive(false);
                }

                for (int i = 0; i < data.Count; ++i)
                {
                    teamTeamLis.GetChild(i).GetComponent<teamTeamItem>().SetData(data[i]);
                    teamTeamLis.GetChild(i).gameObject.SetActive(true);
                }
            }
            else if (teamTeamLis.childCount < data.Count)
            {
                // CreatTeamItem returns a component that is not used here; the new children are
                // reached again by index in the fill loop that follows.
                for (int i = teamTeamLis.childCount; i < data.Count; ++i)
                {
                    CreatTeamItem();
                }
                for (int i = 0; i < data.Count; ++i)
                {
                    teamTeamLis.GetChild(i).GetComponent<teamTeamItem>().SetData(data[i]);
                    teamTeamLis.GetChild(i).gameObject.SetActive(true);
                }
            }
            else if (teamTeamLis.childCount == data.Count)
            {
                for (int i = 0; i < data.Count; ++i)
                {
                    teamTeamLis.GetChild(i).GetComponent<teamTeamItem>().SetData(data[i]);
                    teamTeamLis.GetChild(i).gameObject.SetActive(true);
                }
            }
            // The UIGrid on the list parent is enabled after every refresh.
            teamTeamLis.GetComponent<UIGrid>().enabled = true;
        }

    }

    /// <summary>
    /// Page 1 is the only index that shows teampage; other indexes leave its state as it was.
    /// </summary>
    void _changeTog()
    {
        if (_CurPageIndex == 1)
        {
            teampage.SetActive(true);

        }
    }

    /// <summary>
    /// Clears the local selection each time the pad is disabled, so the next open starts from the
    /// server target or from no target.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        CopyTpid = 0;
    }
    #region 基类接口（PadBase）

    /// <summary>
    /// Showing the pad records the page, rebuilds the own-team view, resolves which target list to
    /// open, and refreshes the level labels; hiding it only calls the base.
    /// </summary>
    public override void ShowPad(bool isShow, int index = 1)
    {
        // The index argument is not forwarded to the base call.
        base.ShowPad(isShow);

        if (isShow)
        {
            _CurPageIndex = index;
            _changeTog();
            _setTeamPanelInfo();
            _openPanlLogic();
            SetFbLv();
        }
    }
    /// <summary>
    /// One-shot request from SetSelectCopMap to open a given list on the next _openPanlLogic
    /// instead of following the team state.
    /// </summary>
    bool SelectCopMap = false;
    /// <summary>
    /// type 0 opens the type 1 list and type 1 opens the type 2 list when the pad next runs
    /// _openPanlLogic.
    /// </summary>
    public void SetSelectCopMap(int type, bool bl)
    {
        SelectCopMap = bl;
        SelectCurrentType = type;
    }
    /// <summary>
    /// Decides which list the panel opens on. A pending SetSelectCopMap request wins and is
    /// consumed. Otherwise a player without a team or without a server target lands on toggle1 with
    /// no target. A team with a target opens whichever config list holds that target id.
    /// </summary>
    void _openPanlLogic()
    {
        if (SelectCopMap)
        {
            if (SelectCurrentType == 0)
            {
                OnClickExpfb();
            }
            else if (SelectCurrentType == 1)
            {
                OnClickBaoShifb();
            }

            if (!list2Tween.activeSelf)
            {
                list2Tween.SetActive(true);
            }
            // Cleared after use, so later opens follow the team state again.
            SelectCopMap = false;
        }
        else
        {
            // Either condition alone is enough to show the no-target view.
            if (GameDataManager.teamData.team_id == 0 || NowServCopyTpid == 0)
            {
                toggle1.Set(true);
                CopyTpid = 0;
                setTitleMsg();
                SetTeamTeamData();
            }
            else
            {
                toggle2.Set(true);

                Variant dataCfg = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(1);
                Variant baodiCfg = LoadConfigManager.clientGeneralConfig.GetSinglelvlInfos(2);
                // Matching is done on the split strings, so NowServCopyTpid is converted to its
                // decimal text first.
                string[] expid = dataCfg[0]["ltpid"]._str.split(",");
                string[] baidupid = baodiCfg[1]["ltpid"]._str.split(",");
                if (expid.Contains(NowServCopyTpid.ToString()))
                {
                    OnClickExpfb();
                }

                // Both checks run; if an id appeared in both lists, the type 2 selection would run
                // second and win.
                if (baidupid.Contains(NowServCopyTpid.ToString()))
                {
                    OnClickBaoShifb();
                }
            }
        }

    }

    public void close()
    {
        ShowPad(false);
    }
    #endregion

    #region 界面元素事件处理

    /// <summary>
    /// Rebuilds the own-team page directly without the target and level logic that ShowPad also
    /// runs.
    /// </summary>
    public void initTeamPanel()
    {
        _CurPageIndex = 1;
        _changeTog();
        _setTeamPanelInfo();
    }

    /// <summary>
    /// Flips CheckBoxApplyStatus locally and plays the UI click sound; nothing is sent from here.
    /// </summary>
    public void setAutoReceive()
    {
        if (GameDataManager.teamData.CheckBoxApplyStatus)
            GameDataManager.teamData.CheckBoxApplyStatus = false;
        else
            GameDataManager.teamData.CheckBoxApplyStatus = true;

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// Asks the server to set direct joining to the opposite of the current CheckBoxInvStatus; the
    /// local flag itself is not changed here.
    /// </summary>
    public void setReceiveApply()
    {
        if (GameDataManager.teamData.CheckBoxInvStatus)
            GameDataManager.teamData.msg_set_dir_join(false);
        else
            GameDataManager.teamData.msg_set_dir_join(true);

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// Assigns a slot state: 0 for the player's own slot or an online member with a nonzero iid, 1
    /// for an online member whose iid lookup returns 0, and 2 for an offline member.
    /// </summary>
    public void SetInviteTeamPlayer(teamprefab itemdata)
    {
        if (PlayerManager.characterInfo.cid == itemdata.cid)
        {
            itemdata.SetPlyState(0);//自己
        }
        else
        {
            // The iid lookup happens before the online check, so it runs for offline members too.
            uint iid = RemotePlayerManager.Instance.get_iid_by_cid(itemdata.cid);
            if (itemdata.online)
            {
                if (iid != 0)
                {
                    itemdata.SetPlyState(0);
                }
                else
                {
                    itemdata.SetPlyState(1);
                }
            }
            else
            {
                itemdata.SetPlyState(2);
            }
        }
    }


    /// <summary>
    /// Builds a text about the team from language table templates: the member count, the leader
    /// name, one line per other member with the away text when they are not found in
    /// RemotePlayerInfos, and a note chosen by the member count.
    /// </summary>
    private void _openTips()
    {
        // No team members, or a null list, means nothing to build.
        if (_selfTeamMates == null || _selfTeamMates.Count == 0)
        {
            return;
        }

        Dictionary<uint, RemotePlayerInfo> playerInfoDict = RemotePlayerManager.Instance.RemotePlayerInfos;
        string tips;
        string text = SystemManager.database.GetLanguagePark("UIMUTeaminfo", "curTeamNum");
        text = DebugTrace.Printf(text, new[] { _selfTeamMates.Count.ToString() });
        tips = text;
        string text2 = SystemManager.database.GetLanguagePark("UIMUTeaminfo", "teamLeader");
        string leaderName = string.Empty;
        string teamMemberText = SystemManager.database.GetLanguagePark("UIMUTeaminfo", "teamMember");
        string members = string.Empty;
        string idleFlag = string.Empty;
        string awayFlag = SystemManager.database.GetLanguagePark("UIMUTeaminfo", "away");
        // For other members the away text is kept only if the loop ends without finding their cid
        // among the remote player values.
        for (int i = 0; i < _selfTeamMates.Count; i++)
        {
            team_teammate teamMates = _selfTeamMates[i];

            if (teamMates.cid == GameDataManager.teamData.team_leader)
            {
                leaderName = teamMates.name;
                foreach (var info in playerInfoDict)
                {
                    uint cid = info.Key;

                    if (cid == teamMates.cid)
                    {
                        break;
                    }
                    leaderName = leaderName + awayFlag;
                }
            }
            else
            {
                string teamMateName = teamMates.name;
                foreach (var info in playerInfoDict)
                {
                    RemotePlayerInfo remoteInfo = info.Value;
                    if (remoteInfo.cid == teamMates.cid)
                    {
                        idleFlag = string.Empty;
                        break;
                    }
                    else
                    {
                        idleFlag = awayFlag;
                    }
                }

                members += teamMemberText + teamMateName + idleFlag + "{br}";
            }
        }

        // "{br}" stands in when there are no other members, so the leader line still ends with a
        // break.
        if (members == string.Empty)
        {
            members = "{br}";
        }
        text2 = DebugTrace.Printf(text2, new[] { leaderName });
        tips = tips + text2;
        tips = tips + members;
        string memNumStirng = SystemManager.database.GetLanguagePark("UIMUTeaminfo", "tips_memnum_" + _selfTeamMates.Count.ToString());
        tips = tips + memNumStirng;

        if (IsShow())
        {
        }
    }

    /// <summary>
    /// Creates a team for the selected target with the cost and difficulty from SvrLevelData, then
    /// switches direct joining on.
    /// </summary>
    public void creatTeam()
    {
        GameDataManager.teamData.create_teamToLtpid((uint)CopyTpid, (uint)ctop, diff_lvl);
        GameDataManager.teamData.msg_set_dir_join(true);
    }

    public void leaveTeam()
    {
        UIToolTipManager.Instance.ShowDialogTip("파티를 나가시겠습니까？",
            _yesLeave, null);

    }
    /// <summary>
    /// Leaves the team without confirmation; leaveTeam routes here only after the dialog is
    /// accepted.
    /// </summary>
    public void _yesLeave()
    {
        GameDataManager.teamData.leave_team();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// Only page 3 re-requests the published teams; every call still plays the click sound.
    /// </summary>
    public void refrsh()
    {
        if (_CurPageIndex == 3)
        {
            _refreshPubedTeamData();
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);

    }

    /// <summary>
    /// Starts a one-second loop with the given callback and stores it in _timerHandle, replacing
    /// the previous handle.
    /// </summary>
    void SetRefrshGret(Action fun)
    {
        _timerHandle = APP.Instance.timer.doLoop(1000, fun) as TimerHandler;

    }
    /// <summary>
    /// Opens the recruit text box: without a server target a fixed text is offered, otherwise the
    /// text names the level range min..max from the last SvrLevelData scan and the dungeon name.
    /// </summary>
    public void openSendTeamMsg()
    {
        if (NowServCopyTpid == 0)
        {
            UIToolTipManager.Instance.ShowWriteTip("파티원모집", "보내기",
            "파티모집중입니다！", _sendTeamMsg);
        }
        else
        {
            UIToolTipManager.Instance.ShowWriteTip("파티원모집", "보내기",
               min + "레벨—" + max + "레벨" + SystemManager.database.GetLanguagePark("zuduifuben", "zuduifuben_" + NowServCopyTpid) + "파티해요~！", _sendTeamMsg);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    /// <summary>
    /// Posts a recruit message to chat channel 7 with a link in front of the player's text; an
    /// empty or null text sends nothing.
    /// </summary>
    public void _sendTeamMsg(string msg)
    {
        // Both empty and null text are dropped before anything is sent.
        if (msg == string.Empty || msg == null)
        {
            return;
        }
        else
        {

            int applyorInvite;
            if (GameDataManager.teamData.CheckBoxInvStatus)
            {
                applyorInvite = 1;
            }
            else
            {
                applyorInvite = 0;
            }
            // The link carries team id, an apply-or-invite flag, target and difficulty separated
            // by underscores: team 7, CheckBoxInvStatus on, target 0 and diff_lvl 1 give
            // "ApplyTeam_7_1_0_1". The visible text shows the member count out of 5.
            msg = "[url=ApplyTeam_" + GameDataManager.teamData.team_id + "_" + applyorInvite + "_" + NowServCopyTpid + "_"
                + diff_lvl + "][u][00ff00]<파티신청(" + _selfTeamMates.Count + "/5)>[-][/u][/url]" + msg;
        }
        GameDataManager.chatData.chat_msg(7, msg, 0);
    }


    /// <summary>
    /// At most every two minutes of server time, queries detail info for each member and, while the
    /// pad is shown, rebuilds the own-team view. A team of two or more also reports a "party_play"
    /// retention event to Adbrix.
    /// </summary>
    void _onRefreshTeamPanel()
    {
        // The throttle check also moves the next allowed time forward, so calling it counts as
        // using the slot.
        if (_shouldUpdateTeamMbInfo())
        {
            for (int i = 0; i < _selfTeamMates.Count; i++)
            {
                team_teammate mate = _selfTeamMates[i];
                RemotePlayerManager.Instance.GetPlayerInfoByCid(mate.cid, _getTeamMbDetailInfo);
            }

            if (_shouldSetTeamPanel())
            {
                _setTeamPanelInfo();
            }
        }

        // This check does not depend on the throttle, so the event is sent on every call while two
        // or more members are listed.
        if (_selfTeamMates.Count >= 2)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("party_play");
        }
    }

    /// <summary>
    /// Returns true once server time reaches the stored deadline and pushes the deadline 120000 ms
    /// ahead; at 1000000 ms the next allowed call is at 1120000 ms.
    /// </summary>
    bool _shouldUpdateTeamMbInfo()
    {
        if (NetSocket.Connection.cur_server_tm >= _update_teamMbInfo_tm)
        {
            _update_teamMbInfo_tm = NetSocket.Connection.cur_server_tm + _update_teamMbInfo_tmspace;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Reply to the member detail query: copies carrlvl into the matching member and drops the cid
    /// from the pending backActlist.
    /// </summary>
    void _getTeamMbDetailInfo(uint cid, s2c_query_ply_info_res info)
    {
        for (int i = 0; i < _selfTeamMates.Count; i++)
        {
            if (_selfTeamMates[i].cid == cid)
            {
                _selfTeamMates[i].carrlvl = info.carrlvl;
                break;
            }
        }
        // The cid is removed from backActlist whether or not a matching member was found.
        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }
    /// <summary>
    /// The team views are only rebuilt while the pad is shown; IsShow comes from PadBase.
    /// </summary>
    private bool _shouldSetTeamPanel()
    {
        if (IsShow())
        {
            return true;
        }

        return false;
    }

    private bool _shouldSetTeamInfo()
    {
        return IsShow();
    }

    /// <summary>
    /// Recomputes the away flags first, because the slot refresh below reads member data that
    /// depends on them.
    /// </summary>
    private void _setTeamPanelInfo()
    {
        // Runs on every page; the own-team rebuild below runs only on page 1.
        _teamMemberIsNear();
        if (_CurPageIndex == 1)
        {
            _alwaysSetTeamInfo();
        }
    }

    /// <summary>
    /// Order matters: idx is sorted first, then member info requests may go out, then the buttons
    /// and slots are redrawn from the sorted list.
    /// </summary>
    private void _alwaysSetTeamInfo()
    {
        _updateTeamMemberIdx();

        _updateTeammateInfo();

        SetSelfTeamInfo();

        // Without a team every member slot is hidden instead of refreshed.
        if (GameDataManager.teamData.selfHasTeam)
        {
            RefreshSelfTeamMates(_selfTeamMates);
        }
        else
        {
            if (_teamMemberArr != null)
            {
                for (int i = 0; i < _teamMemberArr.Length; ++i)
                {
                    _teamMemberArr[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Switches between the create button and the quit button by membership; the recruit button is
    /// shown only to the leader.
    /// </summary>
    void SetSelfTeamInfo()
    {
        if (GameDataManager.teamData.selfHasTeam)
        {
            CreatTeamBtn.SetActive(false);
            QuitTeamBtn.SetActive(true);
            if (GameDataManager.teamData.isLeader)
            {
                recruitBtn.SetActive(true);
            }
            else 
            {
                recruitBtn.SetActive(false);
            }
        }
        else
        {
            CreatTeamBtn.SetActive(true);
            QuitTeamBtn.SetActive(false);
            recruitBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Fixed slot objects for team members, filled in list order by RefreshSelfTeamMates.
    /// </summary>
    public teamprefab[] _teamMemberArr;

    /// <summary>
    /// 刷新当前队伍页面
    /// </summary>
    /// <param name="plyArr"></param>
    public void RefreshSelfTeamMates(List<team_teammate> plyArr)
    {
        // Every slot is cleared and shown first, so slots beyond the member count stay visible but
        // empty; only the leader can click slots.
        for (int i = 0; i < _teamMemberArr.Length; i++)
        {
            _teamMemberArr[i].SetData(null);
            if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
            {
                _teamMemberArr[i].SetIsClick(true);
            }
            else
            {
                _teamMemberArr[i].SetIsClick(false);
            }

            _teamMemberArr[i].gameObject.SetActive(true);
        }

        // Precondition: plyArr must not have more entries than _teamMemberArr has slots, or the
        // index goes out of range.
        for (int i = 0; i < plyArr.Count; ++i)
        {
            team_teammate info = plyArr[i];
            _teamMemberArr[i].SetData(info);
            SetInviteTeamPlayer(_teamMemberArr[i]);
        }
    }

    /// <summary>
    /// Marks each member as far away unless their cid is a key of RemotePlayerInfos; members with
    /// cid 0 always stay far away.
    /// </summary>
    void _teamMemberIsNear()
    {
        if (_selfTeamMates == null)
        {
            return;
        }

        Dictionary<uint, RemotePlayerInfo> dict = RemotePlayerManager.Instance.RemotePlayerInfos;
        for (int i = 0; i < _selfTeamMates.Count; i++)
        {
            // The flag is reset on every pass, so a member who left the remote list is marked far
            // away again.
            _selfTeamMates[i].isFaraway = true;
            if (_selfTeamMates[i].cid > 0)
            {
                foreach (var itor in dict)
                {
                    uint cid = itor.Key;
                    RemotePlayerInfo remoteInfo = itor.Value;

                    if (_selfTeamMates[i].cid == cid)
                    {
                        _selfTeamMates[i].isFaraway = false;
                    }
                }
            }
        }
    }

    #endregion

    #region 接口　pubTeamList.rb

    private void _refreshPubedTeamData()
    {
        GameDataManager.teamData.get_pubed_team();
    }

    private List<team_join_reqs> _applyTeamArr = new List<team_join_reqs>();
    public void set_join_reqs(List<team_join_reqs> reqs)
    {
        _applyTeamArr = reqs;
    }
    #endregion
    /// <summary>
    /// Interval added to _lastUpdateTm by _updateTeammateInfo: 5 * 60 * 1000 = 300000.
    /// </summary>
    protected int UPDATE_TM = 5 * 60 * 1000;


    /// <summary>
    /// 更新队伍成员索引(主要是排序，队长总是第一位)
    /// </summary>
    protected void _updateTeamMemberIdx()
    {
        // The leader gets idx 0, members before the leader get their list position plus one, and
        // members after it keep their position. For [A, B, L, C] with L as leader this gives A=1,
        // B=2, L=0, C=3.
        if (_selfTeamMates != null)
        {
            bool foundLeader = false;
            for (uint i = 0; i < _selfTeamMates.Count; i++)
            {
                team_teammate ply = _selfTeamMates[(int)i];
                if (ply.idx > 0)
                {
                    ply.idx = 0;
                }

                // A positive idx has already been reset to 0 above, so the leader ends at 0
                // without a separate assignment.
                if (GameDataManager.teamData.team_leader == ply.cid)
                {
                    foundLeader = true;
                }
                else if (foundLeader)
                {
                    ply.idx = (int)i;
                }
                else
                {
                    ply.idx = (int)i + 1;
                }
            }
        }
    }

    /// <summary>
    /// Next time, compared against whole seconds of server time, at which _updateTeammateInfo may
    /// query members again.
    /// </summary>
    protected long _lastUpdateTm;
    protected void _updateTeammateInfo()
    {
        // Server time is cut to whole seconds before it is compared with _lastUpdateTm.
        Int32 tm = (Int32)(NetSocket.Connection.cur_server_tm / 1000);
        if (tm < this._lastUpdateTm)
        {
            return;
        }

        // The deadline is pushed forward before the requests go out, so a call made before it
        // passes does nothing.
        this._lastUpdateTm = tm + this.UPDATE_TM;

        if (_selfTeamMates != null)
        {
            for (int i = 0; i < _selfTeamMates.Count; i++)
            {
                RemotePlayerManager.Instance.GetPlayerInfoByCid(_selfTeamMates[i].cid, PlyInfoRes);
            }
        }
    }

    /// <summary>
    /// Builds the team text only when a member list has been received.
    /// </summary>
    private void _setTeamInfo()
    {
        if (_selfTeamMates != null)
        {
            _openTips();
        }
    }

    //设置当前是否有队伍
    public void SetIsAddTeam(bool bl)
    {
        youdui.SetActive(bl);
        wudui.SetActive(!bl);
    }

    public void setApplyRed(bool bl)
    {
        applyRed.SetActive(bl);
    }

    #region 接口 team.rb

    private List<team_teammate> _selfTeamMates = null;
    /// <summary>
    /// Server member list: it replaces the stored list, runs the throttled detail refresh on the
    /// first call only, recomputes the away flags, and passes each member through add_teammate.
    /// </summary>
    public void set_teammates(List<team_teammate> plys)
    {
        _selfTeamMates = plys;


        // _isRegProcess keeps later member lists from calling _onRefreshTeamPanel again.
        if(!_isRegProcess)
        {
            _onRefreshTeamPanel();
            _isRegProcess = true;
        }

        _teamMemberIsNear();

        // Each member goes through add_teammate, so any pending join request from that cid is
        // cleared and the panel is rebuilt once per member.
        for (int i = 0; i < plys.Count; i++)
        {
            team_teammate ply = plys[i];
            add_teammate(ply);
        }
        openTeamInfo();
        
    }

    /// <summary>
    /// Handles one joined member: removes the first pending join request with the same cid, asks
    /// for info on anyone other than the player, and rebuilds the panel and team text while the pad
    /// is shown.
    /// </summary>
    public void add_teammate(team_teammate ply)
    {
        // Only the first matching request is removed; a duplicate request from the same cid would
        // stay in the list.
        if (_applyTeamArr != null)
        {
            team_join_reqs temp = null;
            for (int i = 0; i < _applyTeamArr.Count; i++)
            {
                temp = _applyTeamArr[i];
                if (temp.cid == ply.cid)
                {
                    _applyTeamArr.RemoveAt(i);
                    break;
                }
            }
        }
      
        // The player's own cid is skipped, so no info query is sent for the local character.
        if(ply.cid!= PlayerManager.characterInfo.cid)
         RemotePlayerManager.Instance.GetPlayerInfoByCid(ply.cid, PlyInfoRes);

        if (_shouldSetTeamPanel())
        {
            _setTeamPanelInfo();
        }
        if (_shouldSetTeamInfo())
        {
            _setTeamInfo();
        }
    }

    /// <summary>
    /// 退出改队伍，清空队伍成员信息
    /// </summary>
    public void changeAllTeamMate()
    {
        // Hides every child of TeamPrefabList and replaces the member list with an empty one; a
        // null list is left untouched.
        if (_selfTeamMates != null)
        {
            for (int i = 0; i < TeamPrefabList.childCount; i++)
            {
                TeamPrefabList.GetChild(i).gameObject.SetActive(false);
            }
            _selfTeamMates = new List<team_teammate>();
        }
    }
    /// <summary>
    /// Clears the server target, the local target and the cost type; diff_lvl keeps its last value.
    /// </summary>
    public void SetLeave_teamData()
    {
        NowServCopyTpid = 0;
        CopyTpid = 0;
        ctop = 0;
    }
    /// <summary>
    /// When the removed cid is the player, the panel switches to the no-team layout and all targets
    /// are cleared before the shared refresh.
    /// </summary>
    public void remove_teammate(uint cid)
    {
        // Removal of another member only triggers the refresh below.
        if (cid == PlayerManager.characterInfo.cid)
        {
            SetIsAddTeam(false);
            SetLeave_teamData();
        }
        OnTeamChange();
    }

    /// <summary>
    /// Rebuilds the own-team view, the team text and the list choice, but only while the pad is
    /// shown.
    /// </summary>
    public void OnTeamChange()
    {
        if (_shouldSetTeamPanel())
        {
            _setTeamPanelInfo();
            _setTeamInfo();
            SetTeamTeamData();
        }
    }

    /// <summary>
    /// A leader change only rebuilds the own-team view; the header buttons are refreshed elsewhere
    /// by setTitleMsg.
    /// </summary>
    public void set_team_leader(uint cid)
    {
        if (_shouldSetTeamPanel())
        {
            _setTeamPanelInfo();
        }
    }
    #endregion

    /// <summary>
    /// Reply to GetPlayerInfoByCid: stores the data on the matching member and removes the cid from
    /// backActlist whether or not a match was found.
    /// </summary>
    protected void PlyInfoRes(uint cid, s2c_query_ply_info_res data)
    {
        for (int i = 0; i < _selfTeamMates.Count; ++i)
        {
            team_teammate ply = _selfTeamMates[i];
            if (ply.cid == cid)
            {
                ply.data = data;
                break;
            }
        }
        // The same cleanup runs in _getTeamMbDetailInfo.
        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }

    public void openTeamInfo()
    {
    }

    protected void _msgBox()
    {

    }

    /// <summary>
    /// 1 for the type 1 list, 2 for the type 2 list; it picks the chat template in enterLevel.
    /// </summary>
    int levelState;
    int NowServCopyTpid; //当前组队的ltpid
    /// <summary>
    /// Locally selected target id; 0 means no target, and it is compared with NowServCopyTpid
    /// throughout.
    /// </summary>
    int CopyTpid;
    /// <summary>
    /// Cost type read from the level config and sent with team and level requests; 0 leaves cost_tp
    /// unset in teamCreat.
    /// </summary>
    int ctop;
    /// <summary>
    /// Minimum member count of the selected level, shown in the header and checked by enterLevel.
    /// </summary>
    int minPly;
    /// <summary>
    /// Level range of the last entry read by SvrLevelData, used in the recruit text.
    /// </summary>
    int min, max;

    /// <summary>
    /// Countdown seconds after a refused entry; while above zero, setTitleMsg keeps the enter
    /// button grey.
    /// </summary>
    float leastTime = 0;
    /// <summary>
    /// One-second tick from the loop started in AskTeamBack: it decrements leastTime, shows the
    /// remaining seconds while above zero, and at zero or below hides the timer and restores the
    /// enter button.
    /// </summary>
    public void _updateTeampopTime()
    {
        // Once leastTime has gone below zero, later ticks return at once.
        if (leastTime < 0)
        {
            return;
        }

        leastTime--;

        // Starting from 10, the tenth tick reaches 0 and takes the else branch; the next tick
        // reaches -1 and takes it once more.
        if (leastTime > 0)
        {
            timer.text = "[ff0000]" + leastTime + "S[-]";
        }

        else
        {
            timer.gameObject.SetActive(false);

            enterCopyBtn.SetActive(true);
            enterCopyBtnGray.SetActive(false);
        }

    }
}
