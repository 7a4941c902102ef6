using System;
using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The marriage screen: the couple page (ToMarry), the proposal page (GetMarry), the answer page
/// of a proposal received, and the divorce choice. Page buttons report to it by event name.
/// </summary>
public class MarryPanel : PadBase
{
	/// <summary>
	/// The divorce choice (opened from the HUD's marriage notice).
	/// </summary>
	public class DivorcePage : MonoBehaviour
	{
		public void OpenDivorceSelect()
		{
			gameObject.SetActive(true);
		}
	}

	public GameObject ToMarryPage;
	public GetMarry _getMarryPage;
	public GameObject AskPage;
	public DivorcePage _toDivorce;
	public GameObject friendComBox;
	public GameObject lovers_logs;
	/// <summary>
	/// The couple's log (under lovers_logs): a line for each thing either partner did.
	/// </summary>
	public UILabel loversLog;

	/// <summary>
	/// Page shown: 0 couple, 1 proposal, 2 answer.
	/// </summary>
	public int page;

	/// <summary>
	/// The couple's last bond message (the couple page shows it on opening).
	/// </summary>
	public s2c_marry_res couple;

	/// <summary>
	/// The spouse's details (the couple page's model and name, the whisper's name).
	/// </summary>
	public s2c_query_ply_info_res lover;

	/// <summary>
	/// Set by the teleport until the server tells where the spouse is.
	/// </summary>
	bool transAsked;

	/// <summary>
	/// Opens on a page; unmarried, the couple page gives way to the proposal page.
	/// </summary>
	public override void ShowPad(bool isShow, int index)
	{
		if (index == 0 && PlayerManager.characterInfo.marryid == 0)
		{
			index = 1;
		}
		page = index;
		lovers_logs.SetActive(false);
		ToMarryPage.SetActive(index == 0);
		_getMarryPage.gameObject.SetActive(index == 1);
		AskPage.SetActive(index == 2);
		ShowPad(isShow);
		if (isShow && index == 0 && couple != null)
		{
			ShowCouple();
			RemotePlayerManager.Instance.GetPlayerInfoByCid(couple.cid, ShowLover, -1);
		}
		else if (isShow && index == 1)
		{
			OpenProposal();
		}
	}

	/// <summary>
	/// The couple page from the couple's last message: the bond's level, its points against the
	/// level's need (marrylvl), the level's attributes and the next level's (with their values),
	/// the stone the level asks for, the interactions (marrydlg: done today turns one off; the
	/// kiss's gems) and the ring worn (marryeqp).
	/// </summary>
	public void ShowCouple()
	{
		ToMarry tm = ToMarryPage.GetComponent<ToMarry>();
		if (couple == null || !ToMarryPage.activeInHierarchy)
			return;
		tm.ReflshMarryLvl(couple);
		Cross.Variant lv = LoadConfigManager.svrGeneralConfig.GetMarryLvl(couple.lvl);
		Cross.Variant next = LoadConfigManager.svrGeneralConfig.GetMarryLvl(couple.lvl + 1);
		Cross.Variant info = APP.createGroup("score", lv["score"], "nowlvl", lv["att"], "nowpt", couple.pt);
		if (lv.ContainsKey("pt"))
			info["nowneedpt"] = lv["pt"];
		List<Cross.Variant> nextAtts = new List<Cross.Variant>();
		for (int i = 0; next != null && i < next["att"].Count; i++)
			nextAtts.Add(APP.createGroup("desc", next["att"][i]["desc"]._str + " " + next["att"][i]["tmpNum"]._str));
		if (next != null)
			info["nextlvl"] = nextAtts;
		tm.setcurPropertyInfo(info);
		tm.setnextPropertyInfo(info);
		int stone = lv["stone"], cnt = lv.ContainsKey("cnt") ? (int)lv["cnt"] : 1;
		string item = stone == 0 ? "" : SystemManager.database.GetLanguagePark("itemname", stone.ToString()) + " x" + cnt;
		tm.setMarryStone(item, SystemManager.database.GetLanguagePark("newpanel", "closeValue"), PlayerManager.bagPacks.GetItemCount(stone) >= cnt, couple.pt + "/" + lv["pt"]._str);
		List<Cross.Variant> dlgs = LoadConfigManager.svrGeneralConfig.GetMarrydlg()._arr;
		List<Cross.Variant> acts = new List<Cross.Variant>();
		for (int i = 0; i < dlgs.Count; i++)
			acts.Add(APP.createGroup("desc", dlgs[i]["desc"], "state", (couple.acts >> i & 1) != 0));
		tm.SetInteractInfo(acts, dlgs);
		tm.setCurYb(dlgs[2]["yb"]);
		tm.SetRingShow(true, (int)GameDataManager.marryData.marryeqp[0].tpid);
		if (lover != null && lover.cid == couple.cid)
			ShowLover(lover.cid, lover);
	}

