/*
 * Side panel for a boss sequence. flushBossSpawn records the current boss id and finds its
 * position in the configured boss list to show progress. While active, each frame updates the
 * remaining time and sets CopyEndPanel._isSingleBossTimeOut. It also rebuilds the boss label with
 * a health percentage read from MonsterManager. _updateGetEXP accumulates experience from zero
 * after _setModeD resets it. The panel slides between x = -339 and x = 24 like the other guide
 * panels.
 */
using Cross;
using NetSocket.Request;
using UnityEngine;
using System.Collections.Generic;

public class MarryGuide : MonoBehaviour
{
    public Transform ItemParent;
    private GuiBagItem[] bagitems;

    public UILabel BossName;
    public UILabel BossBlood;
    public UILabel timeText;

    private int before = 2;

    private int leftState = 0;
    public GameObject LeftContainer1;
    public GameObject btn_arrow;

    public UILabel CurProgress;
    private bool isPoint = false;

    public UILabel ExpLabel;
    public double _startTm;
    private float gap;

    private int _expF;

    private string bossid;
    /// <summary>
    /// Set only by flushBossSpawn; _setBossState derives bossid from it, so it is 0 until a spawn
    /// arrives.
    /// </summary>
    private uint curbossid;
    private int MaxCount;
    /// <summary>
    /// Zero-based index of the current boss within the configured list, shown as
    /// curproces/MaxCount.
    /// </summary>
    private int curproces;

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
            // Rebuilt every active frame so the health percentage follows live hp.
            _setBossState();

            if (Time.realtimeSinceStartup - gap > 2.0f)
            {
                gap = Time.realtimeSinceStartup;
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
            var time = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)curr_time, true);
            timeText.text = time;
            // Becomes true once _endTm is reached and false while time remains.
            GUIManager.CopyEndPanel._isSingleBossTimeOut = false;
        }
        else
        {
            GUIManager.CopyEndPanel._isSingleBossTimeOut = true;
        }
    }

    public void _updateGetEXP(int exp)
    {
        // Non-positive amounts are not added, but the label is still rewritten.
        if (exp > 0)
        {
            _expF = _expF + exp;
        }

        ExpLabel.text = _expF.ToString();
    }

    /// <summary>
    /// Starts with the full-health text and the progress label, then scans every monster controller
    /// with a matching mid. A dead boss shows the dead text; a live one shows truncated percent hp,
    /// e.g. 2500/4000 gives 62.5, shown as 62. If several controllers match, the last one wins.
    /// </summary>
    private void _setBossState()
    {
        uint curMap = GUIManager.CopyGuidePanel._getCurMap();

        bossid = curbossid.ToString();
        BossName.text = SystemManager.database.GetLanguagePark("monName", bossid);
        BossBlood.text = "[2c7400]" + BossName.text + SystemManager.database.GetLanguagePark("newpanel", "maxHealth");
        CurProgress.text = "[2c7400]" + curproces + "/" + MaxCount;

        long curr_time = NetSocket.Connection.cur_server_tm / 1000;

        if (bossid != null)
        {
            BossBlood.text = "[2c7400]" + BossName.text + SystemManager.database.GetLanguagePark("newpanel", "maxHealth");
            foreach (var item in MonsterManager.Instance.MonsterControllers)
            {
                if (item.Value.mid == bossid.ToInt())
                {
                    if (item.Value.isDead())
                    {
                        BossBlood.text = "[2c7400]" + BossName.text + "  [f90808]" + SystemManager.database.GetLanguagePark("multiLvlInfo", "bossdie");
                    }
                    else
                    {
                        float cur = 0;
                        cur = ((float)item.Value.components.health.currenthp / (float)item.Value.components.health.maxHp) * 100;
                        BossBlood.text = "[2c7400]" + BossName.text + DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "curHealth"), ((int)cur).ToString());
                    }
                }
            }
        }

    }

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
    /// Four slots are created on the first call only; later calls reuse them, so drop lists must
    /// hold at most four items.
    /// </summary>
    private void SetAward()
    {
        if (bagitems == null)
        {
            bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform, 4, 76);
        }
    }

    /// <summary>
    /// Example: configured mids 101, 102, 103 and spawn 102 give curproces 1 and MaxCount 3, shown
    /// as 1/3. If no mid matches, curproces keeps its previous value.
    /// </summary>
    public void flushBossSpawn(uint data)
    {
        if (gameObject.activeInHierarchy)
        {
            curbossid = data;
            var list = GUIManager.CopyGuidePanel._curClientConf["boss"][0]["mon"];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i]["mid"]._uint==data)
                {
                    curproces = i;
                }
            }
            MaxCount = list.Count;
            _setBossState();
            OnPlayerIn();
        }
    }

    /// <summary>
    /// Resets the experience counter and label, shows the Marry sub-panel, then creates the slots
    /// before _setBossDrop fills them.
    /// </summary>
    public void _setModeD()
    {
        ExpLabel.text = "0";
        GUIManager.CopyGuidePanel.Marry.SetActive(true);
        _expF = 0;
        SetAward();
        _setBossState();
        _setBossDrop();
        
        OnPlayerIn();
    }

    /// <summary>
    /// Auto-kill is started toward the x and y of the current client config on the current map.
    /// </summary>
    public void GotoKill()
    {
        var mapId = GUIManager.CopyGuidePanel._getCurMap();
        uint x = GUIManager.CopyGuidePanel._curClientConf["x"]._uint;
        uint y = GUIManager.CopyGuidePanel._curClientConf["y"]._uint;

        GUIManager.CopyGuidePanel.autokillmon(mapId, x, y);
    }

    /// <summary>
    /// Refreshes the boss label when an entering monster's mid equals bossid.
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

    /// <summary>
    /// Plays the click sound and asks for confirmation; OutLevel runs only in the confirm callback.
    /// </summary>
    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "quitMarryLvl"), () => { GameDataManager.levelData.OutLevel(); });
    }
}
