/*
 * Keeps the client's list of achievements and passes achievement changes between server messages,
 * PlayerManager, the bag panel and the head-title display. The list starts out null. The first
 * GetAchives call creates an empty list and sends a request, and OnGetAchiveRes later replaces the
 * list or removes one entry from it. OnAddAchive and the two change handlers keep PlayerManager
 * and the panels in step for the local player, while remote players only get their head titles
 * updated. OnActAchiveChangeOnlyHead records the local player's latest id in tempCurrentAchiveId,
 * and changToMyOldAchive uses that id and then clears it. A separate cid-to-id map is filled by
 * SetFashionid and read by GetFashionid and PosIsWearFashion.
 */
using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;
using NetSocket.Request;

// 成就数据
public class AchivesData
{
    /// <summary>
    /// Null until GetAchives first runs; removeAchive and the list part of OnAddAchive do nothing
    /// while it is null.
    /// </summary>
    private List<msg_achives> _achives;
    /// <summary>
    /// Keys are added only for cids that RemotePlayerManager can resolve in SetFashionid.
    /// </summary>
    private Dictionary<uint, uint> _activeIds = new Dictionary<uint, uint>();
    public AchivesData()
    { 
    }
    public List<msg_achives> GetAchives()
    {
        // The caller gets the empty list at once; OnGetAchiveRes later assigns a different list
        // object, so a list kept from this call does not receive that data.
        if (_achives == null)
        {
            _achives = new List<msg_achives>();
            GetAchivesMsg();
        }
        return _achives;
    }
    public void GetAchivesMsg()
    {
        c2s_get_archives_res req = new c2s_get_archives_res();
        NetworkManager.ClientHandle.Send(req);
    }

