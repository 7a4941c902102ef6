/*
 * Page for the player's own clan: name, level, leader, member count, notice and honour list, with
 * buttons that depend on the player's rank. The leader or presbyter can edit the notice and toggle
 * direct joining. The leader can dismiss the clan, and other members can leave it. It also runs
 * leader impeachment. That flow checks how long the leader has been offline, then either uses an
 * impeachment item the player owns or opens a purchase whose callback retries.
 */
using UnityEngine;
using Cross;
using System;
using System.Collections.Generic;




public class myClanpage : MonoBehaviour {


	public UILabel ClanName;
	public UILabel Clanlvl;
	public UILabel Leader;
	public UILabel Member;
	public UILabel announcement;
	public UIToggle direciton;
	public GameObject btn_Writebtn;
	public GameObject btn_dissolution;
	public GameObject btn_quit;
	public GameObject WritePage;
	public UILabel _write;
	public GameObject FireLeaderPage;
	private int job;
	public uint pcid;//临时刺客存储leaderid
	public GameObject ridiobutton;
	public GameObject honourlist;
	public GameObject btn_impeach;

	private bool isneedapply;

	private bool _isFirstOpenLeagueNotice = true;        // 是否第一次打开帮派公告的权限
	private bool _isFirstOpenLeagueFire = true;            // 是否第一次打开开除掌门的的权限

	/// <summary>
	/// 设置显示清空
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetMyClanActivity(bool flag) {
		gameObject.SetActive (flag);
	}
	//设置面板信息
	public void _SetSelfClanInfo (clan_base_info data){
		if (data == null) {
			return;
		}
		// The impeach button is hidden when the leader's name equals the local player's name.
		if (data.name == PlayerManager.characterInfo.name) {
			btn_impeach.SetActive(false);
		} else {
			btn_impeach.SetActive(true);
		}
		Clanlvl.text = data.lvl+"";
		ClanName.text = data.clname;
		Leader.text = data.name;
		if (ExtensionMethods.IsNullOrEmpty(data.board)) {
			announcement.text = "길드공지 없음";
		} else {
			// A non-empty notice passes through ShieldString before it is shown.
			announcement.text = SystemManager.database.ShieldString(data.board);
		}

		// direct_join 1 ticks the toggle and clears isneedapply, and 0 does the reverse. Any other
		// value changes neither.
		if (data.direct_join == 1) {
			direciton.value = true;
			isneedapply = false;
		} else if (data.direct_join == 0) {
			direciton.value = false;
			isneedapply = true;
		}
	}

	public void setHonour(List<clan_plysC> data) {
		string res = string.Empty;
		// Every honour slot is hidden first, then slot i is filled and shown for each entry i. The
		// list therefore must not have more entries than honourlist has children.
		for (int i = 0; i < honourlist.transform.childCount; i++) {
			honourlist.transform.GetChild(i).gameObject.SetActive(false);
		}
		for (int i = 0; i < data.Count ; i ++) {
			if (data[i].clanc == ClanData.PRESBYTER) {
				res = UIUtility.GetHtmlText("UITileClanLog", "Presbyter");
				honourlist.transform.GetChild(i).Find("picture").GetComponent<UISprite>().spriteName = "副门主";
			} else if (data[i].clanc == ClanData.LEADER) {
				res = UIUtility.GetHtmlText("UITileClanLog", "Leader");
				honourlist.transform.GetChild(i).Find("picture").GetComponent<UISprite>().spriteName = "门主";
			} else if (data[i].clanc == ClanData.HUFA) {
				res = UIUtility.GetHtmlText("UITileClanLog", "Hufa");
				honourlist.transform.GetChild(i).Find("picture").GetComponent<UISprite>().spriteName = "护法";
			} else if (data[i].clanc == ClanData.ZHANGLAO) {
				res = UIUtility.GetHtmlText("UITileClanLog", "Zhanglao");
				honourlist.transform.GetChild(i).Find("picture").GetComponent<UISprite>().spriteName = "长老";
			}
			honourlist.transform.GetChild(i).gameObject.SetActive(true);
			honourlist.transform.GetChild(i).Find("job").GetComponent<UILabel>().text = res;
			honourlist.transform.GetChild(i).Find("name").GetComponent<UILabel>().text = data[i].name;
		}
	}

