/*
 * Drives the on-screen guide panel for a fixed-point boss stage and the team tab beside it.
 * _setModeD opens the panel: it resets the exp counters, shows the wait countdown, creates the
 * reward slots and fills them with the boss drops. After that, Update refreshes the stage timer
 * and boss health every frame and slides the left container between x = -339 and x = 24. The team
 * half fills the member slots with the leader first and drives a popup of action buttons for the
 * selected slot. Following a member is tracked by CurrentGenShuiInfo and isGenSui, and it is
 * cancelled when the panel is disabled.
 */
using System;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;
using UnityEngine;
using IgaworksUnityAOS;

public class PointGuide : MonoBehaviour
{
    public Transform ItemParent;
    private GuiBagItem[] bagitems;
    public UILabel BossName;
    public UILabel BossBlood;
    public UILabel num;
    public UILabel timeText;
    /// <summary>
    /// Slide state read by Update: 0 is idle, 1 slides the container right to 24 and 2 slides it
    /// left to -339.
    /// </summary>
    private int leftState;
    public GameObject LeftContainer1;
    public GameObject btn_arrow;
    private bool isPoint;   //是不是定点
    public UILabel ExpLabel;

    public GameObject wait;
    public UILabel waitleftTime;
    public UILabel waitTips;

    public GameObject level;
    public GameObject team;
    public GameObject hasTeam;
    public GameObject noTeam;
    
    /// <summary>
    /// Side the container last came to rest on: 1 means x = 24 and 2 means x = -339, which
    /// OnClickLeftFade uses to choose the direction.
    /// </summary>
    private int before = 2;

    
    /// <summary>
    /// Reused by OnClickExit to build the settlement lines, so it is cleared before each use.
    /// </summary>
    public List<string> bagItemList = new List<string>();

    public template_main_team[] hasTeamList;

    public GameObject arrBtnGo;
    public GameObject[] ArrButton;

    public GameObject genzhanzhong;
    /// <summary>
    /// Slot last opened through OnClickItemInfo; every action-button handler and its confirm
    /// callback acts on this member's data.
    /// </summary>
    private template_main_team CurrentInfo;
    /// <summary>
    /// Slot that currently shows the follow marker, or null; it is kept apart from CurrentInfo so
    /// the marker survives selecting other slots.
    /// </summary>
    private template_main_team CurrentGenShuiInfo;
    private bool isGenSui;

    public double _startTm;
    /// <summary>
    /// Starts the slide only when the container rests exactly at -339, so clicks made while it is
    /// moving are ignored. The exact float compare works because Update snaps the container to that
    /// value.
    /// </summary>
    public void OnClickLeftFadeOut()
    {
        if (this.LeftContainer1.transform.localPosition.x == -339)
        {
            this.leftState = 1;
        }
    }

    /// <summary>
    /// Resets the guide mode and cancels any follow, so hiding the panel also stops auto-following
    /// a teammate.
    /// </summary>
    void OnDisable()
    {
        GUIManager.CopyGuidePanel.copyType = 0;
        this.OnClickArrbtnQuxiao();
    }


    /// <summary>
    /// Responds only to the toggle that has just been switched on in group 77; switching to the
    /// team tab also refreshes the has-team/no-team view.
    /// </summary>
    public void ToggleChange()
    {
        if (UIToggle.current.value && UIToggle.current.group == 77)
        {
            switch (UIToggle.current.name)
            {
                case "leveltoggle":
                    level.SetActive(true);
                    team.SetActive(false); 
                    break;
                case "teamtoggle":
                    level.SetActive(false);
                    team.SetActive(true); 
                    OnClickTeamBtn();
                    break;
            }
        }
    }

	private string bossid;
    /// <summary>
    /// Starts the leftward slide only when the container rests exactly at 24.
    /// </summary>
    public void OnClickLeftFadeIn()
    {
        if (this.LeftContainer1.transform.localPosition.x == 24)
        {
            this.leftState = 2;
        }
    }
    /// <summary>
    /// Reverses the last resting side: from 24 (before == 1) it slides left, otherwise it slides
    /// right.
    /// </summary>
    public void OnClickLeftFade()
    {
        if (before == 1)
            OnClickLeftFadeIn();
        else
            OnClickLeftFadeOut();
    }

    /// <summary>
    /// Schedules two one-shot timer calls: a toggle at 4000, then a leftward slide at 8000. The
    /// second call does nothing unless the container is resting at 24 by then.
    /// </summary>
    public void OnPlayerIn()
    {
        APP.Instance.timer.doOnce(4000, OnClickLeftFade);
        APP.Instance.timer.doOnce(8000, OnClickLeftFadeIn);
    }

