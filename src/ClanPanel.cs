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
