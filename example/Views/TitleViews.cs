// The inspector values of the bag's title page, the head labels' title icons, the pet screen's
// buttons and the outfit screen's opener (the host's part, as the scenes are); the atlas
// prefabs the code loads.
using UnityEngine;

static class TitleViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		// The bag's title tab opens its page: the rows' grid and row template (a click chooses the
		// row), the chosen title's name, wear and take-off buttons.
		PrefabRegistry.Register<BagPanel>(p =>
		{
			Program.Button(Program.Child(p.gameObject, "btn_title"), new EventDelegate(p, "ShowTitles"));
			foreach (Component c in new Component[] { p.titleGrid, p.titleItem, p.titleTips, p.wearBtn.transform, p.takeOffBtn.transform })
				c.transform.parent = p.titlePage.transform;
			Program.Button(p.titleItem.gameObject, new EventDelegate(p.titleItem, "OnClickTitleSprite"));
			Program.Button(p.wearBtn, new EventDelegate(p, "OnClickWear"));
			Program.Button(p.takeOffBtn, new EventDelegate(p, "OnClickTakeOff"));
			p.titleItem.gameObject.SetActive(false);
			p.wearBtn.SetActive(false);
			p.takeOffBtn.SetActive(false);
			p.titlePage.SetActive(false);
		});
		// The pet screen's upgrade, claim and buy (the bound-gem shop's page) buttons, its models' arrows.
		PrefabRegistry.Register<XunshouScript>(p =>
		{
			Program.Button(Program.Child(p.gameObject, "btn_buy"), new EventDelegate(p, "BuyItem"));
			Program.Button(Program.Child(p.gameObject, "btn_up"), new EventDelegate(p, "UpPetBreederLevel"));
			Program.Button(p.ReceiveBtn, new EventDelegate(p, "GetPet"));
			// The star effect (its animation in it) shows for a second on the star a step lights.
			Program.Under(p.StarEffectTrs.gameObject, p.StarEffect);
			p.StarEffectTrs.gameObject.SetActive(false);
			// The next grade's model stands in place of the current one only after the right arrow, the left one brings it back.
			p.Modelpos2.gameObject.SetActive(false);
			Program.Button(Program.Child(p.gameObject, "btn_modelright"), new EventDelegate(p, "OnclickModelRight"));
			Program.Button(Program.Child(p.gameObject, "btn_modelleft"), new EventDelegate(p, "OnclickModelleft"));
		});
		// The tower page's outfit button opens the outfit screen; its close button.
		PrefabRegistry.Register<Pad_CopyMap>(p => Program.Button(Program.Child(p._NineContent.gameObject, "btn_cloak"), new EventDelegate(p._NineContent, "OpenCloak")));
		// The outfit screen's model, weapon and mount stands show with the entry chosen (its kind's).
		PrefabRegistry.Register<Pad_Cloak>(p =>
		{
			Program.Button(Program.Child(p.gameObject, "btn_close"), new EventDelegate(() => p.ShowPad(false)));
			foreach (Transform stand in new Transform[] { p.ModelParent, p.WeapenParent, p.RideParent })
				stand.gameObject.SetActive(false);
		});
		// The head labels' title icons are animated (a title's atlas plays its frames).
		PrefabRegistry.Register<HeadsDisplay>(h =>
		{
			for (int i = 1; i <= 5; i++)
				HeadsViews.Widgets<UISpriteAnimation>(h.cloneBody, "title" + i);
		});
		// An outfit entry's selection frame starts hidden; its screen is the outfit screen it lies in
		// (ItemsViews), not a blank one of its own; its item is the one its Awake makes.
		PrefabRegistry.Register<CloakItemScript>(c =>
		{
			c.Frame.SetActive(false);
			Object.Destroy(c.padCloak.gameObject);
			Object.Destroy(c.item.gameObject);
		});
		// The atlas bundles the code loads by name (LuaPanelManager.LoadAtlas: the character
		// builder's, the preloaded icon and frame-effect atlases, the titles', the activity hall's
		// rank titles): each prefab holds its atlas, whose art is blank.
		foreach (string atlas in new string[] { "charbuilder_atlas", "allicon_atlas", "itemframeeffect_atlas", "novice_atlas", "tamer_atlas", "veteran_atlas",
			"txdy_atlas", "zpmz_atlas", "zpfmz_atlas", "zphf_atlas", "zpzl_atlas", "xpmz_atlas", "xpfmz_atlas", "xphf_atlas", "xpzl_atlas",
			"zlhd_atlas", "zgys_atlas", "hwjj_atlas", "wwxw_atlas" })
			PrefabRegistry.Register(atlas, go => go.AddComponent<UIAtlas>());
	}
}
