/*
 * Runs the social pad, which has four tabs: buddy lists of types 1–3 and a recommended-buddy list.
 * While the pad is shown, online status is polled on a repeating timer that is cleared on hide.
 * UpdatePanel redraws the active tab into a pool of row objects that only grows. Clicking a row
 * calls SetChoseCid, which stores the chosen buddy and list type. Every option-panel handler then
 * acts on that stored pair, usually moving the buddy between lists through changeFriendType or the
 * team and marry systems. Adding by name resolves the cid asynchronously before the buddy is
 * added.
 */
using UnityEngine;
using System.Collections.Generic;
using NetSocket.Request;
using IgaworksUnityAOS;

public class FriendPanel : PadBase
{
	public GameObject listParent;

	public template_firend _friend;

	public UISprite mask;

	public UILabel firend_num;

	public UILabel black_num;

	public UIButton btn_add;

	public GameObject addfriendPanel;

	public UIInput friendName;

	public GameObject bg;

	public UIScrollBar ScrollBar;

	public UIScrollView uiscv;

	public GameObject addAll;

	public GameObject OptPanel;//操作面板
	
	public GameObject FriendOptPanel;//好友操作面板
	
	public GameObject EmemyOptPanel;//仇人操作面板
	
	public GameObject BlackOptPanel; //黑名单操作面板

	public UILabel OptNameLabel;

	/// <summary>
	/// Handle returned by the doLoop started in ShowPad(true); ShowPad(false) passes it to
	/// clearTimer.
	/// </summary>
	private object timeHandle;

	/// <summary>
	/// Name of the active toggle GameObject. UpdatePanel branches on it: Toggle_1..3 show buddy
	/// lists 1..3, and Toggle_4 shows the become-buddy list.
	/// </summary>
	private string _tab = "Toggle_1";

	/// <summary>
	/// _type and buddy are set together by SetChoseCid. Every option handler reads them and does
	/// nothing unless buddy.fcid &gt; 0.
	/// </summary>
	private uint _type;

	private msg_buddy buddy;

	List<template_firend> _list = new List<template_firend>();

	void Start() 
	{
		UIEventListener.Get(bg).onClick = OnClickBg;
	}

	void OnEnable()
	{
		// Waits 100 on the app timer, then sets the bar to 0 and forces an update so it redraws at
		// once.
		APP.Instance.timer.doOnce (100, RestScorllBar, true);
	}

	void RestScorllBar()
	{
		ScrollBar.value = 0;
		ScrollBar.ForceUpdate ();
	}

	int clickTime;

	public void OnClickBg (GameObject go)
	{
		NGUITools.SetActive(OptPanel,false);
	}

	public override void ShowPad (bool isShow)
	{
		base.ShowPad (isShow);
		if(isShow)
		{
			IgaworksUnityPluginAOS.Adbrix.retention ("menu_game_friend");
			// Online state is re-queried every 3000 while the pad is shown, but the recommendation
			// list is requested only once per opening.
			timeHandle = APP.Instance.timer.doLoop(3000,GameDataManager.buddyData.queryAllOnlineBuddy,true);
			GameDataManager.buddyData.GetRecommedBuddy ();
			UpdatePanel();
		}
		else
		{
			APP.Instance.timer.clearTimer(timeHandle);
		}
	}