	//设置功能按钮
	public void SetSelfClanFunBtn (int JobIndex) {
		// Leader gets the notice and dismiss buttons and no quit button. Presbyter gets notice and
		// quit. Anyone else gets quit only. job is stored only for the first two cases.
		if (JobIndex == ClanData.LEADER) {
			job = ClanData.LEADER;
			btn_Writebtn.SetActive(true);
			btn_dissolution.SetActive(true);
			btn_quit.SetActive(false);
			ridiobutton.SetActive(true);
		}else if (JobIndex == ClanData.PRESBYTER) {
			job = ClanData.PRESBYTER;
			btn_Writebtn.SetActive(true);
			btn_dissolution.SetActive(false);
			btn_quit.SetActive(true);
			ridiobutton.SetActive(true);
		}else {
			btn_Writebtn.SetActive(false);
			btn_dissolution.SetActive(false);
			btn_quit.SetActive(true);
			ridiobutton.SetActive(false);
		}
	}

	//点击解散
	public void _onDismissClan() {
		// Dismissing is refused with a message while in_level is set, and leaving below works the
		// same way.
		if(GameDataManager.levelData.in_level)
		{	string tips =SystemManager.database.GetLanguagePark("LGUIClanImpl","not_dimiss");
			UIToolTipManager.Instance.ShowPopTipMessage(tips, PopTipMsgType.SYSMSG_TYPE_MSGBOX, 0, false);
			return;
			}
		string tip = SystemManager.database.GetLanguagePark ("LGUIClanImpl", "dismissClan");
		UIToolTipManager.Instance.ShowDialogTip (tip, _dismisClan, UIToolTipManager.Instance.SetToolTipsHide, false, "확인", "취소");
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}
	
	private void _dismisClan () {
		GameDataManager.clanData.dismis_clan ();
	}
	//点击退出
	public void quitClan () {
		_onLeaveClan ();
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}
	
	protected void _onLeaveClan () {
		if(GameDataManager.levelData.in_level)
		{	string tips =SystemManager.database.GetLanguagePark("LGUIClanImpl","not_leave");
			UIToolTipManager.Instance.ShowPopTipMessage(tips, PopTipMsgType.SYSMSG_TYPE_MSGBOX, 0, false);
			return;
			}
		string tip = SystemManager.database.GetLanguagePark ("LGUIClanImpl", "leave_clan");
		UIToolTipManager.Instance.ShowDialogTip (tip, _leaveClan, UIToolTipManager.Instance.SetToolTipsHide, false, "확인", "취소");
	}

