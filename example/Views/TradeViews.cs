// The inspector values of the shop's and the buy dialog's prefabs (the host's part, as the scenes
// are): the main screen's VIP button, the shop's tabs (group 51) and pages (group 52) with their
// scrolled lists, the item and recharge cells (the cells' own clicks), the reward slots, the VIP
// tab's and pay buttons, the buy dialogs' (items, arena attempts) count and buttons, the
// auction buy dialog's buttons, and the VIP pad (a Lua-opened bundle screen). Each shop tab's parts
// sit in its holder; the first page (hot) starts on; templates stay under hidden holders.
using UnityEngine;

static class TradeViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(m =>
		{
			UIEventListener.Get(m.VipSprite.gameObject).onClick = go => m.OnClickVip();
			// The VIP pad is opened by the main screen's Lua part (not written): a button stands in
			// for that part's.
			Program.Button(Program.Child(m.gameObject, "btn_crown"), new EventDelegate(() => LuaPanelManager.Open("Pad_Vip")));
		});
		// The VIP pad is one of the Lua screens the scene preloads (LuaBindingPanel.luaPanel; with
		// dynamic loading off LuaPanelManager opens Pad_Vip.padBase), hidden; its buy/claim,
		// buy-again, charge and close buttons and its five reward slots (as the editor's menu builds them).
		PrefabRegistry.Register<LuaBindingPanel>(panel =>
		{
			GameObject go = Program.Child(panel.gameObject, "Pad_Vip");
			go.SetActive(false);
			Pad_Vip p = go.AddComponent<Pad_Vip>();
			p.luaModelName = "Pad_Vip";
			// The reward slots' template is a prefab, not shown: kept under a hidden holder.
			GameObject templates = Program.Child(go, "prefabs");
			templates.SetActive(false);
			Program.Under(templates, p.templateBg);
			Program.Button(p.bottom, new EventDelegate(p, "OnClickBuy"));
			Program.Button(p.bottom1, new EventDelegate(p, "ContineBuyVip"));
			Program.Button(Program.Child(go, "btn_charge"), new EventDelegate(p, "OnClickCharge"));
			Program.Button(Program.Child(go, "btn_close"), new EventDelegate(p, "OnClickClose"));
			p.creatckbag();
			panel.luaPanel.Add(p);
		});
		PrefabRegistry.Register<OnlineShop>(Shop);
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			Counter(t.ToolTipShop, t.ToolTipShop.num);
			Counter(t.ToolPvpBuyCountTip, t.ToolPvpBuyCountTip.num);
			// The auction buy dialog's buy and close.
			Program.Button(Program.Child(t.ToolTipMarketBuy.gameObject, "btn_buy"), new EventDelegate(t.ToolTipMarketBuy, "OnClickBuy"));
			Program.Button(Program.Child(t.ToolTipMarketBuy.gameObject, "btn_close"), new EventDelegate(t.ToolTipMarketBuy, "OnClickClose"));
		});
	}

	// A buy dialog (items, arena attempts): its count input and its plus, minus, max, buy and close.
	static void Counter(MonoBehaviour tip, UIInput num)
	{
		num.onChange.Add(new EventDelegate(tip, "OnInputChange"));
		string[] buttons = { "btn_add", "OnClickAdd", "btn_minus", "OnClickMinus", "btn_max", "OnClickAddMax", "btn_buy", "OnClickBuy", "btn_close", "closeBuyitem" };
		for (int i = 0; i < buttons.Length; i += 2)
			Program.Button(Program.Child(tip.gameObject, buttons[i]), new EventDelegate(tip, buttons[i + 1]));
	}

	static void Shop(OnlineShop shop)
	{
		UIToggle[] tabs = { shop.ShopToggle, shop.RecToggle, shop.VipToggle, shop.BagToggle };
		string[] names = { "BtnOnline", "Btnschool", "BtnOnVip", "BtnBag" };
		for (int i = 0; i < tabs.Length; i++)
		{
			tabs[i].name = names[i];
			tabs[i].group = 51;
			tabs[i].onChange.Add(new EventDelegate(shop, "ToggleValueChanged"));
		}
		GameObject[] pages = { shop.Hot_panel, shop.Grow_panel, shop.consumables_panel, shop.BndSell_panel, shop.goldsell_panel };
		string[] pageNames = { "hot", "grow", "consumables", "BndSell", "goldsell" };
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].AddComponent<UIPanel>();
			pages[i].AddComponent<UIScrollView>();
			pages[i].AddComponent<ScrollViewLimitControl>();
			UIToggle page = i == 0 ? shop.hometog : i == 2 ? shop.consumablesToggle : new GameObject().AddComponent<UIToggle>();
			page.name = pageNames[i];
			page.transform.parent = shop.toggleParent.transform;
			page.group = 52;
			page.onChange.Add(new EventDelegate(shop, "ShopValueChanged"));
			// The first page (hot) starts on, the others hidden until their toggle.
			page.startsActive = i == 0;
			pages[i].SetActive(i == 0);
		}
		// Each tab's parts sit in its holder (ToggleValueChanged shows one); the bundle tab's reward
		// slots in its own list; the cells' templates under a hidden holder.
		Program.Under(shop.BtnOnline, shop.Hot_panel.transform, shop.Grow_panel.transform, shop.consumables_panel.transform, shop.BndSell_panel.transform, shop.goldsell_panel.transform, shop.bg.transform, shop.toggleParent.transform);
		Program.Under(shop.BtnOnVip, shop.lableName, shop.state.transform, shop.day, shop.btn_get_text, shop.btn_get_buy, shop.downObg.transform, shop.bottom, shop.bottom1.transform, shop.itemParent.transform, shop.buttonBg);
		Program.Under(shop.Btnschool, shop.PrefabList, shop.ItemsList, shop.PriceOfYB);
		Program.Under(shop.BtnBag, shop.BagPrefabList);
		GameObject templates = Program.Child(shop.gameObject, "prefabs");
		templates.SetActive(false);
		Program.Under(templates, shop.ItemPrefab.transform, shop.templateBgVip, shop.YBPrefab.transform, shop.templateBgRec);
		shop.bg.AddComponent<UIDragScrollView>();
		shop.BagPrefabList.gameObject.AddComponent<UIGrid>();
		shopItem cell = shop.ItemPrefab.AddComponent<shopItem>();
		Program.Button(shop.ItemPrefab, new EventDelegate(cell, "OpenShopitem"));
		// A recharge cell's first child is its selection toggle (one on in its list); the cell's tap is its toggle's too.
		UIToggle select = new GameObject("toggle").AddComponent<UIToggle>();
		select.transform.parent = shop.YBPrefab.transform;
		select.group = 53;
		Ybprefab yb = shop.YBPrefab.AddComponent<Ybprefab>();
		new GameObject("Sprite").transform.parent = yb.RMB.transform.parent;
		Program.Button(shop.YBPrefab, new EventDelegate(yb, "OnClickThis"));
		Program.Button(shop.YBPrefab, new EventDelegate(select, "OnClick"));
		// The VIP tab's claim and buy buttons.
		shop.bottom.onClick.Add(new EventDelegate(shop, "GetVipProp"));
		Program.Button(shop.bottom1, new EventDelegate(shop, "OnClickBuy"));
		// The recharge and bundle tabs' pay buttons.
		Program.Button(Program.Child(shop.Btnschool, "btn_pay"), new EventDelegate(shop, "Recharging"));
		Program.Button(Program.Child(shop.BtnBag, "btn_pay"), new EventDelegate(shop, "BagRecharging"));
		// The recharge and bundle tabs' five reward slots, as the editor's menu builds them.
		shop.creatckbagRec();
		shop.BagItems = shop.CreateGuiBagItems(Program.Child(shop.BtnBag, "BagItemsList").transform, 5, 85);
	}
}