    private float gap = 0f;
    /// <summary>
    /// Boss state is rebuilt every frame while the panel is active, so the health text needs no
    /// event to stay current.
    /// </summary>
    void Update()
    {
        if (this.gameObject.activeInHierarchy)
        {
            this.onPointProcess();
            this._setBossState();
            if (Time.realtimeSinceStartup - gap > 2f)
            {
                gap = Time.realtimeSinceStartup;
            }
        }

        if (this.leftState == 1)
        {
            // Moves 10 units per frame: from -339 it takes 37 frames to pass 24 (reaching 31),
            // then it is snapped back to exactly 24.
            this.LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
            Vector3 pos = this.LeftContainer1.transform.localPosition;
            if (pos.x >= 24)
            {
                this.leftState = 0;
                before = 1;
                btn_arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
                this.LeftContainer1.transform.localPosition = new Vector3(24f, 0, 0);
            }
            
        }
        else if (this.leftState == 2)
        {
            // Going the other way, 37 steps take 24 to -346, which is then snapped to -339 so
            // OnClickLeftFadeIn's equality check can match later.
            this.LeftContainer1.transform.localPosition += new Vector3(-10, 0, 0);
            if (this.LeftContainer1.transform.localPosition.x <= -339)
            {
                this.leftState = 0;
                before = 2;
                btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
                this.LeftContainer1.transform.localPosition = new Vector3(-339f, 0, 0);
            }
        }
    }

    public void onPointProcess()
    {
        // Server time is divided by 1000 to compare it in seconds with _endTm; the countdown only
        // updates while the end time is still ahead.
        long time = NetSocket.Connection.cur_server_tm / 1000;
        if (GUIManager.CopyGuidePanel._endTm > time)
        {
            string cha = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)time, true);
            this.timeText.text = cha;

