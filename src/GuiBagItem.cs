using System;
using Cross;
using UnityEngine;

/// <summary>
/// An item slot: background, icon, quality frame, count, lock and strengthen level of a bag
/// item (or of an item id, or of a reward row). A click (NGUI's OnClick) runs ActionOnClick,
/// or else opens the item's tip; a double click runs ActionOnDoubleClick.
/// </summary>
public class GuiBagItem : MonoBehaviour
{
	/// <summary>
	/// While set, equipment is not greyed for another class (the player info screen shows other
	/// players' gear).
	/// </summary>
	public static bool NoCheckCarr;

	public UISprite background;
	public UISprite icon;
	public UISprite frame;
	public UILabel num;
	public UILabel strengthen;
	public GameObject lockObj;

	public BagItem bagItem;
	public PositionType posType;
	public bool isLock;

	public Action<GuiBagItem> ActionOnClick;
	public Action<GuiBagItem> ActionOnDoubleClick;


	/// <summary>
	/// Readies a slot made from the template: empty.
	/// </summary>
	public void Maincreat()
	{
		SetValue((BagItem)null);
		SetLock(false);
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	public void SetIcon(string spriteName)
	{
		icon.spriteName = spriteName;
		icon.gameObject.SetActive(!string.IsNullOrEmpty(spriteName));
	}

	public void SetBackground(string spriteName, UIAtlas atlas)
	{
		background.atlas = atlas;
		background.spriteName = spriteName;
	}

	/// <summary>
	/// Shows a bag item (null empties the slot); a skill (a cloak skill's tip) shows the skill's icon.
	/// </summary>
	public void SetValue(BagItem bi)
	{
		bagItem = bi;
		num.text = string.Empty;
		strengthen.text = string.Empty;
		if (bi == null || bi.info == null)
		{
			SetIcon(string.Empty);
			frame.spriteName = string.Empty;
			return;
		}
		Variant conf = LoadConfigManager.svrItemConfig.get_item_conf(bi.info.tpid);
		if (bi.type == BagItemType.Skill)
		{
			SetIcon(LoadConfigManager.svrSkillConfig.GetSkillIconName((int)bi.info.tpid));
		}
		else if (conf != null && conf.ContainsKey("conf") && conf["conf"].ContainsKey("icon"))
		{
			SetIcon(conf["conf"]["icon"]._str);
		}
		frame.spriteName = "qual_" + bi.info.qual;
		SetItemNum((int)bi.info.cnt);
	}

	/// <summary>
	/// Shows an item by its id (0 or below empties the slot).
	/// </summary>
	public void SetValue(int tpid)
	{
		SetValue(tpid, BagItemType.Generic, null, null);
	}

	public void SetValue(uint tpid)
	{
		SetValue((int)tpid);
	}

	/// <summary>
	/// Shows an item of a kind (info null: one of tpid); onTipClose belongs to the shop tip that
	/// shows the slot, which runs it itself.
	/// </summary>
	public void SetValue(int tpid, BagItemType type, ItemInfo info, Action onTipClose)
	{
		if (tpid <= 0)
		{
			SetValue((BagItem)null);
			return;
		}
		if (info == null)
		{
			info = new ItemInfo();
			info.tpid = (uint)tpid;
			info.cnt = 1;
			// The frame and the tip's name colour read the item's quality from its config.
			Variant conf = LoadConfigManager.svrItemConfig.get_item_conf((uint)tpid);
			if (conf != null && conf.ContainsKey("conf") && conf["conf"].ContainsKey("qual"))
				info.qual = conf["conf"]["qual"]._uint;
		}
		BagItem bi = BagItem.Create(type);
		bi.Init(info);
		SetValue(bi);
	}

	/// <summary>
	/// Shows the count when it is above showFrom (counts of 1 are left out by default).
	/// </summary>
	public void SetItemNum(int count, int showFrom = 1)
	{
		num.text = count > showFrom ? count.ToString() : string.Empty;
	}

	/// <summary>
	/// Puts a text of its own where the count goes ("3/5").
	/// </summary>
	public void ShowSpecialNum(string text)
	{
		num.text = text;
	}

	/// <summary>
	/// Shows a reward row: an item ("tpid" or "id", with "cnt") or a sum of money ("gld",
	/// "bndyb", "yb", "exp").
	/// </summary>
	public void ShowAwdInfo(Variant awd, bool showNum = true)
	{
		if (awd == null)
		{
			SetValue((BagItem)null);
			return;
		}
		int count = awd.ContainsKey("cnt") ? awd["cnt"]._int : 1;
		if (awd.ContainsKey("tpid") || awd.ContainsKey("id"))
		{
			SetValue(awd.ContainsKey("tpid") ? awd["tpid"]._int : awd["id"]._int);
		}
		else
		{
			string[] money = { "gld", "bndyb", "yb", "exp" };
			for (int i = 0; i < money.Length; i++)
			{
				if (awd.ContainsKey(money[i]))
				{
					SetValue((BagItem)null);
					SetIcon(money[i]);
					count = awd[money[i]]._int;
				}
			}
		}
		if (showNum)
		{
			SetItemNum(count, 0);
		}
	}

	/// <summary>
	/// Shows the equipment's strengthen level ("+5"), nothing for other items.
	/// </summary>
	public void Showstrengthen()
	{
		strengthen.text = bagItem != null && bagItem.info != null && bagItem.info.flvl > 0 ? "+" + bagItem.info.flvl : string.Empty;
	}

	public void SetLock(bool locked)
	{
		isLock = locked;
		lockObj.SetActive(locked);
	}

	public void OnClick()
	{
		if (isLock)
		{
			return;
		}
		if (ActionOnClick != null)
		{
			ActionOnClick(this);
		}
		else if (bagItem != null && UIToolTipManager.Instance != null)
		{
			UIToolTipManager.Instance.ShowPad(true, bagItem);
		}
	}

	public void OnDoubleClick()
	{
		if (!isLock && ActionOnDoubleClick != null)
		{
			ActionOnDoubleClick(this);
		}
	}
}
