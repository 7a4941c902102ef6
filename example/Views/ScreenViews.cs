// The screens' prefabs (each screen GUIManager registers opens and closes):
// the tables that lay out their rows and the toggles of their row templates, as their code
// finds them.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

static class ScreenViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<FriendPanel>(p => p.listParent.AddComponent<UITable>());
		PrefabRegistry.Register<mailPanel>(p =>
		{
			p.mailParant.AddComponent<UITable>();
			p.tmail.gameObject.AddComponent<UIToggle>();
		});
		// The dungeon guide's parts are hidden until a dungeon kind's guide shows its own.
		PrefabRegistry.Register<CopyGuidePanel>(p =>
		{
			GameObject[] parts = { p.Simple, p.Tower, p.Point, p.Marry, p.Battle, p.Treasure, p.Practice, p.Pvp, p.Fight, p.ClanWar };
			foreach (GameObject part in parts)
				part.SetActive(false);
		});
		// The festival window: its title bar (LeftUp/Title: the close button and, third, the header
		// label) is its third child; the eight tab buttons with their red dots (hidden until SetRedTable shows one), the content panels and the award, exchange and wish buttons.
		PrefabRegistry.Register<Pad_CbAcitve>(p =>
		{
			Transform t = p.transform;
			List<Transform> rest = new List<Transform>();
			while (t.childCount > 2)
			{
				rest.Add(t.GetChild(2));
				t.GetChild(2).parent = null;
			}
			GameObject title = Program.Child(Program.Child(p.gameObject, "LeftUp"), "Title");
			Program.Child(title, "Close");
			Program.Child(title, "Bg");
			Program.Child(title, "Header").AddComponent<UILabel>();
			foreach (Transform c in rest)
				c.parent = t;
			p.LeftButton = Row<UISprite>(p.leftBtnGrid.gameObject, "tab", 8);
			p.LeftButtonRed = System.Array.ConvertAll(p.LeftButton, b => Program.Child(b.gameObject, "red"));
			foreach (GameObject red in p.LeftButtonRed)
				red.SetActive(false);
			// The seven content panels the tabs show (tabs 2 and 3 share the second), each holding its
			// tab's parts (FestivalClick shows one); the cost ranking's list and backdrop in its rank panel.
			p.Contents = System.Array.ConvertAll(Row<UIWidget>(p.gameObject, "content", 7), c => c.gameObject);
			// Tab 1's rows in its list, hidden, each holding its claim button (child 1): InitContent1 shows a row a login day.
			p.Content1_Obj = System.Array.ConvertAll(Row<UIWidget>(p.Content1Parent.gameObject, "row", 10), r => r.gameObject);
			p.Content1_GetBtn = System.Array.ConvertAll(p.Content1_Obj, r => { Program.Child(r, "title").AddComponent<UILabel>(); return Program.Child(r, "GetBtn").AddComponent<UIButton>(); });
			// Tab 5's rows likewise (InitContent5 shows a row a card): title (its mark under it), claim button (its label) and reward slots.
			p.Content5_Obj = System.Array.ConvertAll(Row<UIWidget>(p.Content5Parent.gameObject, "row", 7), r => r.gameObject);
			p.Content5_Title = System.Array.ConvertAll(p.Content5_Obj, r => { UILabel t = Program.Child(r, "title").AddComponent<UILabel>(); Program.Child(t.gameObject, "mark"); return t; });
			p.Content5_GetBtn = System.Array.ConvertAll(p.Content5_Obj, r => { UIButton b = Program.Child(r, "GetBtn").AddComponent<UIButton>(); Program.Child(r, "Item"); return b; });
			p.Content5_GetBtnLabel = System.Array.ConvertAll(p.Content5_GetBtn, b => Program.Child(b.gameObject, "label").AddComponent<UILabel>());
			foreach (GameObject[] rows in new[] { p.Content1_Obj, p.Content5_Obj })
				foreach (GameObject row in rows)
					row.SetActive(false);
			p.Content7_GetBtn = System.Array.ConvertAll(Row<UIButton>(p.Contents[5], "content7_get", 8), b => b.gameObject);
			Program.Under(p.Contents[0], p.Content1_TimeLabel, p.Content1_Texture, p.Content1_ScrollView, p.Content1Parent);
			Program.Under(p.Contents[1], p.Content2Parent, p.Content2_Texture, p.Content2_MyRank, p.Content2LeftTitle.transform, p.Content2LRightTitle.transform,
				p.Content2LeftTitleBtnRed.transform, p.Content2RightTitleBtnRed.transform, p.Content2ScrollGrid, p.Content2LeftTitleLable, p.Content2RightTitleLable,
				p.Content2LeftTitleBtn, p.Content2RightTitleBtn, p.Content2ScrollView, p.Content2TimeLab);
			Program.Under(p.Contents[2], p.Content4_Button.transform, p.Content4_Texture, p.Content4_TextureBig);
			Program.Under(p.Contents[3], p.Content5Parent, p.Content5_Texture, p.Content5_TimeLabel);
			Program.Under(p.Content6RankPanel.gameObject, p.Content6Rankbg, p.Content6RankList);
			Program.Under(p.Contents[4], p.Content6_Texture, p.Content6_MyRank, p.Content6_TimeLabel, p.Content6_itemList, p.Content6_MyCost, p.Content6RankPanel, p.Content6RankBtn, p.Content6MyRank);
			Program.Under(p.Contents[5], p.Content7_Texture, p.Content7_TimeLabel, p.Content7Parent, p.Content7SrollView);
			Program.Under(p.Contents[6], p.Content8_Texture, p.Content8_TimeLabel, p.Content8_TextureBig, p.Content8Parent, p.Content8_btn.transform);
		});
		// The pet screen: six attribute rows (name, value, next step's value), a background a pair
		// of rows, five stars.
		PrefabRegistry.Register<XunshouScript>(p =>
		{
			foreach (UISprite row in Row<UISprite>(p.attrlist.gameObject, "att", 6))
				Row<UILabel>(row.gameObject, "label", 3);
			Row<UISprite>(p.BgList.gameObject, "bg", 3);
			Row<UISprite>(p.StarList.gameObject, "star", 5);
		});
		// A map's minimap (Resources MiniMap/<its file>, one a map of MapNameAsset) is its picture.
		foreach (string map in new string[] { "map1", "map2", "map3", "map4" })
			PrefabRegistry.Register(map, go => go.AddComponent<UITexture>());
		// The close buttons of the screens the HUD opens: their own close method, else ShowPad(false).
		PrefabRegistry.Register<PadRank>(p =>
		{
			Close(p, new EventDelegate(() => p.ShowPad(false)));
			// The rank toggles ("Pvp": the arena's) and the row template in the scroll view's list,
			// its three rank digits and its action button (the row's player's options), hidden.
			Program.Child(p.toggleParent.gameObject, "Pvp").AddComponent<UIToggle>();
			p.template.transform.parent = Program.Child(p.scrollView.gameObject, "list").transform;
			p.template.rank = Row<UISprite>(p.template.gameObject, "digit", 3);
			Program.Button(p.template.operate, new EventDelegate(p.template, "OperateFunction"));
			p.template.gameObject.SetActive(false);
		});
		PrefabRegistry.Register<mapPanel>(p => Close(p, new EventDelegate(p, "OnClickClose")));
		PrefabRegistry.Register<RoleInfoScript>(p => Close(p, new EventDelegate(p, "Close")));
		PrefabRegistry.Register<MarryPanel>(p => Close(p, new EventDelegate(() => p.ShowPad(false))));
		PrefabRegistry.Register<ForgePanel>(p => Close(p, new EventDelegate(() => p.ShowPad(false))));
		PrefabRegistry.Register<ComposePanel>(p => Close(p, new EventDelegate(() => p.ShowPad(false))));
		PrefabRegistry.Register<XunshouScript>(p => Close(p, new EventDelegate(p, "ClosePanel")));
		PrefabRegistry.Register<FirstRecharge>(p =>
		{
			Close(p, new EventDelegate(p, "Close"));
			// The top-up button, its picture BtnText (claim, or the shop's recharge tab).
			Program.Button(p.BtnText.gameObject, new EventDelegate(p, "OnClickReceive"));
		});
		PrefabRegistry.Register<Pad_CbAcitve>(p => Close(p, new EventDelegate(() => p.ShowPad(false))));
		PrefabRegistry.Register<TeamScript>(p =>
		{
			// The other teams' list stands under TeamTeamObj (hidden while the player's own team is shown).
			p.teamTeamLis.parent = p.TeamTeamObj.transform;
			p.teamTeamLis.gameObject.AddComponent<UIGrid>();
			p.teamTeamItem.AddComponent<teamTeamItem>();
			p.teamTeamItem.SetActive(false);
		});
		PrefabRegistry.Register<pad_system>(p =>
		{
			p.ChoselineParent.AddComponent<UITable>();
			UIToggle line = p.template_chose.gameObject.AddComponent<UIToggle>();
			line.group = 34;
			line.onChange.Add(new EventDelegate(p.template_chose, "OnClickLine"));
			p.template_chose.gameObject.SetActive(false);
			// The auto-hunt line chooser (its rows in it) opens from its line label; its sure keeps
			// the line picked, its close leaves it unpicked.
			p.PanelChose.SetActive(false);
			p.ChoselineParent.transform.parent = p.PanelChose.transform;
			Program.Button(p.lineText.gameObject, new EventDelegate(p, "OnClickOpenLine"));
			Program.Button(Program.Child(p.PanelChose, "btn_sure"), new EventDelegate(p, "OnClickChose"));
			Program.Button(Program.Child(p.PanelChose, "btn_close"), new EventDelegate(p, "OnClickCloseLine"));
		});
	}

	static void Close(Component screen, EventDelegate onClick)
	{
		Program.Button(Program.Child(screen.gameObject, "btn_close"), onClick);
	}

	// n children name1..n of parent, each with a T.
	static T[] Row<T>(GameObject parent, string name, int n) where T : Component
	{
		T[] row = new T[n];
		for (int i = 0; i < n; i++)
			row[i] = Program.Child(parent, name + (i + 1)).AddComponent<T>();
		return row;
	}
}
