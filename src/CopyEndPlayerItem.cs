/*
 * Shows one teammate on the dungeon end screen, with head sprite, name, level and leader mark,
 * plus friend and guild-invite buttons. SetPlayerData fills the row from a teammate record, or
 * hides it on null. SetButtonFriend and SetButtonMenPai then choose which button variant is
 * active; the latter does so through a player-info query answered by onGetPlyModeChallengeInfoRes.
 * Awake wires the active buttons to _addFrd and _addMenpai, which act on the stored cid.
 */
using UnityEngine;

public class CopyEndPlayerItem : MonoBehaviour
{
    public GameObject ShowMsg;
    public UILabel PlayerName;
    public UILabel PlayerLv;
    public UISprite headSpriteName;
    public GameObject Leader;
    public GameObject btnFriendGrey;
    public GameObject btnMenPaiGrey;
    public GameObject btnFriend;
    public GameObject btnMenPai;
    public UILabel menPaiLable;
    /// <summary>
    /// Null after SetPlayerData(null); _addMenpai reads its camp.
    /// </summary>
    private team_teammate _data;
    private uint cid;
    private string plName;
    private void Awake()
    {
        UIEventListener.Get(btnFriend).onClick = _addFrd;
        UIEventListener.Get(btnMenPai).onClick = _addMenpai;
    }
    public void SetPlayerData(team_teammate data)
    {
        _data = data;
        if (data == null)
        {
            ShowMsg.SetActive(false);
            return;
        }
        cid = data.cid;
        // The leader mark starts hidden; SetTeamLeader sets it afterwards.
        Leader.SetActive(false);
        _setheadSpriteName((int)data.sex, data.camp, (int)data.carr);
        _setPlayerName(data.name);
        _setLv((int)data.level);
        ShowMsg.SetActive(true);
    }

    public team_teammate data
    {
        get
        {
            return _data;
        }
    }

    public void SetTeamLeader(bool b)
    {
        Leader.SetActive(b);
    }
    public string plname
    {
        get { return plName; }
    }
    private void _setLv(int lv)
    {
        if (PlayerLv != null)
        {
            PlayerLv.text = lv + "레벨";
        }
    }
    private void _setPlayerName(string txt)
    {
        if (PlayerName != null)
        {
            // plName comes from the stored record; SetPlayerData passes data.name, so it equals
            // txt.
            plName = data.name;
            // The local player's own row is wrapped in an NGUI colour tag to show green.
            if (PlayerManager.characterInfo.cid == cid)
            {
                PlayerName.text = "[00ff00]" + txt + "[-]";
            }
            else
            {
                PlayerName.text = txt;
            }
        }
    }
    private void _setheadSpriteName(int sex, uint camp, int carr = 0)
    {
        if (headSpriteName != null)
        {
            // Camp 0 uses the sex-only head, e.g. head_1; otherwise carr 2, sex 1, camp 3 gives
            // head_2_1_3.
            if (camp == 0)
            {
                headSpriteName.spriteName = "head_" + sex;
            }
            else
            {
                headSpriteName.spriteName = "head_" + carr + "_" + sex + "_" + camp;
            }
        }

    }
    public void SetButtonFriend()
    {
        // Greys the button when cid is already in buddy list 1.
        if (GameDataManager.buddyData.isBuddyInList(1, cid))
        {
            btnFriend.SetActive(false);
            btnFriendGrey.SetActive(true);
        }
        else
        {
            btnFriend.SetActive(true);
            btnFriendGrey.SetActive(false);
        }
    }

    public void SetButtonMenPai()
    {
        if (_data == null)
        {
            return;
        }
        // The answer arrives later in onGetPlyModeChallengeInfoRes, which sets the guild button
        // state.
        RemotePlayerManager.Instance.GetPlayerInfoByCid(_data.cid, onGetPlyModeChallengeInfoRes, 1);
    }

    private void onGetPlyModeChallengeInfoRes(uint cid, NetSocket.Request.s2c_query_ply_info_res data)
    {
        // When the other player already has a guild, the invite button is greyed either way; the
        // label says whether it is the local player's guild.
        if (data.clanid > 0)//对方有门派
        {
            if (PlayerManager.characterInfo.clanid > 0 && PlayerManager.characterInfo.clanid == data.clanid)//我有门派，且跟对方门派是同一门派
            {
                menPaiLable.text = "동일길드";
            }
            else//不能邀请
            {
                menPaiLable.text = "다른 길드에 가입되어있습니다.";
            }
            btnMenPai.SetActive(false);
            btnMenPaiGrey.SetActive(true);
        }
        else
        {
            //自己没有门派不能邀请对方进门派
            if (PlayerManager.characterInfo.clanid <= 0)
            {
                btnMenPai.SetActive(false);
                btnMenPaiGrey.SetActive(true);
                menPaiLable.text = "길드초대";
            }
            else//自己有门派，能邀请
            {
                btnMenPai.SetActive(true);
                btnMenPaiGrey.SetActive(false);
            }
        }
        // Takes the cid out of backActlist, as the other screens' answers do, so the next refresh asks again.
        RemotePlayerManager.Instance.backActlist.Remove(cid);
    }

    private void _addFrd(GameObject go)
    {
        GUIManager.FriendPanel.changeFriendType(3, 1, cid);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    private void _addMenpai(GameObject go)
    {
        // Invites only within the same camp; otherwise shows the server error text for code -1451.
        if (PlayerManager.characterInfo.camp == data.camp)
        {
            GameDataManager.clanData.invite_add_clan(cid);
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("ServerErrorCode", "-1451"), PopTipMsgType.SYSMSG_TYPE_RB1);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
}
