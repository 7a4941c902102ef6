/*
 * Invite panel with three toggles that list nearby players, online friends and online clan
 * members. ChangeToggleIndex maps the active toggle of group 23 to one of three builders. Each
 * builder converts its source into team_join_reqs records and passes them to
 * RefreshNearbyPlayerData, which reuses, hides or instantiates rows under listPosC. The nearby
 * builder reads visible players from the remoter children and their details from
 * RemotePlayerManager, alternating between drawing the list and asking for fresh player info. The
 * friend and clan builders request server data on first use and draw whatever is cached at that
 * moment.
 */
using System;
using UnityEngine;
using NetSocket.Request;
using System.Collections.Generic;

public class UIToolInvitePanel : MonoBehaviour
{

	public GameObject closeBtn;
	public UIToggle togCamp;
	public UIToggle togFriend;
	public UIToggle togNearby;
    public Transform listPosC;
    public GameObject listItem;
    public GameObject nolable;
    public Transform remoter;
	
	/// <summary>
	/// Buddy list from the last SetFriendList call; it stays null until the first call, and that
	/// null is what triggers the server request.
	/// </summary>
	private List<msg_buddy> list;
	private List<clan_plysC> tempclan;
    /// <summary>
    /// IIDs of the active remote players found by _getNearMapPlayer, without duplicates.
    /// </summary>
    private List<uint> playerlist;

	//clan mb list refresh  
	long _updata_members_tm;
	long _updata_members_tmSpace = 600000; //10分钟

    /// <summary>
    /// Flips on each _getNearbyData call: true means the call draws the list, false means it first
    /// asks for fresh player info.
    /// </summary>
    private bool firstRresh = true;
	
	#region Public Method
	public void Show(bool isShow)
	{
        gameObject.SetActive(isShow);
        if (isShow)
        {
            togCamp.Set(true);
        }
	}
	
	#endregion

    /// <summary>
    /// 创建邀请列表的Item。
    /// </summary>
    /// <returns></returns>
    inviteItem CreatInviteItem()
    {
        // Setting transform.parent keeps the world transform, so localScale is reset to one
        // afterwards to undo the scale change from reparenting.
        GameObject go = (GameObject)GameObject.Instantiate(this.listItem);
        go.transform.parent = this.listPosC;        
        go.transform.localScale = Vector3.one;
        return go.GetComponent<inviteItem>();
    }

	public void ChangeToggleIndex()
	{		
		// Only the toggle being switched on is handled, so the event for the toggle switched off
		// does nothing; toggles outside group 23 or with other names are ignored.
		if(UIToggle.current.value)
		{
			switch (UIToggle.current.group) { 
				case 23: 
					if(UIToggle.current.name == "toggleA") {
						_getNearbyData();
						return;
					} 
					if(UIToggle.current.name == "toggleB") 
					{
						SetFriendList();
						return;
					}
					if(UIToggle.current.name == "toggleC") 
					{
						SetClanPlayerList();
						return;
					}
					return; 
				default: 
					return; 
			}
            
		}		
	}

    #region 数据获取
    /// <summary>
    /// 获取附近地图玩家ID
    /// </summary>
    void _getNearMapPlayer()
    {
        playerlist = new List<uint>();
        List<uint> resultlist = new List<uint>();
        // Only active children count, and each is expected to carry a RemotePlayerController.
        for (int i = 0; i < remoter.childCount; i++)
        {
            if (remoter.GetChild(i).gameObject.activeSelf)
            {
                resultlist.Add(remoter.GetChild(i).GetComponent<RemotePlayerController>().IID);
            }
            
        }

        // Copies into playerlist while skipping repeats, so an IID appears once even if two
        // children report it.
        for (int i = 0; i < resultlist.Count; i++)
        {
            if (!playerlist.Contains(resultlist[i]))
            {
                playerlist.Add(resultlist[i]);
            }
            
        }
    }