	/// <summary>
	/// The spouse's details came: the husband's and the wife's models and names (the player is the
	/// husband unless a woman).
	/// </summary>
	void ShowLover(uint cid, s2c_query_ply_info_res data)
	{
		RemotePlayerManager.Instance.backActlist.Remove(cid);
		lover = data;
		if (!ToMarryPage.activeInHierarchy)
			return;
		RoleInfo me = PlayerManager.characterInfo;
		charaInfo self = new charaInfo();
		self.Name = me.name;
		self.carr = me.carr;
		self.sex = me.sex;
		self.clothid = (uint)me.clothing;
		self.weapoinid = me.weapon_right_;
		charaInfo spouse = new charaInfo();
		spouse.Name = data.name;
		spouse.carr = (int)data.carr;
		spouse.sex = data.sex;
		if (me.sex == 1)
			ToMarryPage.GetComponent<ToMarry>().Set3DChaShow(spouse, self);
		else
			ToMarryPage.GetComponent<ToMarry>().Set3DChaShow(self, spouse);
	}

	/// <summary>
	/// The proposal page: cleared (or on the friend chosen in the friends window), the rings of
	/// "MarryRing" (entry 0 skipped), the propose button (after its cooldown), and the friends
	/// asked for its chooser.
	/// </summary>
	private void OpenProposal()
	{
		_getMarryPage.OpenMarryPage();
		string[] rings = LoadConfigManager.clientGeneralConfig.GetCommonConf("MarryRing")._str.split(",");
		List<Cross.Variant> ringdata = new List<Cross.Variant>();
		for (int i = 1; i < rings.Length && i <= _getMarryPage.Rings.Length; i++)
		{
			ringdata.Add(APP.createGroup("tpid", Convert.ToUInt32(rings[i])));
		}
		_getMarryPage.showRingTile(ringdata);
		_getMarryPage.SetMarryBtn(PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "sendMarryTm") <= (int)(NetSocket.Connection.cur_server_tm / 1000L));
		GameDataManager.buddyData.c2sGetBuddy(1);
	}

	/// <summary>
	/// Proposal page: shows or hides the friend chooser.
	/// </summary>
	public void setFriendComBoxInfo(bool show)
	{
		friendComBox.SetActive(show);
	}

	/// <summary>
	/// A page's answer, sent as a marriage request: "proposal" to the friend chosen (msg_buddy)
	/// with the ring the bag holds, "Agree"/"Refuse" to a proposal received (s2c_marry_res).
	/// </summary>
	public void _onEvtBack(string evt, object data)
	{
		c2s_marry_msg msg = new c2s_marry_msg();
		if (evt == "proposal")
		{
			msg.tp = 1;
			msg.cid = ((msg_buddy)data).fcid;
			msg.id = ProposalRing();
			setFriendComBoxInfo(false);
		}
		else
		{
			s2c_marry_res res = (s2c_marry_res)data;
			msg.tp = evt == "Agree" ? 2u : 3u;
			msg.cid = res.cid;
			msg.id = res.id;
			AskPage.SetActive(false);
		}
		NetworkManager.ClientHandle.Send(msg);
	}

	/// <summary>
	/// The first ring of the "MarryRing" list (entry 0 skipped, as the ring page does) that the
	/// bag holds, else the first one.
	/// </summary>
	private uint ProposalRing()
	{
		string[] rings = LoadConfigManager.clientGeneralConfig.GetCommonConf("MarryRing")._str.split(",");
		for (int i = 1; i < rings.Length; i++)
		{
			if (PlayerManager.bagPacks.GetItemCount(Convert.ToInt32(rings[i])) > 0)
			{
				return Convert.ToUInt32(rings[i]);
			}
		}
		return rings.Length > 1 ? Convert.ToUInt32(rings[1]) : 0u;
	}

	/// <summary>
	/// The couple page's partner actions: "btn_lovers_trans" asks where the spouse is (TransToLover
	/// goes there), "btn_lovers_whisper" opens a whisper to the spouse, "btn_lovers_team" asks the
	/// spouse into the player's team (made first without one), "btn_lovers_logs" opens the log.
	/// </summary>
	public void marryInfoEventCallBack(string evt, object data)
	{
		lovers_logs.SetActive(evt == "btn_lovers_logs");
		uint cid = PlayerManager.characterInfo.marryid;
		if (evt == "btn_lovers_trans")
		{
			transAsked = true;
			GameDataManager.teamData.msg_set_chuansong(cid);
		}
		else if (evt == "btn_lovers_whisper" && lover != null)
		{
			ShowPad(false);
			GUIManager.chattingroomPanel.ShowPad(true, 5);
			GUIManager.chattingroomPanel.setClickRadio(5);
			GUIManager.chattingroomPanel.AddPrivateChat(lover.name);
		}
		else if (evt == "btn_lovers_team" && GameDataManager.teamData.selfHasTeam)
			GameDataManager.teamData.invite_join_team(cid, string.Empty);
		else if (evt == "btn_lovers_team")
			GameDataManager.teamData.create_teamToCid((int)PlayerManager.characterInfo.cid, () => GameDataManager.teamData.invite_join_team(cid, string.Empty));
		else if (evt == "btn_lovers_logs")
			ShowLog();
	}

	/// <summary>
	/// The couple's log, a line each: when, who (the player or the spouse) and what (the
	/// interaction, the bond's new level, the ring put on).
	/// </summary>
	void ShowLog()
	{
		List<string> lines = new List<string>();
		for (int i = 0; couple != null && couple.logs != null && i < couple.logs.Count; i++)
		{
			msg_lovers_log log = couple.logs[i];
			string who = log.cid == PlayerManager.characterInfo.cid ? PlayerManager.characterInfo.name : lover != null ? lover.name : "";
			Cross.Variant dlg = ConfigBuilder.Find(LoadConfigManager.svrGeneralConfig.GetMarrydlg(), "id", log.id);
			string what = log.tp == 1 ? (dlg == null ? "" : dlg["desc"]._str)
				: log.tp == 2 ? SystemManager.database.GetLanguagePark("marry", "marryRank_" + log.id)
				: SystemManager.database.GetLanguagePark("itemname", log.id.ToString());
			lines.Add(APP.Instance.timer.ConvertIntDateTime(log.tm).ToString("MM/dd HH:mm") + " " + who + " · " + what);
		}
		loversLog.text = string.Join("\n", lines.ToArray());
	}

	/// <summary>
	/// Where the spouse is, asked by the teleport: the player travels there and the teleport's
	/// cooldown (marrytranscd seconds) starts. False for any other position answer.
	/// </summary>
	public bool TransToLover(s2c_create_team_res msg)
	{
		if (!transAsked || msg.cid != PlayerManager.characterInfo.marryid)
			return false;
		transAsked = false;
		PlayerPrefs.SetInt(PlayerManager.characterInfo.cid + "trans", (int)(NetSocket.Connection.cur_server_tm / 1000L) + LoadConfigManager.clientGeneralConfig.GetCommonConf("marrytranscd")._int);
		ShowPad(false);
		AImgr.goto_map(msg.map_id, (uint)(msg.x * 0.01), (uint)(msg.y * 0.01), true, null);
		return true;
	}

	/// <summary>
	/// Stones were bought: the couple page shows them (the stone's need and the upgrade's effect).
	/// </summary>
	public void setMarryStone()
	{
		ShowCouple();
	}

	/// <summary>
	/// The couple page's upgrade: asks to raise the bond, which the server refuses (with its tip)
	/// short of the level's points or stone; the couple's next message shows the new level.
	/// </summary>
	public void isUpdata()
	{
		c2s_marry_msg msg = new c2s_marry_msg();
		msg.tp = 4;
		msg.cid = PlayerManager.characterInfo.marryid;
		NetworkManager.ClientHandle.Send(msg);
	}
}
