using System.Collections.Generic;
using Cross;
using UnityEngine;

/// <summary>
/// The outfit (cloak) screen: a list of outfit entries (CloakItemScript) and a preview of the
/// chosen one on the body, the weapon or the mount.
/// </summary>
public class Pad_Cloak : PadBase
{
	public CloakItemScript[] CloakItem = new CloakItemScript[0];
	public Transform ModelParent;
	public Transform WeapenParent;
	public Transform RideParent;
	public UILabel cloakName;

	/// <summary>
	/// Outfits the player can switch on now (item ids).
	/// </summary>
	public List<int> CanActiveCloak = new List<int>();

	public int CurrentItemIndex;

	/// <summary>
	/// The item of each entry shown.
	/// </summary>
	private List<uint> cloakTpids = new List<uint>();

	/// <summary>
	/// Preview scale of weapon models.
	/// </summary>
	public float weaponScale = 200f;

	public GuiModelBag GetModelBag()
	{
		return GetBag(ModelParent);
	}

	public GuiModelBag GetWeapenBag()
	{
		return GetBag(WeapenParent);
	}

	public GuiModelBag GetRideBag()
	{
		return GetBag(RideParent);
	}

	private GuiModelBag GetBag(Transform parent)
	{
		GuiModelBag bag = parent.GetComponent<GuiModelBag>();
		if (bag == null)
		{
			bag = parent.gameObject.AddComponent<GuiModelBag>();
		}
		return bag;
	}

	public float GetCurentWeaponScale()
	{
		return weaponScale;
	}

	public override void ShowPad(bool isShow = true)
	{
		base.ShowPad(isShow);
		if (isShow)
		{
			InitCloakItems();
		}
	}

	/// <summary>
	/// An entry an outfit of the education config (line 1), its item the player's class's own: in
	/// use when the player wears the item, ready to wear (CanActiveCloak) when it is in the bag,
	/// else locked. Entries beyond the outfits are hidden.
	/// </summary>
	private void InitCloakItems()
	{
		List<Variant> edus = LoadConfigManager.clientGeneralConfig.GetEduConfsByLine(1);
		CanActiveCloak.Clear();
		cloakTpids.Clear();
		for (int i = 0; i < CloakItem.Length; i++)
		{
			CloakItem[i].gameObject.SetActive(i < edus.Count);
			if (i >= edus.Count)
			{
				continue;
			}
			uint tpid = LoadConfigManager.clientGeneralConfig.GetEduTpid(edus[i]["id"]._uint, 1, PlayerManager.characterInfo.carr);
			if (PlayerManager.bagPacks.GetItemCount((int)tpid) > 0)
			{
				CanActiveCloak.Add((int)tpid);
			}
			cloakTpids.Add(tpid);
			CloakItem[i].InitCloakItem((int)tpid, edus[i]["id"]._int, IsWorn(tpid));
		}
	}

	private bool IsWorn(uint tpid)
	{
		foreach (EquipmentItem eqp in PlayerManager.bagPacks.EquipmentPackIndexs.Values)
		{
			if (eqp.info.tpid == tpid)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Shows the item name of the entry chosen (CurrentItemIndex).
	/// </summary>
	public void InitCloakContent()
	{
		if (CurrentItemIndex >= 0 && CurrentItemIndex < cloakTpids.Count)
		{
			cloakName.text = SystemManager.database.GetLanguagePark("itemname", cloakTpids[CurrentItemIndex].ToString());
		}
	}
}
