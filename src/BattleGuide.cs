/*
 * Drives the battle-mode dungeon guide panel. It counts down to the dungeon end and to each timed
 * trigger, shows text and a sprite for the current trigger, lists drop items, and slides a side
 * panel in and out. _setModeB prepares the panel and sends an extra-info query. OnAddTrigger loads
 * the trigger list, and nextTmtrig then steps through it. Update, every frame while active, runs
 * the slide and _processForModeB, which moves to the next trigger once server time passes the
 * current one. It shares state with GUIManager.CopyGuidePanel: it sets copyType there and resets
 * it on disable.
 */
using System;
using System.Collections.Generic;
using Cross;
using IgaworksUnityAOS;
using UnityEngine;

public class BattleGuide : MonoBehaviour
{
    public UILabel stuas;
    public UILabel timeLabel;
    public UILabel currentTimeLabel;
    public UILabel des;
    public UILabel personNum;//人数
    public Transform ItemParent;//获取材料
    private GuiBagItem[] bagitems;
    //----------------------------------副本教程-------------------
    protected bool _isRegProcessModeB;
    protected bool _isEntryClose;
    private Variant _tmtrigArr;
    /// <summary>
    /// Index of the next trigger to show in _triggerArr; nextTmtrig advances it and OnAddTrigger
    /// resets it to 0.
    /// </summary>
    public int _num;
    public List<tmtrigs> _triggerArr;
    /// <summary>
    /// Holds the showid and tm of the trigger being shown; while it is null no trigger countdown
    /// runs.
    /// </summary>
    public Variant _current_tmtrig;

    public bool isBattle = false;
    public GameObject LeftContainer1;//左边UI
    /// <summary>
    /// 0 idle, 1 sliding toward x 24, 2 sliding toward x -339; Update moves the panel 10 units per
    /// frame and sets this back to 0 on arrival.
    /// </summary>
    private int leftState = 0;
    public List<string> bagItemList= new List<string>();//获取材料转背包
    public GameObject btn_arrow;//箭头光标
    public UISprite topTip;
    private float time;
    public int expNum;//经验
    protected Variant _delayShowIds;//延时显示UI
    /// <summary>
    /// Side of the last finished slide: 1 after reaching 24, 2 after reaching -339. It starts at 2,
    /// so the first toggle slides toward 24.
    /// </summary>
    private int before = 2;
    public void OnDisable()
    {
        // Resets the shared guide type that _setModeB set to battle.
        GUIManager.CopyGuidePanel.copyType = 0;
    }

    public void OnClickLeftFadeOut()
    {
        // The exact comparison works because Update clamps the position to -339 or 24 when a slide
        // ends; presses during a slide are ignored.
        if (LeftContainer1.transform.localPosition.x == -339)
        {
            leftState = 1;//淡出
        }
    }

    public void OnClickLeftFadeIn()
    {
        if (LeftContainer1.transform.localPosition.x == 24)
        {
            leftState = 2;//淡入
        }
    }

    public void OnClickLeftFade()
    {
        // Slides the opposite way from the last finished slide.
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
        // The first timer slides the panel from its -339 start to 24; the second slides it back,
        // but only if the panel sits at 24 by then.
        APP.Instance.timer.doOnce(4000, OnClickLeftFade, true);
        APP.Instance.timer.doOnce(8000, OnClickLeftFadeIn, true);
    }
    void Update()
    {
        if (this.gameObject.activeInHierarchy)
        {
            if (leftState == 1)
            {
                LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
                Vector3 aa = LeftContainer1.transform.localPosition;
                // From -339 this takes 37 frames: -339 + 370 = 31, which is clamped to 24.
                if (aa.x >= 24)
                {
                    leftState = 0;
                    before = 1;
                    btn_arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    LeftContainer1.transform.localPosition = new Vector3(24, 0, 0);
                }
            }
            else if (leftState == 2)
            {
                LeftContainer1.transform.localPosition -= new Vector3(10, 0, 0);
                if (LeftContainer1.transform.localPosition.x <= -339)
                {
                    leftState = 0;
                    before = 2;
                    btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
                    LeftContainer1.transform.localPosition = new Vector3(-339, 0, 0);
                }
            }
            // Runs every frame while active, after the slide step.
            _processForModeB();
        }
    }
    public void _setModeB()
    {
        expNum = 0;
        GUIManager.CopyGuidePanel.copyType = (int)CopyType.CopyType_Battle;
        UIToolTipManager.Instance.isbattle = true;
        GUIManager.CopyEndPanel.isbattle = true;//通关
        GUIManager.CopyGuidePanel.Battle.SetActive(true);
        //--------------------获取物品----------
        NGUITools.DestroyChildren(ItemParent.transform);
        bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform, 2, 76);
        // If triggers arrived before this call, shows the next one without resetting _num.
        if (_triggerArr != null)
        {
            nextTmtrig();
        }
        if (GUIManager.CopyGuidePanel._curClientConf != null)
        {
            Variant item = GUIManager.CopyGuidePanel._getDropItem();
            if (item != null)
            {
                List<Variant> arr = item._arr;
                if (arr != null)
                {
                    SetBagItem(arr); 
                }
            }
        }
        //--------------------请求服务器---------
        NetSocket.Request.c2s_ply_msg _c2s = new NetSocket.Request.c2s_ply_msg();
        _c2s.tp = (int)cy_ccmd_tp.cy_ccmd_ply_msg;
        _c2s.subtp = (uint)cy_cg_tp.cg_tp_extra_info_query;            //副本额外信息请求
        _c2s.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
        NetworkManager.ClientHandle.Send(_c2s);