    /// <summary>
    /// 请求附近的玩家
    /// </summary>
	private void _getNearbyData()
	{
        team_join_reqs Msg = new team_join_reqs();
        Dictionary<UInt32, RemotePlayerInfo> rpi = RemotePlayerManager.Instance.RemotePlayerInfos;
        Dictionary<UInt32, RemotePlayerInfo> remotes = new Dictionary<UInt32, RemotePlayerInfo>();

        List<team_info> remote_ = new List<team_info>();
        List<team_join_reqs> mList = new List<team_join_reqs>();

        _getNearMapPlayer();
        // First pass (flag true) draws from cached info and clears the flag. Second pass (flag
        // false) collects the cids, sets the flag again, asks RemotePlayerManager for those
        // players and registers this method with MsgManager to run again, returning without
        // drawing.
        if (firstRresh)
        {
            firstRresh = false;
        }
        else
        {
            List<uint> cids = new List<uint>();
            for (int i = 0; i < playerlist.Count; i++)
            {
                // The indexer needs every IID in playerlist to be a key of RemotePlayerInfos; a
                // missing one throws KeyNotFoundException.
                cids.Add(rpi[ playerlist[i]].cid);
            }
            firstRresh = true;
            RemotePlayerManager.Instance.AskRemotePlayer(cids);
            MsgManager.instance.SetFunRefresh(_getNearbyData);

            return;
        }

        // Keeps only the cached entries whose key is one of the visible IIDs.
        foreach (var item in rpi)
        {
            for (int i = 0; i < playerlist.Count; i++)
            {
                if (item.Key == playerlist[i])
                {
                    remotes.Add(item.Key, item.Value);
                }
            }
        }

        remote_ = new List<team_info>();
        mList = new List<team_join_reqs>();

        foreach (var itm in remotes)
        {
            RemotePlayerInfo data = itm.Value;
            UInt32 keys = itm.Key;

            Msg = new team_join_reqs();
            // The player's own character and members of the player's own team are left out.
            if (data.cid == PlayerManager.characterInfo.cid)
                continue;

            // sameteam is 1 for a player already in another team and 2 for one with no team; every
            // nearby record gets type 2.
            if (data.teamid > 0)
            {
                if (data.teamid == GameDataManager.teamData.team_id)
                    continue;
                Msg.sameteam = 1;
            }
            else
            {
                Msg.sameteam = 2;
            }
            Msg.cid = data.cid;
            Msg.level = data.level;
            Msg.name = data.name;
            Msg.carr = data.carr;
            Msg.sex = data.sex;
            Msg.carrlvl = data.carrlvl;
            Msg.camp = data.camp;
            Msg.type = 2;

            if (Msg != null)
                mList.Add(Msg);

        }

        if (null != mList)
        {
            RefreshNearbyPlayerData(mList);
        }

	}

	public void SetFriendList()
	{
        // Only the first call sends c2s_get_buddy; the list is read from GameDataManager right
        // away, so that call shows whatever buddies were already cached.
        if (list == null)
        {
            c2sGetBuddy();   
        }       

         list = GameDataManager.buddyData.getBuddyList(1);

         List<team_join_reqs> mList = new List<team_join_reqs>();
         if (null != list && list.Count > 0)
         {
             
             for (int i = 0; i < list.Count; i++)
             {
                 // Only buddies whose online value is 1 are listed, each with sameteam 2 and its
                 // own type.
                 if (list[i].online == 1)
                 {
                     team_join_reqs listdate = new team_join_reqs();
                     listdate.cid = list[i].fcid;
                     listdate.carr = list[i].carr;
                     listdate.sex = list[i].sex;
                     listdate.level = list[i].lvl;
                     listdate.name = list[i].name;
                     listdate.type = list[i].type;
                     listdate.sameteam = 2;
                     listdate.carrlvl = list[i].carrlvl;
                     listdate.camp = list[i].camp;

                     mList.Add(listdate);
                 }
             }                
        }
         RefreshNearbyPlayerData(mList);
	}

