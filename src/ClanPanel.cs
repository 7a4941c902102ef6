using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The guild screen: tabs (info, members, ...) over pages, the guild task and the salary point.
/// </summary>
public class ClanPanel : PadBase
{
	public myClanpage _myClanpage;
	public ClanTask _clanTask;
	public GameObject SalaryRed;
	public Transform toggleParent;

	/// <summary>
	/// Pages in tab order (0 guild info, 1 members, ...).
	/// </summary>
	public GameObject[] pages = new GameObject[0];

	public int pageIndex;

	/// <summary>
	/// Puts the leader's cid into the guild page's pcid.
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
			}
		}
	}

	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);
		if (isShow)
		{
			ShowClanInfo();
		}
	}

	/// <summary>
	/// The guild as the player's guild info holds it now: the guild page's name, level, leader,
	/// notice, join mode and member count, and the donation page.
	/// </summary>
	public void ShowClanInfo()
	{
		clan_base_info info = GameDataManager.clanData.getBaseInfo();
		if (info == null)
		{
			return;
		}
		_myClanpage._SetSelfClanInfo(info);
		Cross.Variant max = LoadConfigManager.svrGeneralConfig.get_clan_general_data(info.lvl, "maxply");
		_myClanpage.SetMemberNum(max == null ? 0u : max._uint, GameDataManager.clanData.GetClanPlysNum());
		ClanGongXian donation = GetComponentInChildren<ClanGongXian>();
		if (donation != null)
		{
			donation.UpdateAll();
		}
	}

	public void SetpageIndex(int index)
	{
		pageIndex = index;
	}

	public void ChangeTog(int index)
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(i == index);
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
