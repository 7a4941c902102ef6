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
	/// Page shown: 0 couple, 1 proposal, 2 answer.
	/// </summary>
	public int page;

	/// <summary>
	/// The couple's last bond message (the couple page shows it on opening).
	/// </summary>
	public s2c_marry_res couple;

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
		ToMarryPage.SetActive(index == 0);
		_getMarryPage.gameObject.SetActive(index == 1);
		AskPage.SetActive(index == 2);
		ShowPad(isShow);
		if (isShow && index == 0 && couple != null)
		{
			ToMarryPage.GetComponent<ToMarry>().ReflshMarryLvl(couple);
		}
		else if (isShow && index == 1)
		{
			OpenProposal();
		}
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
	/// The couple page's buttons: "btn_lovers_logs" opens the log; the others close the page's
	/// choice.
	/// </summary>
	public void marryInfoEventCallBack(string evt, object data)
	{
		lovers_logs.SetActive(evt == "btn_lovers_logs");
	}

	/// <summary>
	/// Stones were bought: the couple page shows its level again.
	/// </summary>
	public void setMarryStone()
	{
		isUpdata();
	}

	/// <summary>
	/// The couple page is redrawn (after an upgrade or a purchase).
	/// </summary>
	public void isUpdata()
	{
		if (IsShow() && page == 0)
		{
			ToMarryPage.SetActive(false);
			ToMarryPage.SetActive(true);
		}
	}
}
