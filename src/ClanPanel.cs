using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The guild screen: tabs (info, members, ...) over pages, the guild task and the salary point.
/// A player in no guild sees the guild list (listPage) instead; a member sees the guild's pages,
/// filled again each time the server sends the guild (RefreshClan), the join requests and the list.
/// </summary>
public class ClanPanel : PadBase
{
	public myClanpage _myClanpage;
	public ClanTask _clanTask;
	public ClanGongXian _clanGongXian;
	public GameObject SalaryRed;
	public Transform toggleParent;

	/// <summary>
	/// Pages in tab order (0 guild info, 1 members, ...).
	/// </summary>
	public GameObject[] pages = new GameObject[0];

	public int pageIndex;

	/// <summary>The page of a player in no guild: one clanlist row a guild.</summary>
	public GameObject listPage;
	public clanlist clanTemplate;
	public clanMemberinfo memberTemplate;
	public applyListprefab applyTemplate;
	/// <summary>The guild shop's page and its row template (a row an item of the guild shop config).</summary>
	public GameObject shopPage;
	public template_clan_shop shopTemplate;

	private List<clanlist> _clanRows = new List<clanlist>();
	private List<clanMemberinfo> _memberRows = new List<clanMemberinfo>();
	private List<applyListprefab> _applyRows = new List<applyListprefab>();
	private List<template_clan_shop> _shopRows = new List<template_clan_shop>();

	/// <summary>
	/// On each opening: a member asks for the members and (leader) the join requests; anyone else
	/// gets the guild list (RefreshClan).
	/// </summary>
	protected override void OnEnable()
	{
		if (PlayerManager.characterInfo.clanid != 0)
		{
			GameDataManager.clanData.get_all_clan_plys(0, 256);
			GameDataManager.clanData.get_clan_reqs();
		}
		RefreshClan();
	}

	/// <summary>
	/// Shows the guild as the clan data holds it: the info page (notice, join mode, offices,
	/// buttons of the player's office, member count), the member rows and the donation page; or
	/// the list page when the player is in no guild.
	/// </summary>
	public void RefreshClan()
	{
		clan_base_info info = GameDataManager.clanData.GetClanBaseInfo();
		listPage.SetActive(info == null);
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(info != null && i == pageIndex);
		}
		if (info == null)
		{
			if (PlayerManager.characterInfo.clanid == 0 && gameObject.activeInHierarchy)
			{
				NetworkManager.ClientHandle.Send(new c2s_get_clan_list());
			}
			return;
		}
		List<clan_plysC> plys = GameDataManager.clanData.GetClanPlys();
		List<clan_plysC> offices = new List<clan_plysC>();
		int selfClanc = 0;
		for (int i = 0; i < plys.Count; i++)
		{
			if (plys[i].clanc > 0)
			{
				offices.Add(plys[i]);
			}
			if (plys[i].cid == PlayerManager.characterInfo.cid)
			{
				selfClanc = (int)plys[i].clanc;
			}
		}
		// The leader first, then the higher offices.
		offices.Sort((a, b) => b.clanc.CompareTo(a.clanc));
		_myClanpage._SetSelfClanInfo(info);
		_myClanpage.setHonour(offices);
		_myClanpage.SetSelfClanFunBtn(selfClanc);
		_myClanpage.SetMemberNum((uint)LoadConfigManager.svrGeneralConfig.get_clan_general_data(info.lvl, "maxply"), (uint)plys.Count);

		_memberRows = Rows(memberTemplate, _memberRows, plys.Count);
		for (int i = 0; i < plys.Count; i++)
		{
			_memberRows[i].SetInfo(plys[i]);
		}
		_clanGongXian.UpdateAll();
		if (shopPage.activeSelf)
		{
			RefreshShop();
		}
	}

	/// <summary>
	/// The guild shop: a row an item of the clan shop config, with what is left to buy today
	/// (left_cnt, once the server has told it; else the config's daycanbuy).
	/// </summary>
	public void RefreshShop()
	{
		Cross.Variant conf = LoadConfigManager.svrMarketConfig.get_clansell_items();
		List<Cross.Variant> items = conf == null ? new List<Cross.Variant>() : conf._arr;
		_shopRows = Rows(shopTemplate, _shopRows, items.Count);
		for (int i = 0; i < items.Count; i++)
		{
			int left = GameDataManager.playerFunData.GetItemLeftCanBuyCnt(items[i]["tpid"], 4);
			if (left >= 0)
			{
				items[i]["left_cnt"] = left;
			}
			_shopRows[i].InitData(items[i]);
		}
	}

	/// <summary>The guilds a player in none may ask to join.</summary>
	public void SetClanList(List<clan_listC> clans)
	{
		_clanRows = Rows(clanTemplate, _clanRows, clans.Count);
		for (int i = 0; i < clans.Count; i++)
		{
			_clanRows[i].SetClanList(clans[i]);
		}
	}

	/// <summary>The requests to join; only the leader and the presbyters may answer them.</summary>
	public void SetClanReqs(List<clan_reqsC> reqs)
	{
		bool canAnswer = GameDataManager.clanData.selfIsClanLeader() || GameDataManager.clanData.GetClanPlys().Exists(p => p.cid == PlayerManager.characterInfo.cid && p.clanc == ClanData.PRESBYTER);
		_applyRows = Rows(applyTemplate, _applyRows, reqs.Count);
		for (int i = 0; i < reqs.Count; i++)
		{
			_applyRows[i].Setdata(reqs[i], canAnswer);
		}
	}

	/// <summary>
	/// count new rows cloned from the (hidden) template beside it; the old rows go.
	/// </summary>
	private List<T> Rows<T>(T template, List<T> old, int count) where T : Component
	{
		for (int i = 0; i < old.Count; i++)
		{
			if (old[i] != null)
			{
				old[i].gameObject.SetActive(false);
				Destroy(old[i].gameObject);
			}
		}
		template.gameObject.SetActive(false);
		List<T> rows = new List<T>();
		for (int i = 0; i < count; i++)
		{
			T row = Instantiate(template) as T;
			row.transform.parent = template.transform.parent;
			row.name = template.name + i;
			row.gameObject.SetActive(true);
			rows.Add(row);
		}
		return rows;
	}

	/// <summary>
	/// Puts the leader's cid into the guild page's pcid and the donation page's leaderid.
	/// </summary>
	public void getleaderpcid()
	{
		List<clan_plysC> members = GameDataManager.clanData.GetClanPlys();
		if (members == null)
		{
			return;
		}
		for (int i = 0; i < members.Count; i++)
		{
			if (members[i].clanc == ClanData.LEADER)
			{
				_myClanpage.pcid = members[i].cid;
				_clanGongXian.leaderid = members[i].cid;
			}
		}
	}

	public void SetpageIndex(int index)
	{
		pageIndex = index;
	}

	/// <summary>
	/// Shows page index alone (-1: none); the task page asks for the clan's tasks, the shop page
	/// shows its rows and asks what is left today.
	/// </summary>
	public void ChangeTog(int index)
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(i == index);
		}
		if (index >= 0 && index < pages.Length && pages[index] == _clanTask.gameObject)
		{
			_clanTask.RefreshClanMis();
		}
		if (index >= 0 && index < pages.Length && pages[index] == shopPage)
		{
			RefreshShop();
			GameDataManager.playerFunData.GetShopDayItemData();
		}
	}

	public void SetTog(string name)
	{
		UIToggle[] toggles = toggleParent.GetComponentsInChildren<UIToggle>(true);
		for (int i = 0; i < toggles.Length; i++)
		{
			toggles[i].Set(toggles[i].name == name);
		}
	}
}
