using Cross;
using UnityEngine;

/// <summary>
/// The dungeon map: single-player chapters (cards) and the tower (NineContent) with its sweep.
/// </summary>
public class Pad_CopyMap : PadBase
{
	/// <summary>
	/// Index of the chapter card last chosen.
	/// </summary>
	public static int SelectIndex;

	public NineContent _NineContent;
	public SweepPanel nineSweepPanel;
	public UIScrollView cardScrollView;

	/// <summary>
	/// Whether the tower's player model was shown before the sweep panel hid it.
	/// </summary>
	public bool flag = true;

	/// <summary>
	/// Chosen tab of the single-player page (0 normal, 1 elite, 2..5 special pages).
	/// </summary>
	public int _singleRadioIdx;

	public UILabel downTitle;
	public GameObject downLock;
	public UISprite[] downStars = new UISprite[0];

	public uint selectLvl;
	public int sweepChapter;

	private Variant towerLvlData;

	public void MoveScrollView(int index)
	{
		SelectIndex = index;
		if (cardScrollView != null)
		{
			cardScrollView.ResetPosition();
		}
	}

	public void InitDownContent(bool isOpen, string title, int starNum)
	{
		downTitle.text = title;
		downLock.SetActive(!isOpen);
		for (int i = 0; i < downStars.Length; i++)
		{
			downStars[i].gameObject.SetActive(i < starNum);
		}
	}

	public void RefreshSingleLvlInfo(uint lvl)
	{
		selectLvl = lvl;
	}

	public void ShowAwardItemWindow(int index)
	{
		SelectIndex = index;
	}

	public void reflushPageData(int page)
	{
		_singleRadioIdx = page;
	}

	/// <summary>
	/// The selected tower floor (its data row) drives the drop page and the result screen.
	/// </summary>
	public void RefreshTowerDropItemPage(Variant data)
	{
		towerLvlData = data;
	}

	public Variant Get_towerLvlData()
	{
		return towerLvlData;
	}

	/// <summary>
	/// Opens the sweep panel for a tower chapter; the panel hides the player model while open.
	/// </summary>
	public void buycntAndSweep(int chapter)
	{
		sweepChapter = chapter;
		flag = _NineContent != null && _NineContent.ModelTrans != null && _NineContent.ModelTrans.gameObject.activeSelf;
		nineSweepPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Closes the sweep reward window.
	/// </summary>
	public void getTowerSweepAwd()
	{
		nineSweepPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Red point of page 0 (chapters) or 1 (tower): nothing waits to be claimed on either.
	/// </summary>
	public bool CheckRedPoint(int page)
	{
		return false;
	}
}
