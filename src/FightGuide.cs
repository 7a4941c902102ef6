/*
 * Drives a timed PvP score side panel. OnOpenCampWarInfo switches the shared copy-guide panel to
 * its Fight sub-panel, starts the polling state and requests point data. While active, Update
 * calls onScriptWarProcess each frame to re-request board data and show the remaining time. Board
 * replies arrive through UpdateWarPtRank, which numbers the entries and queries each player;
 * onGetPlayerInfoRes then fills the rank rows one at a time. A slide animation moves
 * LeftContainer1 between x = -339 and x = 24, steered by leftState and remembered in before.
 */
using System;
using Cross;
using NetSocket.Request;
using UnityEngine;

public class FightGuide : MonoBehaviour
{
    /// <summary>
    /// Upper bound on rows filled from player-info replies; scoreRank is indexed by the running
    /// count _num, so it needs at least this many entries.
    /// </summary>
    private const int MAX_RANK_ITEM_NUM = 10;

    public UILabel myRank;
    public UILabel mySorce;

    public template_score_rank[] scoreRank;
    public GameObject scoreRankParent;

    /// <summary>
    /// 1 means the panel last came to rest shown at x = 24, 2 means hidden at x = -339;
    /// OnClickLeftFade reads it to pick the direction.
    /// </summary>
    private int before = 2;

    /// <summary>
    /// 0 is idle, 1 slides right toward 24, 2 slides left toward -339; Update advances the slide
    /// and resets this to 0 on arrival.
    /// </summary>
    private int leftState = 0;
    public GameObject LeftContainer1;
    public GameObject btn_arrow;

    public UILabel timeLabel;

    public UILabel GoodSide;
    public UILabel BadSide;


    #region process 计时循环

    /// <summary>
    /// Set by openCallback so _startTm is seeded only once per opening; onCloseScriptWarInfo clears
    /// it.
    /// </summary>
    protected bool _isRegProcess = false;
    protected long _startTm = 0;
    /// <summary>
    /// Number of rank rows filled since the last board reply; reset by UpdateWarPtRank.
    /// </summary>
    private int _num = 0;

    #endregion

    public void OnClickLeftFadeOut()
    {
        // Exact float compare: a slide only starts from a resting position, which Update snaps to
        // at the end of each slide, so clicks during a slide are ignored.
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
        // A toggle fires after a delay of 4000 and an inward slide after 8000; starting hidden at
        // -339, the toggle slides the panel out, and the second call slides it back only if it is
        // then resting at 24.
        APP.Instance.timer.doOnce(4000, OnClickLeftFade);
        APP.Instance.timer.doOnce(8000, OnClickLeftFadeIn);
    }

