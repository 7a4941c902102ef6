/*
 * Side panel for a treasure dungeon, entered through _setModeD, which builds award slots, fills
 * the boss rows and picks the mission text and title position. While active, each frame
 * onPointProcess shows the time left before _endTm. With the auto-buy toggle on, it sends one
 * add-time purchase when exactly 30 seconds remain and yb covers the cost. Boss rows refresh at
 * most every 2 seconds of real time, plus on spawn and monster-enter events. The panel slides
 * between x = -339 and x = 24 the same way as the other guide panels.
 */
using Cross;
using NetSocket.Request;
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetTreasureGuide : MonoBehaviour
{
    public Transform ItemParent;
    /// <summary>
    /// Created by SetAward; SetBagItem indexes it directly, so the item list must not be longer
    /// than the array.
    /// </summary>
    private GuiBagItem[] bagitems;

    private string BossName;
    public UILabel[] BossBlood;
    public UILabel num;

    public UILabel timeText;
    public UILabel timeText1;

    private int before = 2;

    private int leftState = 0;
    public GameObject LeftContainer1;
    public GameObject btn_arrow;

    private bool isPoint = false;

    public UILabel missDesc;
    private string misid;
    /// <summary>
    /// Mission type ids split from misid by commas, matched against the tp field of mission content
    /// in _setMission.
    /// </summary>
    private string[] mission;

    public GameObject bg;
    public GameObject title;

    public double _startTm;
    /// <summary>
    /// realtimeSinceStartup of the last throttled boss refresh; it starts at 0, so the first
    /// refresh comes once more than 2 seconds of real time have passed.
    /// </summary>
    private float gap;

    private int _expF;
    private string bossid;
    private bool isAutoBuy;
    public UIToggle autoBuy;

    private void OnEnable()
    {
        // Each time the panel is enabled, the auto-buy toggle is turned off.
        autoBuy.Set(false);
    }

    public void OnClickLeftFadeOut()
    {
        if (LeftContainer1.transform.localPosition.x == -339f)
        {
            leftState = 1;
        }
    }

    public void OnClickLeftFadeIn()
    {
        if (LeftContainer1.transform.localPosition.x == 24f)
        {
            leftState = 2;
        }
    }

    public void OnClickLeftFade()
    {
        if (before == 1)
        {
            OnClickLeftFadeIn();
        }
        else
        {
            OnClickLeftFadeOut();
        }
    }

    public void OnPlayerIn()
    {
        APP.Instance.timer.doOnce(4000, OnClickLeftFade);
        APP.Instance.timer.doOnce(8000, OnClickLeftFadeIn);
    }

    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            onPointProcess();

            // Throttles boss rows to one rebuild per 2 seconds of unscaled real time.
            if (Time.realtimeSinceStartup - gap > 2.0f)
            {
                gap = Time.realtimeSinceStartup;

                _setBossState();
            }
        }

        if (leftState == 1)
        {
            LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
            var pos = LeftContainer1.transform.localPosition;
            if (pos.x >= 24f)
            {
                leftState = 0;
                before = 1;
                btn_arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
                LeftContainer1.transform.localPosition = new Vector3(24f, 0f, 0f);
            }
        }
        else if (leftState == 2)
        {
            LeftContainer1.transform.localPosition += new Vector3(-10, 0, 0);
            if (LeftContainer1.transform.localPosition.x <= -339f)
            {
                leftState = 0;
                before = 2;
                btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                LeftContainer1.transform.localPosition = new Vector3(-339f, 0f, 0f);
            }
        }
    }

    public void onPointProcess()
    {
        long curr_time = NetSocket.Connection.cur_server_tm / 1000;

        if (GUIManager.CopyGuidePanel._endTm > curr_time)
        {
            // Both values are cast to uint before subtracting; the enclosing check keeps _endTm
            // greater, so the difference is positive.
            var time = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)curr_time, true);
            timeText.text = time;
            timeText1.text = "남은시간：  " + time;

            if (isAutoBuy)
            {
                // Fires only while the remaining whole seconds equal exactly 30. The first
                // add_time config entry is used, and the buy message is sent only if yb covers
                // costyb; otherwise nothing happens.
                if ((uint)GUIManager.CopyGuidePanel._endTm - (uint)curr_time == 30)
                {
                    var conf = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);

                    if (!conf.ContainsKey("add_time")) { return; }
                    var _curAddConf = conf["add_time"][0];

                    if (PlayerManager.characterInfo.yb >= _curAddConf["costyb"]._int)
                    {
                        c2s_ply_msg msg = new c2s_ply_msg();
                        msg.tp = (XyClientEvtTp.MESSAGETP_CHANGE_LVLOT);

                        msg.subtp = (uint)M_LEVEL_ADD_TM_SUBTP.LVLTMSubtpAddTm;
                        msg.add_time_id = _curAddConf["id"]._uint;
                        msg.buy_cnt = 1;
                        NetworkManager.ClientHandle.Send(msg);
                    }
                }
            }
        }
    }

    public void SetKillCnt(string txt)
    {
        if (num != null)
        {
            num.text = txt;
        }
    }

    public void _updateGetEXP(int exp)
    {
    }

    /// <summary>
    /// Rows follow monsterArr by index. A label without a monster keeps its text, except index 3,
    /// which gets a fixed locked-area message. Each other row shows the area name, the monster name
    /// and either a countdown or the alive text. Example: respawntm 1000 with server time 940 s
    /// gives cdTime 60 and get_time(60, true). A missing state or a passed respawn time shows the
    /// alive text.
    /// </summary>
    private void _setBossState()
    {
        var monList = GUIManager.GetTreasure.monsterArr;

        for (int i = 0; i < BossBlood.Length; i++)
        {
            if (i >= monList.Count)
            {
                if (i == 3)
                {
                    BossBlood[i].text = "[ff3838]펫 구역boss는 제 3장부터 개방[-]";
                }
                continue;
            }

            // The label is activated before the null check, so a null monster entry leaves an
            // active label with its old text.
            BossBlood[i].gameObject.SetActive(true);
            var monConf = monList[i];
            if (monConf == null) { continue; }

            var state = GUIManager.GetTreasure.GetBossReviveTime(monConf["mid"]._uint);

            uint revivetime = 0;
            string liveDesc = string.Empty;
            long curr_time;
            int cdTime = 0;

            if (state != null)
            {
                revivetime = state.respawntm;
                curr_time = NetSocket.Connection.cur_server_tm / 1000;
                cdTime = (int)((long)revivetime - curr_time);
            }

            if (cdTime > 0)
            {
                liveDesc = UIUtility.get_time((uint)cdTime, true);
            }
            else if (state == null || cdTime <= 0)
            {
                liveDesc = SystemManager.database.GetLanguagePark("worldBosssLvl", "alive");
            }

            string color = "[00ff00]";
            string area = SystemManager.database.GetLanguagePark("areaName", (string)monConf["mid"]);
            string name = SystemManager.database.GetLanguagePark("monName", (string)monConf["mid"]);
            string timeDesc = liveDesc;

            string str = color + area + "[-]  [ffff00]" + name + "[-]  " + timeDesc;
            BossBlood[i].text = str;
        }
    }

    /// <summary>
    /// Fills slots from the drop config only when it is a non-empty array.
    /// </summary>
    private void _setBossDrop()
    {
        var conf = GUIManager.CopyGuidePanel._getDropItem();
        if (conf.isArr && conf.Count > 0)
        {
            var list = conf._arr;
            if (list != null)
            {
                SetBagItem(list);
            }
        }
    }

    public void SetBagItem(List<Variant> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            bagitems[i].SetActive(true);
            bagitems[i].SetValue(data[i]["tpid"]._int32);
        }
    }

    /// <summary>
    /// Existing slot objects are destroyed and one slot is created per NeutralMapDownData entry,
    /// each given that entry's id; the slide sequence is then started.
    /// </summary>
    private void SetAward()
    {
        int award = GUIManager.GetTreasure.NeutralMapDownData.Length;
        NGUITools.DestroyChildren(ItemParent.transform);
        bagitems = null;
        if (bagitems == null)
        {
            bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform, award, 76);
        }
        for (int i = 0; i < award; i++)
        {
            bagitems[i].gameObject.SetActive(true);
            bagitems[i].SetValue(GUIManager.GetTreasure.NeutralMapDownData._arr[i]["id"]._int);
        }
        OnPlayerIn();
    }


    /// <summary>
    /// Refreshes only when the spawned id equals the boss id in the current client config.
    /// </summary>
    public void flushBossSpawn(uint data)
    {
        if (gameObject.activeInHierarchy)
        {
            if (data == GUIManager.CopyGuidePanel._curClientConf["boss"]._uint)
            {
                _setBossState();
            }
        }
    }

    /// <summary>
    /// Title y is 129 when the level has a mission list and 76 otherwise; _setMission can still
    /// move it back to 76 when nothing is shown.
    /// </summary>
    public void _setModeD()
    {
        gameObject.SetActive(true);
        missDesc.gameObject.SetActive(false);

        _expF = 0;
        SetAward();
        _setBossState();

        title.transform.localPosition = new Vector3(-348f, 129f, 0f);
        misid = LoadConfigManager.clientGeneralConfig.GetTreasureMisssion((int)GUIManager.CopyGuidePanel._curLvlData.ltpid);
        if (misid != null)
        {
            mission = misid.split(",");
            _setMission(PlayerManager.Instance.mission._content);
        }
        else
        {
            title.transform.localPosition = new Vector3(-348f, 76f, 0f);
        }
    }

    /// <summary>
    /// For each (content, mission id) pair with a matching tp, the mission text's localized
    /// description is swapped for its current-progress form. Otherwise, if the dialogue marker is
    /// present, everything from the marker onward becomes a red completed message. ignoreCount
    /// counts non-matching pairs: with 3 entries and 2 ids, 6 means nothing matched. Both 0 and 6
    /// hide the label and lower the title, and empty content also gives 0.
    /// </summary>
    public void _setMission(List<Variant> content)
    {
        if (misid == null) { return; }
        int ignoreCount = 0;
        if (!misid.IsNullOrEmpty())
        {
            for (int i = 0; i < content.Count; i++)
            {
                for (int j = 0; j < mission.Length; j++)
                {
                    if (content[i]["tp"]._str == mission[j])
                    {
                        string missionStr = content[i]["str"]._str;
                        var desc = SystemManager.database.GetLanguagePark("treasureMission", GUIManager.CopyGuidePanel._curLvlData.ltpid + "_" + mission[j]);
                        var curDesc = SystemManager.database.GetLanguagePark("treasureMission", GUIManager.CopyGuidePanel._curLvlData.ltpid + "_" + mission[j] + "_cur");
                        if (missionStr.IndexOf(desc) > -1)
                        {
                            string value = missionStr.Replace(desc, curDesc);
                            missDesc.gameObject.SetActive(true);
                            missDesc.text = value;
                            missDesc.ResizeCollider();
                        }
                        else if (missionStr.IndexOf("대화:") > -1)
                        {
                            int index = missionStr.IndexOf("대화:");
                            // Substring from the marker to the end is the part replaced.
                            string str = missionStr.Substring(index);
                            string value = missionStr.Replace(str, "[ff0000]해당퀘스트를 완료하였습니다.");
                            missDesc.gameObject.SetActive(true);
                            missDesc.text = value;
                        }
                    }
                    else
                    {
                        ignoreCount++;
                    }
                }

            }
        }
        if (ignoreCount == 0 || ignoreCount == content.Count * mission.Length)
        {
            missDesc.gameObject.SetActive(false);
            title.transform.localPosition = new Vector3(-348f, 76f, 0f);
        }
    }

    /// <summary>
    /// Button names "1" to "4" map to monsterArr indexes 0 to 3; other names do nothing.
    /// </summary>
    public void GotoKillBoss(UnityEngine.GameObject btn)
    {
        if (btn.name == "1")
        {
            GotoKill(GUIManager.GetTreasure.monsterArr[0]["x"]._uint, GUIManager.GetTreasure.monsterArr[0]["y"]._uint);
        }
        else if (btn.name == "2")
        {
            GotoKill(GUIManager.GetTreasure.monsterArr[1]["x"]._uint, GUIManager.GetTreasure.monsterArr[1]["y"]._uint);
        }
        else if (btn.name == "3")
        {
            GotoKill(GUIManager.GetTreasure.monsterArr[2]["x"]._uint, GUIManager.GetTreasure.monsterArr[2]["y"]._uint);
        }
        else if (btn.name == "4")
        {
            GotoKill(GUIManager.GetTreasure.monsterArr[3]["x"]._uint, GUIManager.GetTreasure.monsterArr[3]["y"]._uint);
        }
    }

    /// <summary>
    /// Auto-kill is started toward the given coordinates on the current map.
    /// </summary>
    public void GotoKill(uint x, uint y)
    {
        var mapId = GUIManager.CopyGuidePanel._getCurMap();
        GUIManager.CopyGuidePanel.autokillmon(mapId, x, y);
    }

    /// <summary>
    /// Refreshes boss rows when an entering monster's mid equals bossid.
    /// </summary>
    public void _onAddMon(s2c_monster_enter_zone data)
    {
        if (gameObject.activeInHierarchy)
        {
            for (int i = 0; i < data.monsters.Count; i++)
            {
                if (data.monsters[i].mid == bossid.ToInt())
                {
                    _setBossState();
                }
            }
        }
    }

    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        UIToolTipManager.Instance.ShowDialogTip("던전을 나가시겠습니까？", () => { GameDataManager.levelData.OutLevel(); });
    }

    /// <summary>
    /// The cost is shown in the dialog, but yb is checked only inside the confirm callback. If
    /// funds are short, a not-enough-money dialog appears; otherwise it sends the same one-unit
    /// add-time message as the auto-buy path.
    /// </summary>
    public void BuyDelayTimeBtn()
    {
        var conf = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);

        if (!conf.ContainsKey("add_time")) { return; }
        var _curAddConf = conf["add_time"][0];

        var desc = SystemManager.database.GetLanguagePark("multiLvlInfo", "buyTmDesc");
        desc = DebugTrace.Printf(desc, _curAddConf["costyb"]._str);

        UIToolTipManager.Instance.ShowDialogTip(desc, () =>
        {
            if (PlayerManager.characterInfo.yb < _curAddConf["costyb"]._int)
            {
                var fullDesc = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
                UIToolTipManager.Instance.ShowDialogTip(fullDesc, null);
            }
            else
            {
                c2s_ply_msg msg = new c2s_ply_msg();
                msg.tp = (XyClientEvtTp.MESSAGETP_CHANGE_LVLOT);
                msg.subtp = (uint)M_LEVEL_ADD_TM_SUBTP.LVLTMSubtpAddTm;
                msg.add_time_id = _curAddConf["id"]._uint;
                msg.buy_cnt = 1;
                NetworkManager.ClientHandle.Send(msg);
            }
        });
    }

    /// <summary>
    /// Copies the toggle state into isAutoBuy, which onPointProcess reads each frame.
    /// </summary>
    public void ValueChanged()
    {
        isAutoBuy = autoBuy.value;
    }
}
