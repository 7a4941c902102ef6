/*
 * Runs a team ready-check panel with a 20-second countdown. Set_Team_Confirm orders the roster so
 * the leader comes first and fills the player slots. ShowPad then sets which buttons show,
 * depending on whether the local player leads, and starts a one-second timer. Confirmations from
 * the server clear each member's waiting flag, and level errors become tooltips. When the
 * countdown hits zero, the panel hides, the team panel opens and each unconfirmed member is
 * reported.
 */
using UnityEngine;
using System.Collections.Generic;

using NetSocket.Request;



public class Pad_TeamConfirm : PadBase
{
    public UILabel LableBackTime;
    public UISlider sliderValue;
    public GameObject YesBtn, ReadyOk, NoBtn;
    public playerItem[] playerItems;
    TimerHandler _timerHandle;

    /// <summary>
    /// Seconds left in the countdown; -1 means no countdown is running, so timer ticks do nothing.
    /// </summary>
    private long leastTime = -1;

    protected override void Awake()
    {
    }
    public override void ShowPad(bool isShow)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            // Marks every slot as waiting, then clears the leader's slot, since the leader needs
            // no confirmation.
            SetTeamPlyState();
            SetTeamLeaderReadyOk();
            // The leader only gets the cancel button; other members get the confirm button.
            if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
            {
                YesBtn.SetActive(false);
                ReadyOk.SetActive(false);
                NoBtn.SetActive(true);
            }
            else
            {
                YesBtn.SetActive(true);
                ReadyOk.SetActive(false);
                NoBtn.SetActive(false);
            }
            leastTime = 20;
            // Sets the countdown before the loop starts, so the first tick already sees 20.
            _timerHandle = APP.Instance.timer.doLoop(1000, _updateTeampopTime) as TimerHandler;
        }
        else
        {
            leastTime = -1;
        }
    }
    #region 操作
    public void _yes()
    {
        GameDataManager.teamData.AskTeamBack(true, PlayerManager.characterInfo.cid);
    }
    public void _no()
    {
        // Only the leader can cancel, and the cancel carries cid 0 rather than a member.
        if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
        {
            GameDataManager.teamData.AskTeamBack(false, 0);
        }
    }

    uint enterCid = 0;
    /// <summary>
    /// Handles one member's confirmation: the leader relays it with that cid, the confirming
    /// player's own button turns into the ready mark, and the member's slot stops waiting.
    /// </summary>
    public void SendSvreCentPly(s2c_create_team_res data)
    {
        enterCid = data.cid;
        if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
        {
            GameDataManager.teamData.AskTeamBack(true, enterCid);
        }
        if (enterCid == PlayerManager.characterInfo.cid)
        {
            YesBtn.SetActive(false);
            ReadyOk.SetActive(true);
        }
        playerItem item = _get_by_cidItem(enterCid);
        item.SetWait(false);
    }
    int errID = 0;
    public void SetErrLvl(s2c_lvl_err_msg data)
    {
        // Stored in a field because the asynchronous name lookup below formats its message with it
        // later.
        errID = data.res;
        int cid = data.cid;
        if (cid == PlayerManager.characterInfo.cid)
        {
            // The local player's own error is formatted with an empty name argument.
            string show = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ServerErrorCode", errID.ToString()), new string[] { "" });
            UIToolTipManager.Instance.ShowPopTipMessage(show, PopTipMsgType.SYSMSG_TYPE_RB1, 0);
        }
        else
        {
            RemotePlayerManager.Instance.GetPlayerInfoByCid((uint)cid, onGetPlyNameInfoRes);
        }
    }
    void onGetPlyNameInfoRes(uint cid, s2c_query_ply_info_res data)
    {

        string show = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ServerErrorCode", errID.ToString()), new string[] { data.name });
        UIToolTipManager.Instance.ShowPopTipMessage(show, PopTipMsgType.SYSMSG_TYPE_RB1, 0);
        // Drops the queried cid from the remote manager's pending list once the tip is shown.
        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }

    public void Set_Team_Confirm(List<team_teammate> teamJoins)
    {

        SotrTeamList(teamJoins);

        _teamJoins = teamJoins;
        // Clears every slot first, so slots past the new roster's length end up empty.
        for (int i = 0; i < playerItems.Length; i++)
        {
            playerItems[i].SetPlayerData(null);
        }

        for (int i = 0; i < teamJoins.Count; i++)
        {
            playerItems[i].SetPlayerData(teamJoins[i]);
            // After sorting, index 0 holds the leader, and everyone else starts out waiting.
            if (i == 0)
            {
                playerItems[i].SetTeamLeader(true);
            }
            else
            {
                playerItems[i].SetTeamLeader(false);
                playerItems[i].SetWait(true);
            }
        }
    }
    /// <summary>
    /// Gives the leader sort key 0. Members before the leader get i+1, and those after get i.
    /// Example: [A, L, B] with leader L gives A=1, L=0, B=2, which sorts to L, A, B. This keeps
    /// member order and makes the keys unique.
    /// </summary>
    void SotrTeamList(List<team_teammate> TempList)
    {
        if (TempList != null && TempList.Count > 0)
        {
            bool isLeader = false;
            for (int i = 0; i < TempList.Count; i++)
            {
                team_teammate teamTemp = TempList[i];

                if (teamTemp.idx > 0)
                {
                    teamTemp.idx = 0;
                }
                if (GameDataManager.teamData.team_leader == teamTemp.cid)
                {
                    isLeader = true;
                    continue;
                }
                else
                {
                    if (isLeader)
                    {
                        teamTemp.idx = i;
                    }
                    else
                    {
                        teamTemp.idx = i + 1;
                    }
                }

            }
        }
        TempList.Sort((team_teammate a, team_teammate b) =>
        {
            return a.idx.CompareTo(b.idx);
        });
    }
    void SetTeamLeaderReadyOk()
    {
        for (int i = 0; i < playerItems.Length; i++)
        {
            if (playerItems[i].data != null && playerItems[i].data.cid == GameDataManager.teamData.team_leader)
            {
                playerItems[i].SetWait(false);
                return;
            }
        }
    }
    void SetTeamPlyState()
    {
        for (int i = 0; i < playerItems.Length; i++)
        {
            playerItems[i].SetWait(true);
        }
    }
    List<team_teammate> _teamJoins = null;
    void SetTeamNoReadyTips()
    {
        for (int i = 0; i < playerItems.Length; i++)
        {
            if (playerItems[i].data != null)
            {
                // Reports every filled slot that never confirmed. The local non-leader player gets
                // the message without a name, and any other member is named by plname.
                if (!playerItems[i].isRead)
                {
                    if (playerItems[i].data.cid == PlayerManager.characterInfo.cid && PlayerManager.characterInfo.cid != GameDataManager.teamData.team_leader)
                    {
                        UIToolTipManager.Instance.ShowPopTipMessage("확인을 하지않아, 던전에 진입할 수 없습니다.", PopTipMsgType.SYSMSG_TYPE_RB1, 0);
                    }
                    else
                    {
                        UIToolTipManager.Instance.ShowPopTipMessage(playerItems[i].plname + "확인을 하지않아, 던전에 진입할 수 없습니다.", PopTipMsgType.SYSMSG_TYPE_RB1, 0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns null when no filled slot holds the cid.
    /// </summary>
    playerItem _get_by_cidItem(uint cid)
    {
        for (int i = 0; i < playerItems.Length; i++)
        {
            if (playerItems[i].data != null && playerItems[i].data.cid == cid)
            {
                return playerItems[i];
            }
        }
        return null;
    }
    #endregion
    void _updateTeampopTime()
    {
        if (leastTime < 0)
        {
            return;
        }
        // Decrements before display, so the first tick shows 19 and sets the slider to 19/20 =
        // 0.95.
        leastTime--;
        sliderValue.value = leastTime / 20f;
        if (leastTime > 0)
        {
            // Uses NGUI colour markup: green text, closed by [-].
            LableBackTime.text = "[00ff00]" + leastTime + "[-]초";
        }
        else if (leastTime == 0)
        {
            // Hiding sets leastTime to -1, so later ticks of the still-running loop return early.
            ShowPad(false);
            GUIManager.Teampanel.ShowPad(true, 1);
            SetTeamNoReadyTips();
        }
    }
}
