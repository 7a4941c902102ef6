using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The bag screen: its title page (titles owned, the one worn) and the warehouse NPC it was
/// opened from (0 when opened from the HUD).
/// </summary>
public class BagPanel : PadBase
{
	public GameObject wearBtn;
	public GameObject takeOffBtn;
	public UILabel titleTips;

	public uint _wareHouseNpcId;
	public int _curTileIndex;

	public List<Achivedata> titles = new List<Achivedata>();
	private uint currentAchiveId;

	/// <summary>
	/// Marks the titles of the list as owned (a title not listed yet is added).
	/// </summary>
	public void AddAchives(List<msg_achives> achives)
	{
		for (int i = 0; i < achives.Count; i++)
		{
			GetTitle(achives[i].id).isJiHuo = true;
		}
	}

	/// <summary>
	/// The list is what the player still owns: every other title loses its mark.
	/// </summary>
	public void RemoveAchives(List<msg_achives> achives)
	{
		for (int i = 0; i < titles.Count; i++)
		{
			bool owned = false;
			for (int j = 0; j < achives.Count; j++)
			{
				if (achives[j].id == titles[i].id)
				{
					owned = true;
				}
			}
			titles[i].isJiHuo = owned;
		}
	}

	private Achivedata GetTitle(uint id)
	{
		for (int i = 0; i < titles.Count; i++)
		{
			if (titles[i].id == id)
			{
				return titles[i];
			}
		}
		Achivedata data = new Achivedata();
		data.id = id;
		titles.Add(data);
		return data;
	}

	public void ActiveAchive(uint id)
	{
		currentAchiveId = id;
	}

	public void DeactiveAchive(uint id)
	{
		if (currentAchiveId == id)
		{
			currentAchiveId = 0;
		}
	}

	/// <summary>
	/// The title worn now, 0 for none.
	/// </summary>
	public uint GetCurrentAchiveId()
	{
		return currentAchiveId;
	}

	public void SetWearBtn(bool show)
	{
		wearBtn.SetActive(show);
	}

	public void SetTakeOffBtn(bool show)
	{
		takeOffBtn.SetActive(show);
	}

	public void SetTitleTips(Achivedata data)
	{
		titleTips.text = data == null ? string.Empty : SystemManager.database.GetLanguagePark("achive", data.id.ToString());
	}

	public void SetcurAchivedata(Achivedata data)
	{
		SetWearBtn(data != null && data.isJiHuo && data.id != currentAchiveId);
		SetTakeOffBtn(data != null && data.id == currentAchiveId);
	}
}