        OnPlayerIn();
    }

    //获取材料物品的设置  
    public void SetBagItem(List<Variant> data)
    {
        // Fills slot i with drop i's tpid, so the drop list must not be longer than the slots made
        // in _setModeB.
        for (int i = 0; i < data.Count; i++)
        {
            bagitems[i].SetActive(true); 
            bagitems[i].SetValue(data[i]["tpid"]._int32);
        }
    }
    public void nextTmtrig()
    {
        // Past the end, the current trigger becomes null, which stops the trigger countdown in
        // _processForModeB.
        if (_triggerArr == null || _num >= _triggerArr.Count)
        {
            _current_tmtrig = null;
            return;
        }
        set_current_text(_triggerArr[_num]);
        _num++;
    }
    private void set_current_text(tmtrigs tmtrig)
    {
        // All three lookups use showid. For example, showid 3 reads stage_3 and desc_3 and uses
        // sprite battle_3.
        _current_tmtrig = APP.createGroup("showid", tmtrig.showid, "tm", tmtrig.tm);

        string tmp = SystemManager.database.GetLanguagePark("kmtrig_info", "stage_" + _current_tmtrig["showid"]._uint);
        stuas.text = tmp;
        string tmp2 = SystemManager.database.GetLanguagePark("kmtrig_info", "desc_" + _current_tmtrig["showid"]._uint);
        des.text = tmp2;
        topTip.spriteName = "battle_" + _current_tmtrig["showid"]._uint;
        // Triggers 3 and 4 also ask the server for pk state 1 unless the player already has it.
        if (_current_tmtrig["showid"]._uint == 3 || _current_tmtrig["showid"]._uint == 4)
        {
            if (PlayerManager.characterInfo.pk_state != 1)
            {  
                GameDataManager.generalData.SendPKState(1,1);
            }
        }
    }
    protected void _processForModeB()
    {
        // Divides server time by 1000 so it can be compared with _endTm and the trigger tm.
        long tm = NetSocket.Connection.cur_server_tm / 1000L;
        if (GUIManager.CopyGuidePanel._endTm > tm)
        {
            string timer = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)tm, true);
            timeLabel.text = timer;
        }
        if (_current_tmtrig != null)
        {
            // Once the trigger time has passed, switches to the next trigger and skips the label
            // for this frame. For example, now 1030 against trigger tm 1020 advances, while now
            // 1000 leaves 20 to show.
            if ((uint)tm > _current_tmtrig["tm"]._uint)
            {
                nextTmtrig();
                return;
            }
            uint remaining = _current_tmtrig["tm"]._uint - (uint)tm;
            string tmp = SystemManager.database.GetLanguagePark("","");
            string str = UIUtility.get_time(remaining, true);
            // Shows 0 when the formatter returns an empty string.
            if (str == String.Empty)
            {
                str = "0";
            }
            currentTimeLabel.text = str;
        }
    }
    //--------------副本玩家人数----------------
    public void UpdateLvlPlyNum(uint num)
    {
        // Each count update also re-sends the extra-info query.
        personNum.text = num.ToString();
        NetSocket.Request.c2s_ply_msg _c2s = new NetSocket.Request.c2s_ply_msg();
        _c2s.tp = (int)cy_ccmd_tp.cy_ccmd_ply_msg;
        _c2s.subtp = (uint)cy_cg_tp.cg_tp_extra_info_query;            //副本额外信息请求
        _c2s.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
        NetworkManager.ClientHandle.Send(_c2s);
    }

    public bool _shouldRefreshUI()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return false;
        }
        if (GUIManager.CopyGuidePanel._curClientConf == null || GUIManager.CopyGuidePanel._curLvlData == null)
        {
            return false;
        }
        return true;
    }

    public void OnAddTrigger(List<tmtrigs> arr)
    {
        // Restarts the new list from its first entry.
        _triggerArr = arr;
        _num = 0;
        //如今只是根据模式
        if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_B)
        {
            nextTmtrig();
        }
        else if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_C)
        {
            // In MODE_C the clan war guide picks its trigger from this _triggerArr by showid.
            GUIManager.CopyGuidePanel._clanWarGuide._setCltwarInfo();
        }
        else if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_A)
        {
            nextTmtrig();
        }
    }
    private void delayAddTrigger()
    {
        if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_B)
        {
            nextTmtrig();
        }
        else if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_C)
        {
            GUIManager.CopyGuidePanel._clanWarGuide._setCltwarInfo();
        }
        else if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_A)
        {
            nextTmtrig();
        }
    }

    public void OnClickExit()
    {
        bagItemList.Clear();
        // The settlement tip gets a single line: the experience total.
        string tmp = "획득경험치：" + expNum + '\n';
        bagItemList.Add(tmp);
        UIToolTipManager.Instance.ShowSettlementTip(bagItemList,true,2);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        // Records a retention event through the analytics plugin.
        IgaworksUnityPluginAOS.Adbrix.retention("dungeon_time_d1");
    }
}
