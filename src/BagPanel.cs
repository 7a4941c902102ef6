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
	/// <summary>The row chosen on the title page (-1: none).</summary>
	public int _curTileIndex = -1;

	/// <summary>The title page: a row (TitleItem) a title, laid out by the grid.</summary>
	public GameObject titlePage;
	public UIGrid titleGrid;
	public TitleItem titleItem;

	public List<Achivedata> titles = new List<Achivedata>();
	private uint currentAchiveId;

	/// <summary>
	/// The title page: every title of the language table ("achive"), the player's own asked of
	/// the server once (they are marked when the answer comes).
	/// </summary>
	public void ShowTitles()
	{
		GameDataManager.achivesData.GetAchives();
		Dictionary<string, string> names;
		if (SystemManager.database.LanguagePackValList.TryGetValue("achive", out names))
		{
			foreach (string id in names.Keys)
			{
				GetTitle(uint.Parse(id));
			}
		}
		titlePage.SetActive(true);
		RefreshTitles();
	}

	/// <summary>
	/// One row a title, named after its index (TitleItem's click reads it), and the chosen
	/// title's buttons.
	/// </summary>
	private void RefreshTitles()
	{
		if (!titlePage.activeSelf)
		{
			return;
		}
		for (int i = 0; i < titles.Count; i++)
		{
			GameObject row = i < titleGrid.transform.childCount ? titleGrid.transform.GetChild(i).gameObject : NGUITools.AddChild(titleGrid.gameObject, titleItem.gameObject);
			row.name = i.ToString();
			row.SetActive(true);
			row.GetComponent<TitleItem>().SetData(titles[i]);
		}
		titleGrid.Reposition();
		if (_curTileIndex >= 0)
		{
			SetcurAchivedata(titles[_curTileIndex]);
		}
	}

	/// <summary>Wears the chosen title (the server answers with the change).</summary>
	public void OnClickWear()
	{
		GameDataManager.achivesData.set_cur_archive(titles[_curTileIndex].id, true);
	}

	public void OnClickTakeOff()
	{
		GameDataManager.achivesData.set_cur_archive(titles[_curTileIndex].id, false);
	}

	/// <summary>
	/// Marks the titles of the list as owned (a title not listed yet is added).
	/// </summary>
	public void AddAchives(List<msg_achives> achives)
	{
		for (int i = 0; i < achives.Count; i++)
		{
			GetTitle(achives[i].id).isJiHuo = true;
		}
		RefreshTitles();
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
		RefreshTitles();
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
		RefreshTitles();
	}

	public void DeactiveAchive(uint id)
	{
		if (currentAchiveId == id)
		{
			currentAchiveId = 0;
		}
		RefreshTitles();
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