    /// <summary>
    /// Removes only the first entry whose id matches, and does nothing on a null or empty list.
    /// </summary>
    private void removeAchive(uint achid)
    {
        if (_achives != null && _achives.Count > 0)
        {
            for (int i = 0; i < _achives.Count;i++ )
            {
                msg_achives temp = _achives[i];
                if(temp.id == achid)
                {
                    _achives.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// The activation request goes out even before the list is loaded; afterwards an entry with the
    /// same id is replaced, so the id ends up once, at the end of the list.
    /// </summary>
    public void OnAddAchive(s2c_gain_achive data)
    {
        ActiveAchive(data.achive);
        if (_achives != null)
        {
            msg_achives achive = new msg_achives();
            achive.id = data.achive;
            // A tm of zero leaves the new entry's tm at msg_achives' default.
            if (data.tm>0)
            {
                achive.tm = data.tm;
            }
            for(int i = 0;i<_achives.Count;i++)
            {
                msg_achives oldAchive = _achives[i];
                if (oldAchive.id == achive.id)
                {
                    removeAchive(oldAchive.id);
                }
            }
            _achives.Add(achive);
            // The whole list is passed to the panel, not just the added entry.
            GUIManager.BagPanel.AddAchives(_achives);
        }
    }
    /// <summary>
    /// Unlike ActiveAchive, this sets is_active from flag, wrapped in a Variant.
    /// </summary>
    public void set_cur_archive(uint id,bool flag)
    {
        c2s_set_cur_archive msg = new c2s_set_cur_archive();
        msg.archiveid = id;
        Variant v = new Variant();
        v._bool = flag;
        msg.is_active = v;
        NetworkManager.ClientHandle.Send(msg);
    }
    public void ActiveAchive(uint achid)
    {
        // Sends a request only for an id missing from the player's active records; if the records
        // are null, nothing is sent.
        List<uint> records = PlayerManager.Instance.GetActAchives();
        if(records!=null)
        {
            if(records.IndexOf(achid)==-1)
            {
                c2s_set_cur_archive msg = new c2s_set_cur_archive();
                msg.archiveid = achid;
                NetworkManager.ClientHandle.Send(msg);
            }
        }
    }

    /// <summary>
    /// When a full list is present it replaces _achives and rmv_achive is ignored; otherwise a
    /// positive rmv_achive is removed from the local list, PlayerManager and the panel; with
    /// neither, nothing happens.
    /// </summary>
    public void OnGetAchiveRes(s2c_get_archives_res data)
    {
        if (data.achives != null)
        {
            _achives = data.achives;
            GUIManager.BagPanel.AddAchives(_achives);
            PlayerManager.Instance.initPlatAchives();
        }
        else if (data.rmv_achive > 0)
        {
            removeAchive(data.rmv_achive);
            PlayerManager.Instance.RemoveAchive(data.rmv_achive);
            GUIManager.BagPanel.RemoveAchives(_achives);
        }
    }

    public void OnActAchiveChange(s2c_cur_archive_change data)
    {
        uint iid = data.iid;
        //玩家自身
        if (PlayerManager.characterInfo.iid == iid)
        {
            if (data.oldachid > 0)
            {
                uint current_achive_oldid = data.oldachid;
                // An id of 105 becomes 103 when the camp is 2; the same substitution runs for
                // every old and new id in both branches, using the remote player's camp for remote
                // players.
                if (current_achive_oldid == 105 && PlayerManager.characterInfo.camp == 2)
                {
                    current_achive_oldid = 103;
                }
                // The old id is removed before the new one is added, so when both are given the
                // player keeps only the new one.
                PlayerManager.Instance.RemoveAchive(current_achive_oldid);
                GUIManager.BagPanel.DeactiveAchive(current_achive_oldid);
            }
            if (data.newachid > 0)
            {
                uint current_achive_id = data.newachid;
                if (current_achive_id == 105 && PlayerManager.characterInfo.camp == 2)
                {
                    current_achive_id = 103;
                }
                PlayerManager.Instance.AddAchive(current_achive_id);
                GUIManager.BagPanel.ActiveAchive(current_achive_id);
            }
        }
        else// 远端玩家
        {
            // An iid with no RemotePlayerInfo is ignored. Title text is looked up in the "achive"
            // language section with the id as key; UpdateTitles gets false for the old title and
            // true for the new one.
            RemotePlayerInfo playerinfo = RemotePlayerManager.Instance.get_player_by_iid(iid);
            if (playerinfo != null)
            {
                if (data.oldachid > 0)
                {
                    uint current_achive_oldid = data.oldachid;
                    if (current_achive_oldid == 105 && playerinfo.camp == 2)
                    {
                        current_achive_oldid = 103;
                    }
                    string aid = SystemManager.database.GetLanguagePark("achive", current_achive_oldid.ToString());
                    // Skips a remote player that has info but no controller yet.
                    if (RemotePlayerManager.Instance.RemotePlayerControllers.ContainsKey(iid))
                        GUIManager.headsDisplay.UpdateTitles(RemotePlayerManager.Instance.RemotePlayerControllers[iid], false, aid, false);
                }
                if (data.newachid > 0)
                {
                    uint current_achive_id = data.newachid;
                    if (current_achive_id == 105 && playerinfo.camp == 2)
                    {
                        current_achive_id = 103;
                    }
                    string aid = SystemManager.database.GetLanguagePark("achive", current_achive_id.ToString());
                    if (RemotePlayerManager.Instance.RemotePlayerControllers.ContainsKey(iid))
                        GUIManager.headsDisplay.UpdateTitles(RemotePlayerManager.Instance.RemotePlayerControllers[iid], true, aid, false);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as OnActAchiveChange, but for the local player it touches only PlayerManager,
    /// never the bag panel, and it remembers the new id. The remote branch matches
    /// OnActAchiveChange.
    /// </summary>
    public void OnActAchiveChangeOnlyHead(s2c_cur_archive_change data)
    {
        uint iid = data.iid;
        //玩家自身
        if (PlayerManager.characterInfo.iid == iid)
        {
            if (data.oldachid > 0)
            {
                uint current_achive_oldid = data.oldachid;
                if (current_achive_oldid == 105 && PlayerManager.characterInfo.camp == 2)
                {
                    current_achive_oldid = 103;
                }
                PlayerManager.Instance.RemoveAchive(current_achive_oldid);
            }
            if (data.newachid > 0)
            {
                uint current_achive_id = data.newachid;
                if (current_achive_id == 105 && PlayerManager.characterInfo.camp == 2)
                {
                    current_achive_id = 103;
                }
                // Example: two calls with newachid 7 call AddAchive once; the old-id removal still
                // runs on every call.
                if (tempCurrentAchiveId != current_achive_id)
                {
                    tempCurrentAchiveId = current_achive_id;
                    PlayerManager.Instance.AddAchive(current_achive_id);
                }
            }
        }
        else// 远端玩家
        {
            RemotePlayerInfo playerinfo = RemotePlayerManager.Instance.get_player_by_iid(iid);
            if (playerinfo != null)
            {
                if (data.oldachid > 0)
                {
                    uint current_achive_oldid = data.oldachid;
                    if (current_achive_oldid == 105 && playerinfo.camp == 2)
                    {
                        current_achive_oldid = 103;
                    }
                    string aid = SystemManager.database.GetLanguagePark("achive", current_achive_oldid.ToString());
                    // Like OnActAchiveChange, this checks the controller exists, so a remote
                    // player without a spawned controller is skipped instead of throwing.
                    if (RemotePlayerManager.Instance.RemotePlayerControllers.ContainsKey(iid))
                    {
                        GUIManager.headsDisplay.UpdateTitles(RemotePlayerManager.Instance.RemotePlayerControllers[iid], false, aid, false);
                    }
                }
                if (data.newachid > 0)
                {
                    uint current_achive_id = data.newachid;
                    if (current_achive_id == 105 && playerinfo.camp == 2)
                    {
                        current_achive_id = 103;
                    }
                    string aid = SystemManager.database.GetLanguagePark("achive", current_achive_id.ToString());
                    if (RemotePlayerManager.Instance.RemotePlayerControllers.ContainsKey(iid))
                    {
                        GUIManager.headsDisplay.UpdateTitles(RemotePlayerManager.Instance.RemotePlayerControllers[iid], true, aid, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Zero means no id is recorded; only OnActAchiveChangeOnlyHead sets a non-zero value.
    /// </summary>
    private uint tempCurrentAchiveId = 0;
    /// <summary>
    /// Replays a change for the local player, from the recorded id to the id the bag panel
    /// currently shows, through OnActAchiveChangeOnlyHead. That call stores the new id, and the
    /// following line clears it again, so the field is always 0 after this method.
    /// </summary>
    public void changToMyOldAchive()
    {
        if (tempCurrentAchiveId != 0)
        {
            s2c_cur_archive_change d = new s2c_cur_archive_change();
            d.iid = PlayerManager.characterInfo.iid;
            d.oldachid = tempCurrentAchiveId;
            d.newachid = GUIManager.BagPanel.GetCurrentAchiveId();
            OnActAchiveChangeOnlyHead(d);
        }
        tempCurrentAchiveId = 0;
    }


    /// <summary>
    /// Returns 0 for a cid that has no entry.
    /// </summary>
    public uint GetFashionid(uint cid)
    {
        if (_activeIds.ContainsKey(cid))
        {
            return _activeIds[cid];
        }
        return 0;
    }
    /// <summary>
    /// Does nothing for a cid that get_player_by_cid cannot resolve. A missing entry counts as old
    /// id 0, so setting 0 for a new cid stores nothing.
    /// </summary>
    public void SetFashionid(uint cid, uint id)
    {
        RemotePlayerInfo player = RemotePlayerManager.Instance.get_player_by_cid(cid);
        if (player == null)
            return;
        uint oldid = 0;
        if (_activeIds.ContainsKey(cid))
        {
            oldid = _activeIds[cid];
        }
        if (oldid == id)
            return;
        _activeIds[cid] = id;
        // For the local character the id is also written to PlayerPrefs under "fashionid" as an
        // int.
        if (player.cid == PlayerManager.characterInfo.cid)// 本地
        {
            PlayerPrefs.SetInt("fashionid", (int)id);
        }

        Variant config = LoadConfigManager.clientGeneralConfig.GetFashionAchieves();
    }

    //是否穿了时装
    public bool PosIsWearFashion(uint cid, uint pos, uint subtp = 0)
    {
        if (_activeIds.ContainsKey(cid))
        {
            Variant parts = LoadConfigManager.clientGeneralConfig.GetFashionParts(_activeIds[cid]);
        }
        return false;
    }
    /// <summary>
    /// Linear search of PlayerManager's active list; returns true on the first match.
    /// </summary>
    public bool IsActAchid(uint achid)
    {
        List<uint> actAchives = PlayerManager.Instance.GetActAchives();
        for (int i = 0; i < actAchives.Count; i++)
        {
            if (actAchives[i] == achid)
            { return true; }
        }
        return false;
    }
}
