/*
 * Drives the clan-war guide panel. It counts down to the dungeon end and to one matched trigger,
 * tracks gate monster health to show progress out of 4, shows per-step tips, lists drop items, and
 * slides a side panel the way the battle guide does. _setCltwarInfo initialises it, picking the
 * trigger from the battle guide's list by the client config showid. UpdateLvlMonHp merges monster
 * health updates, then recomputes progress and tips, while Update runs the countdown and the slide
 * each frame while active. _monsHp, kept sorted by mon_id, is the state that progress and step
 * tips count over.
 */
using System.Collections.Generic;
using Cross;
using Mogo.Util;
using UnityEngine;

public class ClanWarGuide : MonoBehaviour
{
    public UILabel allTimeLabel;
    public UILabel timeLabel;
    public UILabel processLabel;
    public UILabel tragetLabel;
    public UILabel bloodLabel;
    public Transform ItemParent;//物品奖励
    private GuiBagItem[] bagitems;
    public GameObject LeftContainer1;//左边UI
    public GameObject btn_arrow;//箭头光标
    /// <summary>
    /// 0 idle, 1 sliding toward x 24, 2 sliding toward x -339; set by the fade handlers and cleared
    /// in Update on arrival.
    /// </summary>
    private int leftState;
    public GameObject blood;
    /// <summary>
    /// 1 after a slide ends at 24, 2 after one ends at -339; OnClickLeftFade goes the other way.
    /// </summary>
    private int before = 2;//上一次弹出动作
    //--------个人提示---
    public UILabel stepTipLable;
    public UILabel closeDoorTimer;
    /// <summary>
    /// Trigger whose showid matches the client config; while null, only the overall timer runs.
    /// </summary>
    protected tmtrigs _cltWarTmtrigs;
    public bool isClanWar = false;
    /// <summary>
    /// Latest health per monster, unique by mon_id and sorted by it, so a monster's position in the
    /// list is its step order.
    /// </summary>
    protected List<monC> _monsHp = new List<monC>();//怪的数据
    private string show;
    /// <summary>
    /// Id of a pending tip-close timer, 0 when none; UpdateStepTipInfo deletes it before showing a
    /// new tip.
    /// </summary>
    private uint delayDisableTip;//延时关闭UI
    /// <summary>
    /// Number of dead monsters when tips were last computed. It is -1 until the first count, so the
    /// step 0 tip is shown.
    /// </summary>
    private int curStepTipIndex = -1;
    /// <summary>
    /// 1 or 2 from _setCltwarProgress (2 on the defending side); used in tip keys, -1 when unset.
    /// </summary>
    private int mapside = -1;
    public void OnClickLeftFadeOut()
    {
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
        APP.Instance.timer.doOnce(4000, OnClickLeftFade,true);
        APP.Instance.timer.doOnce(8000, OnClickLeftFadeIn,true);
    }
    void Update()
    {
        if (this.gameObject.activeInHierarchy)
        {
            // Unlike the battle guide, the countdown here runs before the slide step.
            _processForCltwar();
            if (leftState == 1)
            {
                LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
                Vector3 aa = LeftContainer1.transform.localPosition;
                // Same slide as the battle guide: 10 units per frame between -339 and 24, clamped
                // at the end so the exact checks in the fade handlers match.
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
        }
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void _setCltwarInfo()
    {
        GUIManager.CopyGuidePanel.ClanWar.SetActive(true);
        
        // Creates the drop item slots, which SetBagItem fills in order.
        bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform, 3, 76);
        if (GUIManager.CopyGuidePanel._curClientConf != null)
        {
            Variant item = GUIManager.CopyGuidePanel._getDropItem();
            List<Variant> arr = item != null ? item._arr : null;
            if (arr != null)
            {
                SetBagItem(arr);
            }
        }
       // Reads the list stored by BattleGuide.OnAddTrigger, which calls this method in MODE_C;
       // both that list and the client config must be set here.
       List<tmtrigs> cltArr =  GUIManager.CopyGuidePanel._battleGuide._triggerArr;
       Variant tmp = GUIManager.CopyGuidePanel._curClientConf;
       // Takes the first trigger with the config's showid; with no match, _cltWarTmtrigs keeps its
       // previous value.
       if (tmp.ContainsKey("showid") && cltArr.Count>0)
       {
           long showid = tmp["showid"]._int;
           for (int i = 0; i < cltArr.Count; i++)
           {
               if ((long)cltArr[i].showid == showid)
               {
                   _cltWarTmtrigs = cltArr[i];
                   break;
               }
           }
       }
        // Runs before UpdateStepTipInfo because it sets mapside, which the tip key uses.
        _setCltwarProgress();//制定说明文字
        if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_C)
        {
            UpdateStepTipInfo();
        }
        NetSocket.Request.c2s_ply_msg _c2s = new NetSocket.Request.c2s_ply_msg();
        _c2s.tp = (int)cy_ccmd_tp.cy_ccmd_ply_msg;
        _c2s.subtp = (uint)cy_cg_tp.cg_tp_cltwar_info_query;
        _c2s.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
        NetworkManager.ClientHandle.Send(_c2s);
        OnPlayerIn();
    }
    //获取材料物品的设置  
    public void SetBagItem(List<Variant> data)
    {
          
        // Slot i takes drop i's tpid, so the drop list must fit the slots created in
        // _setCltwarInfo.
        for (int i = 0; i < data.Count; i++)
        {
            bagitems[i].SetActive(true);
           bagitems[i].SetValue(data[i]["tpid"]._int32);
        }  
    }
    protected void _setCltwarProgress()//行会战进度
    {
        string language = string.Empty;
        int curpro = 0;
        RoleInfo info = PlayerManager.characterInfo;
        uint camp = info.camp;			//阵营
        Variant serverInfo = GameDataManager.levelData.GetCitywarInfo();
        // Side 2 when the player's side id equals the server's defside, otherwise 1.
        int curMapSide =  info.lvlsideid == (int)serverInfo["defside"] ? 2 : 1;
        mapside = curMapSide;
        Variant curmonster = _getCurProInfo();
        // No living monster, or one past the fourth, counts as full progress 4. The final map then
        // uses its own in-city text, and the health bar is hidden.
        if (curmonster == null || curmonster["idx"]._int > 4)
        {
            curpro = 4;
            if (GUIManager.CopyGuidePanel._curClientConf.ContainsKey("finalmap"))
            {
                language = SystemManager.database.GetLanguagePark("multiLvlInfo", "cltwar_desc_incity");
            }
            else
            {
                language = SystemManager.database.GetLanguagePark("multiLvlInfo", "cltwar_desc" + camp.ToString()+"_"+curMapSide+"_"+curpro);
            }
            blood.SetActive(false);
        }
        else
        {
            blood.SetActive(true);
            // For example, hp_per values 0, 0, 55, 100 give idx 3, label 3/4, health 55% and key
            // cltwar_desc{camp}_{side}_3.
            curpro = curmonster["idx"]._int;
            language = SystemManager.database.GetLanguagePark("multiLvlInfo", "cltwar_desc" + camp.ToString() + "_" + curMapSide + "_" + curpro);
            bloodLabel.text = curmonster["hp_per"]._str + "%";
        }
        tragetLabel.text = language;
        processLabel.text = curpro + "/4";
    }
    protected Variant _getCurProInfo()
    {
        Variant uiInfo = null;
        // Returns the first monster in mon_id order with health left, with a 1-based idx, or null
        // when every entry is at 0 or below.
        for (int i = 0; i < _monsHp.Count; i++)
        {
            if (_monsHp[i].hp_per > 0)
            {
                uiInfo = APP.createGroup("hp_per", _monsHp[i].hp_per, "idx", i+1);
                break;
            }
        }
        return uiInfo;
    }
    //---------------------------门牌血----------------
    public void UpdateLvlMonHp(List<monC> mons, bool isSingle)
    {
        // Only MODE_C keeps health: each incoming monster replaces the entry with the same mon_id
        // or is appended.
        if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_C)
        {
            for (int i = 0; i < mons.Count; i++)
            {
                bool isExist = false;
                for (int j = 0; j < _monsHp.Count; j++)
                {
                    if (mons[i].mon_id == _monsHp[j].mon_id)
                    {
                        _monsHp[j] = mons[i];
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    _monsHp.Add(mons[i]);
                }
            }
            // Sorting by mon_id keeps list positions stable for the progress index and the step
            // count.
            _monsHp.Sort((a, b) => { return a.mon_id.CompareTo(b.mon_id); });
            // While inactive, the data is only stored; the labels are refreshed the next time
            // _setCltwarInfo runs.
            if (this.gameObject.activeInHierarchy)
            {
                _setCltwarProgress();
                UpdateStepTipInfo();
            }
        }
        else if (GUIManager.CopyGuidePanel._curMode == (uint)MapMode.MODE_D)
        {
            if (_shouldRefreshUI())
            {
            }
        }
        // The info query is sent after every update, in any mode.
        NetSocket.Request.c2s_ply_msg _c2s = new NetSocket.Request.c2s_ply_msg();
        _c2s.tp = (int)cy_ccmd_tp.cy_ccmd_ply_msg;
        _c2s.subtp = (uint)cy_cg_tp.cg_tp_cltwar_info_query;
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

    protected void _processForCltwar()
    {
        // Same seconds conversion as in the battle guide.
        long tm = NetSocket.Connection.cur_server_tm / 1000L;
        if (GUIManager.CopyGuidePanel._endTm > tm)
        {
            string timer = UIUtility.get_time((uint)(GUIManager.CopyGuidePanel._endTm - tm), true);
            allTimeLabel.text = timer;
        }
        if (_cltWarTmtrigs != null)
        {
            // After the trigger time, the trigger labels keep their last text.
            if (tm > (long)_cltWarTmtrigs.tm)
            {
                return;
            }
            // For example, trigger tm 1300 and now 1240 give 60 for both labels.
            uint remaining = (uint)(_cltWarTmtrigs.tm - tm);
            string tmp = UIUtility.get_time(remaining, true);
            if (tmp == string.Empty)
            {
                tmp = "0";
            }
            timeLabel.text = tmp;
            // The door timer updates only at step 0 or 4 and uses the other get_time format
            // (second argument false).
            if (curStepTipIndex == 0 || curStepTipIndex == 4)
            {
                if (tm > (long)_cltWarTmtrigs.tm)
                {
                    closeDoorTimer.text = "종료";
                    return;
                }
                if (!closeDoorTimer.gameObject.activeSelf)
                {
                    closeDoorTimer.gameObject.SetActive(true);
                }
                string str = UIUtility.get_time(remaining, false);
                if (str == string.Empty)
                {
                    str = "0";
                }
                closeDoorTimer.text = str;
            }
        }
    }
    public void UpdateStepTipInfo()
    {
        int tempindex = curStepTipIndex;
        // Counts dead monsters as the step index; for example, health 0, 30, 100 gives step 1.
        curStepTipIndex = 0;
        for (int i = 0; i < _monsHp.Count; i++)
        {
            if (_monsHp[i].hp_per <= 0)
            {
                curStepTipIndex++;
            }
        }
        // Acts only when more monsters have died since the last count, so repeated updates do not
        // reshow the same tip.
        if (tempindex < curStepTipIndex)
        {
            CloseTip();
            // With four or more dead, the tips stay closed; _processForCltwar can still reopen the
            // door timer while the trigger time lies ahead.
            if (curStepTipIndex < 0 || curStepTipIndex > 3)
            {
                return;
            }
            if (delayDisableTip != 0)
            {
                TimerHeap.DelTimer(delayDisableTip);
                delayDisableTip = 0;
            }
            // Key is step_side, e.g. 1_2 for step 1 on the defending side; an empty result leaves
            // the tips closed.
            string str = UIUtility.tansformTxt("clanwarStepTips", curStepTipIndex.ToString() + "_" + mapside.ToString());
            if (!string.IsNullOrEmpty(str))
            {
                if (!stepTipLable.gameObject.activeSelf)
                {
                    stepTipLable.gameObject.SetActive(true);    
                }
                // Only step 0 can show the door timer here, since step 4 returned above.
                if (curStepTipIndex == 0 || curStepTipIndex == 4)
                {
                    if (!closeDoorTimer.gameObject.activeSelf)
                    {
                        closeDoorTimer.gameObject.SetActive(true);
                    }
                }
                stepTipLable.text = str;
            }
        }
    }

    private void CloseTip()
    {
        if (stepTipLable.gameObject.activeSelf)
        {
            stepTipLable.gameObject.SetActive(false);
        }
        if (closeDoorTimer.gameObject.activeSelf)
        {
            closeDoorTimer.gameObject.SetActive(false);
        }
    }

    public void GoToDoor()
    {
        //去往下一个门
        uint nextMapID = GUIManager.CopyGuidePanel._getCurMap();
        string tmp = tragetLabel.text;
        // Follows the first [url=...] tag in the target text. For "go [url=x]door[/url]",
        // indexBegin points past "[url=", indexEnd finds the next "]", and x goes to
        // UrlTrigger.Linkfun.
        if (tmp.IndexOf("[url=") > -1)
        {
            int indexBegin = tmp.IndexOf("[url=") + 5;
            int indexEnd = tmp.IndexOf("]", indexBegin);
            if (indexEnd > indexBegin)
            {
                string tmp2 = tmp.Substring(indexBegin, indexEnd - indexBegin);
                UrlTrigger.Linkfun(tmp2);
            }
        }
    }

    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        // Leaves the level only after the player confirms the dialog.
        UIToolTipManager.Instance.ShowDialogTip("길드전 이탈하시겠습니까？", () => { GameDataManager.levelData.OutLevel(); });
    }

    private void OnDisable()
    {
        // Resetting the index to -1 makes the next entry show the step 0 tip again; mapside is set
        // again by _setCltwarProgress.
        CloseTip();
        curStepTipIndex = -1;
        delayDisableTip = 0;
        mapside =  -1;
    }
}