	private void _leaveClan() {
		GameDataManager.clanData.leave_clan ();;
	}
	//直接允许加入toggle
	public void _onDirectJoin () {
		// The toggle state is sent as 1 for on and 0 for off.
		if (direciton.value) {
			GameDataManager.clanData.ChangeClanDirectJoin (1);
		} else {
			GameDataManager.clanData.ChangeClanDirectJoin (0);
		}
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	public void SetMemberNum(uint max, uint mumber) {
		string str = string.Empty;
		// Below max, the count gets a colour tag closed by [-]; e.g. max 50 with 30 members gives
		// "[ff2728]30[-]/50". At or over max, no tag is added.
		if (mumber < max) {
			str = "[ff2728]";
		} else if (mumber == max) {
			str = string.Empty;
		}
		Member.text = str + mumber +"[-]"+ "/" + max;
	}
 	//打开帮会公告编辑
	public void OpenLeagueNotice() {
		WritePage.SetActive (true);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	public void SaveNotice() {
		_changeClanNotice(_write.text);
	}

	public void CanelSave() {
		_write.text = string.Empty;
		WritePage.SetActive (false);
	}



	private void _changeClanNotice (string str) {
		// Null or empty input is ignored, and the edit page stays open.
		if (str == null || str.Equals (string.Empty)) {
			return;
		}
		string clanNotice = str.Trim ();
		
		// Length is measured with mbcs_length on the trimmed text. If it is too long, an error is
		// shown and the page stays open.
		if (UIUtility.mbcs_length(clanNotice) > Const.MAX_BOARD_CHARS) {
			string tip = SystemManager.database.GetLanguagePark("clientError", Const.MESG_TOO_LOOG.ToString());
			UIToolTipManager.Instance.ShowPopTipMessage (tip, PopTipMsgType.SYSMSG_TYPE_MSGBOX, 0, false);
			return;
		}
		// Sends the trimmed notice with 2 as the first argument, then closes the page.
		GameDataManager.clanData.change_clan_info (2, clanNotice);
		WritePage.SetActive (false);
	}

	/// <summary>
	/// 关闭开除掌门界面
	/// </summary>
	public void closeFireLeaderPage() {
		FireLeaderPage.SetActive (false);
	}
	/// <summary>
	/// 打开开除掌门界面
	/// </summary>
	public void OpenLeagueFire() {
		FireLeaderPage.SetActive (true);
		GameManager.audioManager.PlayPeristSoundWithName ("jm_ty_1","jm_ty_1",false,true);
	}

	/// <summary>
	/// 帮会弹劾
	/// </summary>
	public void _fireClanLeader() {
		Variant conf = UIUtility.GetMarketSellItemByProp ("cclanl");
		long gone = 0;
		GUIManager.ClanPanel.getleaderpcid ();
		// pcid is read right after getleaderpcid is called. If no member has that cid, gone stays
		// 0.
		clan_plysC t =	_get_member_by_cid (pcid);

		if (t != null && t.lastlogoff>0) {
			// Server time is scaled by 0.001 before lastlogoff is subtracted. For example, a
			// server value of 1,000,000,000 and a lastlogoff of 700,000 give gone = 300,000, which
			// passes the check below.
			gone = (long)((NetSocket.Connection.cur_server_tm*0.001)) - (long)t.lastlogoff;
		}
		// A leader who is online (lastlogoff 0) is refused, and so is any gap up to 259200.
		if (gone <= 259200L) {
			string tip = SystemManager.database.GetLanguagePark("clientError", Const.NO_FIRE_CLAN_LEADER.ToString());
			UIToolTipManager.Instance.ShowPopTipMessage (tip, PopTipMsgType.SYSMSG_TYPE_MSGBOX, 0, false);
			return;
		}

		// If the player has less than one item with the market entry's id, the purchase opens
		// instead.
		if(conf != null && 1 > PlayerManager.bagPacks.GetItemCount((int)conf["conf"]["id"]))
		{
			//购买道具
			_buyFireLeaderItem();
			return;
		}
		_fireLeaderImpl();
	}

	public void _fireLeaderImpl(){
		// This runs directly or as the purchase callback. If no matching item is found, the
		// purchase opens again.
		BagItem bag = GameDataManager.itemData.get_item_by_Features("cclanl", 0, string.Empty, 0);
		if(bag == null){
			_buyFireLeaderItem();
			return;
		}
		GUIManager.ClanPanel.getleaderpcid ();
		// The item's tpid is sent together with pcid as the leader's cid.
		GameDataManager.clanData.fire_clan_leader (pcid, bag.info.tpid);
	}

	// 购买弹劾道具
	public void _buyFireLeaderItem(){
		Variant vconf = UIUtility.GetMarketSellItemByProp("cclanl");
		if (vconf != null) {
			int tpid = vconf["conf"]["id"]._int;
			TempShop shopdata = new TempShop();
			shopdata.buyType = "shop";
			shopdata.tpid = (uint)tpid;
			shopdata.npcid = 0;
			shopdata.mktp = 1;
			shopdata.buydata = null;
			shopdata.gift_cid = -1;
			shopdata.cnt = 1;
			// The shop pad gets _fireLeaderImpl as its buy callback, for a single item.
			shopdata.buyCallback = _fireLeaderImpl;
			UIToolTipManager.Instance.ShowShopSecondPad(true, shopdata);
		}
	}

	private clan_plysC _get_member_by_cid(uint cid) {
		// Linear search of the clan member list; it returns null when the list is null or no cid
		// matches.
		if (selfClanMbListArr () !=null) {
			foreach (var row in selfClanMbListArr()) {
				if (row.cid == cid) {
					return row;
				}
			}
		}
		return null;
	}

	private List<clan_plysC> selfClanMbListArr(){
		return GameDataManager.clanData.GetClanPlys();
	}

	#region 聊天
	public void GoToChatRoom () {
		GUIManager.chattingroomPanel.ShowPad (true);
		GUIManager.ClanPanel.ShowPad (false);
	}
	#endregion
}
