using System.Collections.Generic;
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

	/// <summary>
	/// Shows the name of the entry chosen (CurrentItemIndex).
	/// </summary>
	public void InitCloakContent()
	{
		if (CurrentItemIndex >= 0 && CurrentItemIndex < CloakItem.Length)
		{
			cloakName.text = CloakItem[CurrentItemIndex].name;
		}
	}
}
