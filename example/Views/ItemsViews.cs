// The inspector values of the skill, bag-item and tip prefabs (the host's part, as the
// scenes are): the main screen's buttons that belong to its Lua part (not written) and the screens'
// close buttons; a bag slot's lock mark, hidden until a slot is locked.
using UnityEngine;

static class ItemsViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(m =>
		{
			// The head's skill icon opens the skill screen on its skills tab.
			Program.Button(Program.Child(m.gameObject, "btn_skill"), new EventDelegate(() => GUIManager.SkillPanel.ShowPad(true, 1)));
			// The head's bag icon opens the bag, whose forge link bars get the chain tiles
			// (strengthen and enchant from level 1, soul from 30).
			Program.Button(Program.Child(m.gameObject, "btn_bag"), new EventDelegate(() =>
			{
				GUIManager.BagPanel.ShowPad(true);
				GUIManager.BagPanel.GetComponentInChildren<BagLinkTips>(true).CreateChainTile(ChainTiles(), PlayerManager.characterInfo);
			}));
		});
		PrefabRegistry.Register<BagPanel>(p =>
		{
			Program.Child(p.gameObject, "BagLinkTips").AddComponent<BagLinkTips>();
			// The temporary warehouse: a hidden page of the bag, opened by its button; take all,
			// sort and close.
			GameObject page = Program.Child(p.gameObject, "WareHouse");
			page.SetActive(false);
			UIToolWareHouse ware = page.AddComponent<UIToolWareHouse>();
			Program.Button(Program.Child(p.gameObject, "btn_tempware"), new EventDelegate(() => ware.Open(true)));
			Program.Button(Program.Child(page, "btn_all"), new EventDelegate(ware, "RemoveAlltoBagItem"));
			Program.Button(Program.Child(page, "btn_sort"), new EventDelegate(ware, "sortTempWarehouse"));
			Program.Button(Program.Child(page, "btn_close"), new EventDelegate(ware, "close"));
			Program.Button(Program.Child(p.gameObject, "btn_close"), new EventDelegate(() => p.ShowPad(false)));
		});
		// A bag slot's lock mark shows only when a slot is locked (SetLock).
		PrefabRegistry.Register<GuiBagItem>(g => g.lockObj.SetActive(false));
		PrefabRegistry.Register<SkillPanel>(p => Program.Button(Program.Child(p.gameObject, "btn_close"), new EventDelegate(() => p.ShowPad(false))));
		PrefabRegistry.Register<UIExperienceTip>(p => Program.Button(p.BtnEXperience, new EventDelegate(p, "OnClickGet")));
		// The outfit screen's list: three entries, each knowing its screen.
		PrefabRegistry.Register<Pad_Cloak>(p =>
		{
			p.CloakItem = new CloakItemScript[3];
			for (int i = 0; i < p.CloakItem.Length; i++)
			{
				p.CloakItem[i] = Program.Child(p.gameObject, "cloak" + i).AddComponent<CloakItemScript>();
				p.CloakItem[i].padCloak = p;
			}
		});
		// The items-received popup: four slots (item, name, count) and its close button.
		PrefabRegistry.Register<GetItmSuccess>(p =>
		{
			for (int i = 0; i < 4; i++)
			{
				GameObject slot = Program.Child(p.ItemContent.gameObject, "slot" + i);
				GuiBagItemTools.instance.CreateGuiBagItems(slot.transform, 1, 0f);
				Program.Child(slot, "name").AddComponent<UILabel>();
				Program.Child(slot, "count").AddComponent<UILabel>();
				slot.SetActive(false);
			}
			Program.Button(Program.Child(p.gameObject, "btn_close"), new EventDelegate(p, "OnclickClose"));
		});
		// The corner notice's button (use / batch use) and its close; the ride trial's countdown icon
		// opens the ride page, whose get button puts the ride on; its time label is its child.
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			Program.Button(t.TipSprite2.gameObject, new EventDelegate(t, "OpenRidePanel"));
			Program.Under(t.TipSprite2.gameObject, t.TipLabel2);
			Program.Button(t.ToolRightBottonTip.BtnName.gameObject, new EventDelegate(t.ToolRightBottonTip, "OnClickBtn"));
			Program.Button(Program.Child(t.ToolRightBottonTip.gameObject, "btn_close"), new EventDelegate(t.ToolRightBottonTip, "CLoseThis"));
		});
	}

	static Cross.Variant ChainTiles()
	{
		Cross.Variant tiles = new Cross.Variant();
		tiles.setToArr();
		string[] names = { "streng", "inlay", "soul" };
		int[] levels = { 1, 1, 30 };
		for (int i = 0; i < names.Length; i++)
		{
			Cross.Variant tile = new Cross.Variant();
			tile["id"] = i;
			tile["name"] = names[i];
			tile["needlvl"] = levels[i];
			tile["tipswidth"] = 300;
			tile["icon"] = names[i];
			tiles.pushBack(tile);
		}
		return tiles;
	}
}