	public void UpdatePanel()
	{
		// Everything tab-specific is reset and hidden first, with the mask shown. Each branch
		// below reveals only its own widgets and hides the mask when its list has entries.
		firend_num.text = "[ff0000]";
		black_num.text = string.Empty;

		NGUITools.SetActive(firend_num.gameObject, false);
		NGUITools.SetActive(black_num.gameObject, false);
		NGUITools.SetActive(mask.gameObject, true);


		NGUITools.SetActive(btn_add.gameObject, false);
		NGUITools.SetActive(OptPanel,false);

		NGUITools.SetActive(addAll, false);

		List<msg_buddy> list;
		if(_tab == "Toggle_1")
		{
			list = GameDataManager.buddyData.getBuddyList(1);
			if(list != null && list.Count > 0)
			{
				UpdateList(list.Count);
				for (int i = 0; i < list.Count; i++) 
				{
					_list[i].UpdateData(list[i],1);
				}
				NGUITools.SetActive(mask.gameObject, false);
			}else
			{
				UpdateList(0);
			}
			NGUITools.SetActive(btn_add.gameObject, true);

			// The NGUI tag "[-]" ends the red colour after the online count. For 2 online of 5 the
			// text is "[ff0000]2[-]/5", so only "2" is red. With 5 of 5, "5/5" is all red.
			if(GameDataManager.buddyData.getOLBuddyCnt(1)<GameDataManager.buddyData.getBuddyCnt(1))
			{
				firend_num.text = "친구：[ff0000]" +GameDataManager.buddyData.getOLBuddyCnt(1)+ "[-]/" +GameDataManager.buddyData.getBuddyCnt(1);
			}else
			{
				firend_num.text = "친구：[ff0000]" +GameDataManager.buddyData.getOLBuddyCnt(1)+ "/" +GameDataManager.buddyData.getBuddyCnt(1);
			}

			NGUITools.SetActive(firend_num.gameObject, true);

		}else if(_tab == "Toggle_2")
		{
			list = GameDataManager.buddyData.getBuddyList(2);
			if(list != null && list.Count > 0)
			{
				UpdateList(list.Count);
				for (int i = 0; i < list.Count; i++) 
				{
					_list[i].UpdateData(list[i],2);
				}
				NGUITools.SetActive(mask.gameObject, false);
			}else
			{
				UpdateList(0);
			}
			// Tabs 2 and 3 share black_num and differ only in the prefix; their count has no
			// colour split.
			black_num.text = "원수：" +GameDataManager.buddyData.getOLBuddyCnt(2)+ "/" +GameDataManager.buddyData.getBuddyCnt(2);
			NGUITools.SetActive(black_num.gameObject, true);
		}else if(_tab == "Toggle_3")
		{
			list = GameDataManager.buddyData.getBuddyList(3);
			if(list != null && list.Count > 0)
			{
				UpdateList(list.Count);
				for (int i = 0; i < list.Count; i++) 
				{
					_list[i].UpdateData(list[i],3);
				}
				NGUITools.SetActive(mask.gameObject, false);
			}else
			{
				UpdateList(0);
			}
			black_num.text = "차단목록：" +GameDataManager.buddyData.getOLBuddyCnt(3)+ "/" +GameDataManager.buddyData.getBuddyCnt(3);
			NGUITools.SetActive(black_num.gameObject, true);
		}else if(_tab == "Toggle_4")
		{
			// Unlike tabs 1–3, this tab hides the mask even when the list is empty. Its add-all
			// button replaces btn_add.
			NGUITools.SetActive(mask.gameObject, false);

			list = GameDataManager.buddyData.getBecomeBuddyList();
			if(list != null && list.Count > 0)
			{
				UpdateList(list.Count);
				for (int i = 0; i < list.Count; i++) 
				{
					_list[i].UpdateData(list[i],4);
				}
			}else
			{
				UpdateList(0);
			}

			NGUITools.SetActive(addAll, true);
		}

	}

	/// <summary>
	/// Shows the option panel at x = 180 and y = mouse y / 4 (mouse y 400 gives y 100). Only the
	/// sub-panel for type 1, 2 or 3 is shown; any other type leaves all three hidden.
	/// </summary>
	public void SetChoseCid(msg_buddy data, uint type)
	{
		NGUITools.SetActive(OptPanel,true);
		OptPanel.transform.localPosition = new Vector3(180,Input.mousePosition.y/4,0);
		OptNameLabel.text = data.name;
		NGUITools.SetActive(FriendOptPanel,false);
		NGUITools.SetActive(EmemyOptPanel,false);
		NGUITools.SetActive(BlackOptPanel,false);

		buddy = data;
		_type = type;
		if(type == 1)
		{
			NGUITools.SetActive(FriendOptPanel,true);
		}else if(type == 2)
		{
			NGUITools.SetActive(EmemyOptPanel,true);
		}else if(type == 3)
		{
			NGUITools.SetActive(BlackOptPanel,true);
		}
	}

	/// <summary>
	/// 打开添加好友面板
	/// </summary>
	public void OnClickAddFriend ()
	{
		NGUITools.SetActive (addfriendPanel, true);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
	}


	/// <summary>
	/// 确定添加好友
	/// </summary>
	public void OnClickSure ()
	{
		// The name lookup is asynchronous; setAddFriendMsg receives the resolved cid.
		if (!friendName.value.IsNullOrEmpty()) {
			RemotePlayerManager.Instance.get_player_cid_by_name (friendName.value, false, setAddFriendMsg);
		}
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
	}