            if (this.wait.activeInHierarchy)
            {
                int waittime = GUIManager.CopyGuidePanel.getwaitTime();
                // The wait overlay hides itself when its countdown reaches zero, so the wait only
                // ends here or in _setModeD.
                if (waittime <= 0)
                {
                    this.waitleftTime.text = "0S";
                    this.wait.SetActive(false);
                }
                else
                {
                    this.waitleftTime.text = waittime + "S";
                }
            }
        }
    }

    public void SetKillCnt(string txt)
    {
        if (this.num != null)
        {
            this.num.text = txt;
        }
    }

    private int _expF = 0;
    private int _teamF = 0;
    /// <summary>
    /// Exp is added only when exp &gt; 0, and teamexp counts as part of it. For example, two calls
    /// with (100, 20) give _expF = 200 and _teamF = 40, so the label shows "160+40" followed by the
    /// team-exp suffix. A call with exp &lt;= 0 only redraws the label.
    /// </summary>
    public void _updateGetEXP(int exp,int teamexp)
    {
        if (exp > 0)
        {
            _expF += exp;
            _teamF += teamexp;
        }

        if (_teamF > 0)
        {
            ExpLabel.text = (_expF - _teamF).ToString() + "+" + _teamF + SystemManager.database.GetLanguagePark("uitips", "teamexp");
        }
        else
        {
            ExpLabel.text = _expF.ToString();
        }
    }

    /// <summary>
    /// 设置boss血量
    /// </summary>
    private void _setBossState()
    {
        uint mapid = GUIManager.CopyGuidePanel._getCurMap();
        this.bossid = GUIManager.CopyGuidePanel._curClientConf["boss"]._str;

        this.BossName.text = SystemManager.database.GetLanguagePark("monName", this.bossid);

        this.BossBlood.text = this.BossName.text + "의 남은체력:100%";

        var boss = GameDataManager.worldboss.GetCurMapBoss((this.bossid).ToUint());
        long time = NetSocket.Connection.cur_server_tm / 1000;
        if (boss != null)
        {
            if (boss.respawntm < time)
            {
                this.BossBlood.text = this.BossName.text + "의 남은체력:100%";

                foreach (var _data in MonsterManager.Instance.MonsterControllers)
                {
                    if (_data.Value.mid == this.bossid.ToInt())
                    {
                        if (_data.Value.isDead())
                        {
                            this.BossBlood.text = this.BossName.text + "  [f90808]처치";
                        }
                        else
                        {
                            float percent = 0;
                            // The percentage is truncated when cast to int: 4500 of 6000 hp gives
                            // 75.
                            percent = (float)_data.Value.components.health.currenthp / (float)_data.Value.components.health.maxHp * 100;
                            this.BossBlood.text = this.BossName.text + "의 체력：" + (int)percent + "%";
                        }
                    }
                }
            }
            else
            {
                this.BossBlood.text = this.BossName.text + "  [f90808]처치";
            }
        }
    }

    /// <summary>
    /// Fills the reward slots only for a non-empty array, so SetAward must have created the slots
    /// first.
    /// </summary>
    private void _setBossDrop()
    {
        Variant drop = GUIManager.CopyGuidePanel._getDropItem();
        if (drop.isArr)
        {
            if (drop.Count > 0)
            {
                List<Variant> array = drop._arr;
                if (array != null)
                {
                    this.SetBagItem(array);
                }
            }
        }
    }

    /// <summary>
    /// Fills the slots in drop order by template id; data.Count must not exceed the slots created
    /// by SetAward.
    /// </summary>
    public void SetBagItem(List<Variant> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            this.bagitems[i].SetActive(true);
            this.bagitems[i].SetValue(data[i]["tpid"]._int32);
        }
    }

	private void SetAward()
	{
		// Slots are created once and reused on later entries, so SetBagItem only has to overwrite
		// them.
		if(this.bagitems == null)
			this.bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform, 4, 76);
	}

    /// <summary>
    /// Refreshes only when the spawned id matches the configured boss id.
    /// </summary>
    public void flushBossSpawn(uint data)
    {
        if (this.gameObject.activeInHierarchy)
        {
            if (data == GUIManager.CopyGuidePanel._curClientConf["boss"]._uint)
            {
                this._setBossState();
            }
        }
    }

    /// <summary>
    /// Entry point of the mode. Counters are reset before the first redraw, and SetAward runs
    /// before _setBossDrop because the drops are written into those slots. copyType 1 lasts until
    /// OnDisable sets it back to 0.
    /// </summary>
    public void _setModeD()
    {
        //waittime获取
        int waittime = GUIManager.CopyGuidePanel.getwaitTime();
        if (waittime > 0)
        {
            this.wait.SetActive(true);
            this.waitleftTime.text = waittime.ToString() + "S";
            this.waitTips.text = SystemManager.database.GetLanguagePark("waittips", "point");
        }
        else
            wait.SetActive(false);

        this.ExpLabel.text = "0";

        GUIManager.CopyGuidePanel.copyType = 1;
        GUIManager.CopyGuidePanel.Point.SetActive(true);

        this._expF = 0;
        this._teamF = 0;
        this.SetAward();
        this._setBossState();
        this._setBossDrop();
        this.OnPlayerIn();
    }

    /// <summary>
    /// Starts auto-kill at the map and x, y coordinates from the current client config.
    /// </summary>
    public void GotoKill()
    {
        uint mapid = GUIManager.CopyGuidePanel._getCurMap();
        uint x = GUIManager.CopyGuidePanel._curClientConf["x"]._uint;
        uint y = GUIManager.CopyGuidePanel._curClientConf["y"]._uint;
        GUIManager.CopyGuidePanel.autokillmon(mapid, x, y);
    }

    /// <summary>
    /// Compares with bossid, which _setBossState sets, and redraws once for every entering monster
    /// that matches.
    /// </summary>
    public void _onAddMon(s2c_monster_enter_zone data)
    {
        if (this.gameObject.activeInHierarchy)
        {
            for (int i = 0; i < data.monsters.Count; i++)
            {
                if (data.monsters[i].mid == this.bossid.ToInt())
                    this._setBossState();
            }
        }
    }


    /// <summary>
    /// Shows the total exp gathered since _setModeD as a settlement tip, then plays the UI sound
    /// and reports a retention event.
    /// </summary>
    public void OnClickExit()
    {
        this.bagItemList.Clear();
        this.bagItemList.Add("획득경험치：" + this._expF.ToString() + '\n');
        UIToolTipManager.Instance.ShowSettlementTip(this.bagItemList, true, 3);

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        IgaworksUnityPluginAOS.Adbrix.retention("dungeon_time_d2");
    }

    /********************************************组队系统****************************************/

    public void OnClickTeamBtn()
    {
        // A team_id of zero or below means the player has no team.
        if (GameDataManager.teamData.team_id <= 0)
        {
            this.hasTeam.SetActive(false);
            this.noTeam.SetActive(true);
        }
        else
        {
            this.hasTeam.SetActive(true);
            this.noTeam.SetActive(false);
        }
    }

    /// <summary>
    /// Every slot is cleared first, so slots beyond the new member count end up empty. Sorting puts
    /// the leader in slot 0, which gets the leader mark. teamJoins must not have more members than
    /// hasTeamList has slots. The click handler is attached only once per slot.
    /// </summary>
    public void set_Team_reqs(List<team_teammate> teamJoins)
    {
        OnClickTeamBtn();

        for (int i = 0; i < hasTeamList.Length; i++)
        {
            hasTeamList[i].SetPlayerData(null);
        }

        SotrTeamList(teamJoins);

        for (int i = 0; i < teamJoins.Count; i++)
        {
            hasTeamList[i].SetPlayerData(teamJoins[i]);
            if (hasTeamList[i].ActionOnClick == null)
            {
                hasTeamList[i].ActionOnClick = OnClickItemInfo;
            }
            hasTeamList[i].SetSelectbg(false);
            if (i == 0)
            {
                hasTeamList[i].SetTeamLeader();
            }
            CheckGenShui();
        }
    }

    /// <summary>
    /// Looks for the slot whose member's instance id equals the current follow id and marks it,
    /// returning as soon as it finds one. Only reaching the last slot without a match hides
    /// genzhanzhong and clears isGenSui.
    /// </summary>
    private void CheckGenShui()
    {
        for (int i = 0; i < hasTeamList.Length; i++)
        {
            if (hasTeamList[i].data != null)
            {
                uint iid = RemotePlayerManager.Instance.get_iid_by_cid(hasTeamList[i].data.cid);
                hasTeamList[i].SetGenSui(false);
                if (RemotePlayerManager.Instance.GetFollowId() != 0 && RemotePlayerManager.Instance.GetFollowId() == iid)
                {
                    CurrentGenShuiInfo = hasTeamList[i];
                    CurrentGenShuiInfo.SetGenSui(true);
                    genzhanzhong.SetActive(true);
                    isGenSui = true;
                    return;
                }
            }
            if (i == hasTeamList.Length - 1)
            {
                genzhanzhong.SetActive(false);
                isGenSui = false;
            }
        }
    }

    /// <summary>
    /// Writes a sort key into idx: the leader keeps 0, members before the leader get i+1 and
    /// members after get i. For example, [A, B, L, C] gives A=1, B=2, L=0, C=3, which sorts to L,
    /// A, B, C. Without the leader in the list, every member gets i+1 and the order stays the same.
    /// </summary>
    private void SotrTeamList(List<team_teammate> TempList)
    {
        if (TempList != null && TempList.Count > 0)
        {
            bool shopLeader = false;
            for (int i = 0; i < TempList.Count; i++)
            {
                team_teammate s2c_Temp = TempList[i];
                if (s2c_Temp.idx > 0)
                            s2c_Temp.idx = 0;
                if (GameDataManager.teamData.team_leader == s2c_Temp.cid)
                {
                    shopLeader = true;
                }
                else if (shopLeader == true)
                {
                    s2c_Temp.idx = i;
                }
                else
                {
                    s2c_Temp.idx = (i + 1);
                }
            }
        }

        TempList.Sort((team_teammate a, team_teammate b) =>
        {
            return a.idx.CompareTo(b.idx);
        });
    }


    /// <summary>
    /// 刷新队伍远程玩家数据
    /// </summary>
    /// <param name="data"></param>
    public void refresh_teamRemotePlayerData(s2c_member_att_change data)
    {
        for (int i = 0; i < hasTeamList.Length; i++)
        {
            hasTeamList[i]._setRemotePlayerData(data);
        }
    }


    /// <summary>
    /// Clicking a slot whose buttons are already open closes the popup. Otherwise that slot becomes
    /// CurrentInfo, the buttons are set up for it, and it becomes the only highlighted slot.
    /// </summary>
    private void OnClickItemInfo(template_main_team item)
    {
        if(item.isShowArrBtn)
        {
            item.SetSelectbg(false);
            arrBtnGo.SetActive(false);
            return;
        }
        CurrentInfo = item;
        _setArrButtonState(item);
        arrBtnGo.SetActive(true);

        for (int i = 0; i < hasTeamList.Length; i++)
        {
            hasTeamList[i].SetSelectbg(false);
        }
        item.SetSelectbg(true);
    }

    /// <summary>
    /// The first two blocks set buttons 0, 2, 3 and 5 by role; selecting your own slot then
    /// overrides them so only 5 shows. Button 6 replaces button 0 when the selected member is
    /// already being followed. Buttons 1 and 4 are never changed here.
    /// </summary>
    private void _setArrButtonState(template_main_team item)
    {
        if (PlayerManager.characterInfo.cid == GameDataManager.teamData.team_leader)//是队长
        {
            ArrButton[0].SetActive(true);
            ArrButton[2].SetActive(true);
            ArrButton[3].SetActive(true);
            ArrButton[5].SetActive(false);
        }
        else if (PlayerManager.characterInfo.cid != item.data.cid)
        {
            ArrButton[0].SetActive(true);
            ArrButton[2].SetActive(false);
            ArrButton[3].SetActive(false);
            ArrButton[5].SetActive(false);
        }

        if (PlayerManager.characterInfo.cid == item.data.cid)
        {
            ArrButton[0].SetActive(false);
            ArrButton[2].SetActive(false);
            ArrButton[3].SetActive(false);
            ArrButton[5].SetActive(true);
        }

        uint iid = RemotePlayerManager.Instance.get_iid_by_cid(item.data.cid);
        if (RemotePlayerManager.Instance.GetFollowId() != 0 && RemotePlayerManager.Instance.GetFollowId() == iid)
        {
            ArrButton[6].SetActive(true);
            ArrButton[0].SetActive(false);
        }
        else
        {
            ArrButton[6].SetActive(false);
            if (PlayerManager.characterInfo.cid == item.data.cid)
            {
                ArrButton[0].SetActive(false);
            }
            else
            {
                ArrButton[0].SetActive(true);
            }
        }
    }
    /// <summary>
    /// An instance id of 0 means the member cannot be resolved to a nearby remote player, so a tip
    /// is shown instead of following.
    /// </summary>
    public void OnClickArrbtnGensui()
    {
        uint iid = RemotePlayerManager.Instance.get_iid_by_cid(CurrentInfo.data.cid);
        if(iid == 0)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "transToPlayer2"), PopTipMsgType.SYSMSG_TYPE_CENTER1);
            return;
        }
        _genSui(iid);
    }

    /// <summary>
    /// Clears every marker before setting the new one, so at most one slot shows the follow marker.
    /// </summary>
    private void _genSui(uint iid)
    {
        for (int i = 0; i < hasTeamList.Length; i++)
        {
            hasTeamList[i].SetGenSui(false);
        }
        CurrentGenShuiInfo = CurrentInfo;
        CurrentGenShuiInfo.SetGenSui(true);
        genzhanzhong.SetActive(true);
        isGenSui = true;
        RemotePlayerManager.Instance.SetFollowTarget(iid);
        arrBtnGo.SetActive(false);
    }

    /// <summary>
    /// The confirm callback reads CurrentInfo when it runs, so that member's cid is used at confirm
    /// time.
    /// </summary>
    public void OnClickArrbtnYijiao()
    {
        string contxt = DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "tool17"), new string[] { CurrentInfo.data.name });
        UIToolTipManager.Instance.ShowDialogTip(contxt, _yes, null, true, "확인", "취소");
    }

    private void _yes()
    {
        arrBtnGo.SetActive(false);
        GameDataManager.teamData.change_team_leader(CurrentInfo.data.cid);
        UIToolTipManager.Instance.SetToolTipsHide();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// The member's name is formatted into the language template before the confirm dialog is
    /// shown.
    /// </summary>
    public void OnClickArrbtnQingli()
    {
        string contxt = DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "tool16"), new string[] { CurrentInfo.data.name });
        UIToolTipManager.Instance.ShowDialogTip(contxt, _kickyes, null, true, "확인", "취소");
    }

    private void _kickyes()
    {
        arrBtnGo.SetActive(false);
        GameDataManager.teamData.kick_team_member(CurrentInfo.data.cid);
        UIToolTipManager.Instance.SetToolTipsHide();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
     
    /// <summary>
    /// _yesLeave leaves the team only after the player confirms the dialog.
    /// </summary>
    public void OnClickArrbtnLikai()
    {
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "quitTeam"), _yesLeave, null, true, "확인", "취소");
    }

    private void _yesLeave()
    {
        arrBtnGo.SetActive(false);
        GameDataManager.teamData.leave_team();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// Also called from OnDisable; it always closes the popup, even when nothing is being followed.
    /// </summary>
    public void OnClickArrbtnQuxiao()
    {
        QuXiaoGenSui();
        arrBtnGo.SetActive(false);
    }

    /// <summary>
    /// Does nothing unless isGenSui is set. Otherwise it clears the follow target (0), the marker
    /// and both slot references, so the next action-button use needs a fresh slot click.
    /// </summary>
    public void QuXiaoGenSui()
    {
        if (isGenSui)
        {
            RemotePlayerManager.Instance.SetFollowTarget(0);
            if(CurrentGenShuiInfo != null)
                CurrentGenShuiInfo.SetGenSui(false);
            genzhanzhong.SetActive(false);
            arrBtnGo.SetActive(false);
            CurrentGenShuiInfo = null;
            CurrentInfo = null;
            isGenSui = false;
        }
    }
}