    private void c2sGetBuddy()
    {
        c2s_get_buddy Msg = new c2s_get_buddy();
        Msg.type = 1;
        NetworkManager.ClientHandle.Send(Msg);        
    } 
    

    private List<clan_plysC> selfClanMbListArr()
    {
        return GameDataManager.clanData.GetClanPlys();
    }
	public void SetClanPlayerList()
	{
        // A null tempclan marks the first call, which requests the member list; later calls only
        // read the cached list.
        if(tempclan == null)
            _getSelfClanMemberData();

        tempclan = selfClanMbListArr();

        List<team_join_reqs> mList = new List<team_join_reqs>();

            if (null != tempclan && tempclan.Count > 0)
            {
                for (int i = 0; i < tempclan.Count; i++)
                {
                    // Members with a positive lastlogoff are skipped, as is the player's own
                    // character; sex is always sent as 0 and camp is left unset.
                    if ((tempclan[i].lastlogoff > 0) || (tempclan[i].cid == PlayerManager.characterInfo.cid))
                        continue;

                    team_join_reqs listdate = new team_join_reqs();
                    listdate.cid = tempclan[i].cid;
                    listdate.carr = tempclan[i].carr;
                    listdate.sex = 0;
                    listdate.sameteam = 2;
                    listdate.level = tempclan[i].lvl;
                    listdate.name = tempclan[i].name;
                    listdate.carrlvl = tempclan[i].carrlvl;

                    mList.Add(listdate);
                }
            }

            RefreshNearbyPlayerData(mList);
	}

    private void _getSelfClanMemberData()
    {
        UInt32 _plys_num = GameDataManager.clanData.GetClanPlysNum();
        // Requests at most 256 members starting at index 0; with 300 members in the clan only 256
        // are asked for.
        if (_plys_num > 256)_plys_num = 256;
        GameDataManager.clanData.get_all_clan_plys(0, _plys_num);

    }

    private void RefreshNearbyPlayerData(List<team_join_reqs> data)
    {
        if (null != data)
        {
            // Rows are reused by child index. Example: 5 rows and 3 records hide rows 3 and 4 and
            // fill rows 0 to 2, while 2 rows and 4 records create rows 2 and 3 first and then fill
            // all four.
            if (listPosC.childCount > data.Count)
            {
                for (int i = data.Count; i < listPosC.childCount; i++)
                {
                    listPosC.GetChild(i).gameObject.SetActive(false);
                }

                for (int i = 0; i < data.Count; i++)
                {
                    listPosC.GetChild(i).GetComponent<inviteItem>().SetData(data[i]);
                    listPosC.GetChild(i).gameObject.SetActive(true); 
                }                
            }
            else if (listPosC.childCount < data.Count)
            {
                for (int i = listPosC.childCount; i < data.Count; i++)
                {
                    CreatInviteItem(); 
                }

                for (int i = 0; i < data.Count; i++)
                {
                    listPosC.GetChild(i).GetComponent<inviteItem>().SetData(data[i]);
                    listPosC.GetChild(i).gameObject.SetActive(true); 
                }
            }
            else if (listPosC.childCount == data.Count)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    listPosC.GetChild(i).GetComponent<inviteItem>().SetData(data[i]);
                    listPosC.GetChild(i).gameObject.SetActive(true); 
                }
            }

            // The grid component is switched on after every refill, including one with an empty
            // list.
            listPosC.GetComponent<UIGrid>().enabled = true; 

        }
        
        // The empty-list label shows for a null or empty list and hides otherwise.
        if (null == data || data.Count <= 0)
        {
            nolable.SetActive(true);
        }
        else
        {
            nolable.SetActive(false);
        }
    }
    #endregion

	public void OnClickClose()
	{
        // Closing goes through UIToolTipManager rather than hiding this object directly.
        UIToolTipManager.Instance.SetToolTipsHide();
	}
	
}