	/// <summary>
	/// 设置添加好友的信息
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="fcid">Fcid.</param>
	public void setAddFriendMsg (string name, uint fcid)
	{
		// A cid of 0 leaves the add panel open. Otherwise the cid moves from list 3 (if it is
		// there) into list 1.
		if (fcid>0) {
			changeFriendType(3u,1u,fcid);
			NGUITools.SetActive (addfriendPanel, false);
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}

	/// <summary>
	/// 关闭添加好友面板
	/// </summary>
	public void OnClickCancle ()
	{
		NGUITools.SetActive (addfriendPanel, false);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
	}
	
	/// <summary>
	/// 私聊
	/// </summary>
	public void OnClickPrivate()
	{
		// Opens the chat room on radio 5 with a private chat to the buddy's name, then hides the
		// add panel and this pad.
		if(buddy.fcid > 0)
		{
			GUIManager.chattingroomPanel.ShowPad(true,5);
			GUIManager.chattingroomPanel.setClickRadio(5);
			GUIManager.chattingroomPanel.AddPrivateChat(buddy.name);
		}
		NGUITools.SetActive (addfriendPanel, false);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);

		ShowPad (false);
	}

	/// <summary>
	/// 加为好友
	/// </summary>
	public void OnClickAdd()
	{
		if(buddy.fcid > 0)
		{
			// Moves the chosen buddy from the list it was clicked in into list 1.
			changeFriendType (_type, 1, buddy.fcid);
			NGUITools.SetActive (OptPanel, false);
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}
	
	/// <summary>
	/// 删除好友
	/// </summary>
	public void OnClickDel()
	{
		if(buddy.fcid > 0)
		{
			GameDataManager.buddyData.rmv_buddy(buddy.fcid,_type);
			NGUITools.SetActive (OptPanel, false);
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}
	
	/// <summary>
	/// 邀请进入副本（组队）
	/// </summary>
	public void OnClickInvite()
	{
		if(buddy.fcid > 0)
		{
			// Without a team, it creates one for the player's own cid and invites from the
			// callback with an empty name. The lambda reads the buddy field when the callback
			// runs, not when it is created.
			if (GameDataManager.teamData.selfHasTeam) {
				GameDataManager.teamData.invite_join_team(buddy.fcid,buddy.name);
			}else
            {
                GameDataManager.teamData.create_teamToCid(
                    (int)PlayerManager.characterInfo.cid,
                    () => { GameDataManager.teamData.invite_join_team(buddy.fcid, string.Empty); });
            }
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
			NGUITools.SetActive (OptPanel, false);
		}
	}

    public void changeFriendType(uint f_type,uint t_type,uint cid)
    {
        // Removes the cid from f_type only if it is there, then adds it to t_type. For example,
        // (3, 1, cid) takes the cid off list 3 and puts it on list 1.
        if (GameDataManager.buddyData.isBuddyInList(f_type, cid))
            GameDataManager.buddyData.rmv_buddy(cid, f_type);

        GameDataManager.buddyData.add_buddy(cid, t_type);
    }

	/// <summary>
	/// 加入队伍
	/// </summary>
	public void OnClickJoin()
	{
		if(buddy.fcid > 0)
		{
			// Requests to join the buddy's team, passing a group that holds only "cid".
			GameDataManager.teamData.JoinTeam(APP.createGroup(new object[]{"cid", buddy.fcid}));
			NGUITools.SetActive (OptPanel, false);
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}
	
	/// <summary>
	/// 拉黑 _type 1 2 _type 3
	/// </summary>
	public void OnClickAddBlack()
	{
		if(buddy.fcid > 0)
		{
			changeFriendType(_type,3u,buddy.fcid);
            NGUITools.SetActive(OptPanel, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		}
	}
	
	/// <summary>
	/// 结为伉俪
	/// </summary>
	public void OnClickMarry()
	{
		if(buddy.fcid > 0)
		{
			// Checks run in order (same camp, buddy online, own level ≥ 46, buddy level ≥ 46,
			// player not married) and the first failure shows its tip and returns.
			if(buddy.camp != PlayerManager.characterInfo.camp)
			{
				UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("marry","compnotsample"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
				return;
			}
			if(buddy.online < 1)
			{
				UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("friendText","unnline"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
				return;
			}
			if(PlayerManager.characterInfo.level < 46)
			{
				UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("marry","levelneed"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
				return;
			}
			if(buddy.lvl < 46)
			{
				UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("marry","friendlevelneed"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
				return;
			}

            if (PlayerManager.characterInfo.marryid > 0u)
            {
                UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("marry", "youhavemarry"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
                return;
            }

			// Hides this pad and hands the buddy to the marry page before MarryPanel opens on page
			// 1.
			ShowPad(false);

			GUIManager.MarryPanel._getMarryPage._buddyFr = buddy;
			GUIManager.MarryPanel.ShowPad (true,1);

		}
	}
	
	/// <summary>
	/// 查看角色
	/// </summary>
	public void OnClickView()
	{
		if(buddy.fcid > 0)
		{
			NGUITools.SetActive (OptPanel, false);
			// needCallBack is set before ShowPad(false), so the flag is already in place when the
			// pad hides; the role panel is then filled from the asynchronous lookup.
			needCallBack = true;
			ShowPad(false);
			RemotePlayerManager.Instance.GetPlayerInfoByCid(buddy.fcid,GUIManager.RoleInfoPanel.setVlaue, 1);
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}

	/// <summary>
	/// 复制角色名
	/// </summary>
	public void OnClickCopy()
	{
		if(buddy.fcid > 0)
		{
            // Unity's TextEditor copies to the system clipboard: OnFocus selects all of its
            // content, and Copy copies the selection.
            TextEditor te = new TextEditor();
            te.content = new GUIContent(buddy.name);
            te.OnFocus();
            te.Copy();
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}
	
	/// <summary>
	/// 删除仇人
	/// </summary>
	public void OnClickDelEmemy()
	{
		if(buddy.fcid > 0)
		{
			GameDataManager.buddyData.rmv_buddy(buddy.fcid,_type);
			NGUITools.SetActive (OptPanel, false);
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}

	/// <summary> 
	/// 删除黑名单
	/// </summary>
	public void OnClickDelBlack()
	{
		if(buddy.fcid > 0)
		{
			GameDataManager.buddyData.rmv_buddy(buddy.fcid,_type);
			NGUITools.SetActive (OptPanel, false);
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}

	/// <summary>
	/// Instantiates only the shortfall. With 3 pooled rows, count 5 creates 2 more, and a later
	/// count 2 shows the first 2 and hides the other 3. Rows are never destroyed.
	/// </summary>
	void UpdateList(int count)
	{
		if (count > _list.Count) {
			int _count = _list.Count;
			for (int i = 0; i < count - _count; i ++) {
				template_firend _fri = GameObject.Instantiate(_friend) as template_firend;
				_fri.transform.parent = listParent.transform;
				_fri.transform.localScale = Vector3.one;
				_fri.transform.localPosition = Vector3.zero;
				_list.Add(_fri);
			}
		}

		// Asks the UITable to lay its children out again after rows are added, shown or hidden.
		listParent.GetComponent<UITable>().repositionNow = true;

		int _index = 0;
		foreach (var item in _list) {
			if(_index < count)
			  NGUITools.SetActive (item.gameObject, true);
			else
			  NGUITools.SetActive (item.gameObject, false);

			_index++;
		}
	}

	public void OnSubmit()
	{
		NGUITools.SetActive (addfriendPanel, false);
	}

	public void OnClickCLose()
	{
		ShowPad (false);
	}

	public void OnToggleTab()
	{
		// UIToggle.current can be the toggle turning off, so only the one turned on acts. Its
		// GameObject name becomes the tab key.
		if(UIToggle.current.value)
		{
			_tab = UIToggle.current.name;

			UpdatePanel();

			// Drag amount (0,0) returns the scroll view to its start after the tab's rows change.
			uiscv.SetDragAmount(0,0,false);
			
			GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
		}
	}
	
	public void OnClickCloseOPT()
	{
		NGUITools.SetActive(OptPanel,false);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1", "jm_ty_1", false, true);
	}

	/// <summary>  
	/// 一键全添加好友
	/// </summary>
	public void OnClickAndAllFriend()
	{
		// Sends add_buddy to list 1 for every entry of the become-buddy list.
		List<msg_buddy> list = GameDataManager.buddyData.getBecomeBuddyList();
		for (int i = 0; i < list.Count; i++) {
			GameDataManager.buddyData.add_buddy (list[i].fcid, 1);
		}
	}

	public void OnClickChangeALot()
	{
		GameDataManager.buddyData.GetRecommedBuddy ();
	}
}