    private void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            onScriptWarProcess();
            if (leftState == 1)
            {
                // Moves 10 units per frame; from -339 it needs 37 frames (-339 + 370 = 31 ≥ 24),
                // and the overshoot is snapped back to exactly 24 so the exact checks in the fade
                // methods match later.
                LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
                var pos = LeftContainer1.transform.localPosition;
                if (pos.x >= 24f)
                {
                    leftState = 0;
                    before = 1;
                    // Arrow rotation 0 marks the shown state; the hiding branch sets 180.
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
    }

    /// <summary>
    /// Clears _isRegProcess so the next openCallback reseeds _startTm, then runs one more poll
    /// tick.
    /// </summary>
    public void onCloseScriptWarInfo()
    {
        if (gameObject.activeInHierarchy)
        {
            if (_isRegProcess)
            {
                _isRegProcess = false;
                onScriptWarProcess();
            }
        }
    }

    /// <summary>
    /// Acts as a toggle: if the panel is already active it only runs the close path; otherwise it
    /// hides the other guide sub-panels, shows Fight, hides stale rank rows and starts polling.
    /// </summary>
    public void OnOpenCampWarInfo()
    {
        if (gameObject.activeInHierarchy)
        {
            onCloseScriptWarInfo();
            return;
        }

        GUIManager.CopyGuidePanel.Simple.SetActive(false);
        GUIManager.CopyGuidePanel.Tower.SetActive(false);
        GUIManager.CopyGuidePanel.Point.SetActive(false);
        GUIManager.CopyGuidePanel.Marry.SetActive(false);
        GUIManager.CopyGuidePanel.Battle.SetActive(false);
        GUIManager.CopyGuidePanel.Treasure.SetActive(false);
        GUIManager.CopyGuidePanel.Practice.SetActive(false);
        GUIManager.CopyGuidePanel.Pvp.SetActive(false);

        GUIManager.CopyGuidePanel.Fight.SetActive(true);
        GUIManager.CopyGuidePanel.ClanWar.SetActive(false);

        GUIManager.MainGUIPanel.HideMainUI();
        GUIManager.CopyGuidePanel.ShowPad(true);
        GUIManager.ActivityHallPanel.ShowPad(false);

        for (int i = 0; i < scoreRank.Length; i++)
        {
            scoreRank[i].gameObject.SetActive(false);
        }

        openCallback();

        //玩家主动刷新状态

        GameDataManager.levelData.get_lvl_pvpinfo_pt();

        OnPlayerIn();
    }


    private void openCallback()
    {
        if (!_isRegProcess)
        {
            _isRegProcess = true;
            // Seconds since 1970 from local DateTime.Now ticks (10,000,000 ticks per second).
            _startTm = (DateTime.Now.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / 10000000;
            onScriptWarProcess();
        }
        _setSelfRank();
        _setSelfPt();

        GameDataManager.levelData.get_lvl_pvpinfo_pt();
    }

    /// <summary>
    /// Called once per player query; for each board entry whose cid matches, the next free row gets
    /// the reply's name plus the entry's idx, pt and sideid, so rows fill in reply order rather
    /// than rank order. Returning at the cap also skips the backActlist removal.
    /// </summary>
    private void onGetPlayerInfoRes(uint cid, NetSocket.Request.s2c_query_ply_info_res data)
    {
        for (int i = 0; i < _infos.Count; i++)
        {
            if (cid == _infos[i].cid)
            {
                if (_num >= MAX_RANK_ITEM_NUM)
                {
                    return;
                }

                scoreRank[_num].InitRank(data.name, _infos[i].idx, _infos[i].pt, _infos[i].sideid);
                scoreRank[_num].gameObject.SetActive(true);
                _num++;
            }
        }

        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }

    private System.Collections.Generic.List<msg_pvipinfo_board> _infos = new System.Collections.Generic.List<msg_pvipinfo_board>();
    /// <summary>
    /// Ignored while inactive. Replaces the board, hides all rows, gives each entry a 1-based idx
    /// from its list position (first entry gets 1) and requests player info per cid, which fills
    /// rows asynchronously.
    /// </summary>
    public void UpdateWarPtRank(s2c_lvl_pvpinfo_board_res info)
    {
        if (gameObject.activeInHierarchy)
        {
            _infos = info.infos;
            _num = 0;
            for (int i = 0; i < scoreRank.Length; i++)
            {
                scoreRank[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < _infos.Count; i++)
            {
                _infos[i].idx = Convert.ToUInt32(i + 1);
                RemotePlayerManager.Instance.GetPlayerInfoByCid(_infos[i].cid, onGetPlayerInfoRes);
            }
            _setSelfRank();
        }
    }

    private long _space_get_tm = 30 * 1000; //30秒
    public void onScriptWarProcess()
    {
        // A new board request is sent once the gap between server time and _startTm reaches
        // _space_get_tm, and _startTm then moves to the current time.
        long curr_time = NetSocket.Connection.cur_server_tm;
        long diff = curr_time - _startTm;
        if (diff >= _space_get_tm)
        {
            _startTm = curr_time;
            GameDataManager.levelData.get_lvl_pvpinfo_pt();
        }

        // _endTm is compared with server time divided by 1000; e.g. a difference of 125 is
        // formatted by get_time(125, true). Once time runs out the label keeps its last text.
        if (GUIManager.CopyGuidePanel._endTm > curr_time / 1000)
        {
            var time = UIUtility.get_time((uint)(GUIManager.CopyGuidePanel._endTm - curr_time / 1000), true);
            timeLabel.text = time;
        }
    }

    #region data excute


    protected void _setSelfRank()
    {
        // -1 means no rank, and a fixed message is shown instead of a number.
        int myIdx = GameDataManager.levelData.Get_self_campPt_rankIdx();
        if (myIdx == -1)
        {
            myRank.text = "랭킹에 등록되지 않았습니다.";
        }
        else
        {
            myRank.text = myIdx.ToString();
        }
    }

    protected void _setSelfPt()
    {
        int self_pt = GameDataManager.levelData.GetSelfPt();
        mySorce.text = self_pt.ToString();
    }

    public void UpdateSelfPt()
    {
        if (gameObject.activeInHierarchy)
        {
            _setSelfPt();
        }
    }

    public void OpenCampPt()
    {
        _setCampPt();
    }

    protected void _setCampPt()
    {
        //显示阵营分数
        var lvlInfo = GameDataManager.levelData.get_curr_lvl_info();

        // Only entries for the GOOD and BAD sides are written; other side ids are skipped, and a
        // missing side leaves its label's previous text.
        if (lvlInfo != null && lvlInfo.sidept.Count > 0)
        {
            for (int i = 0; i < lvlInfo.sidept.Count; i++)
            {
                if (lvlInfo.sidept[i].sideid == (uint)SCRIPT_WAR_SIDE.GOOD)
                {
                    GoodSide.text = lvlInfo.sidept[i].pt.ToString();
                }
                else if (lvlInfo.sidept[i].sideid == (uint)SCRIPT_WAR_SIDE.BAD)
                {
                    BadSide.text = lvlInfo.sidept[i].pt.ToString();
                }
            }
        }
    }

    public void UpdateCampPt()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        _setCampPt();
    }

    public void CloseCampPt()
    {
    }

    #endregion

    /// <summary>
    /// Plays the click sound and asks for confirmation; OutLevel runs only when the dialog's
    /// confirm callback fires.
    /// </summary>
    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        UIToolTipManager.Instance.ShowDialogTip("연맹전 이탈하시겠습니까？", () => { GameDataManager.levelData.OutLevel(); });
    }
}
