// The inspector values of the dungeon screens' prefabs (the host's part, as the scenes are): the
// side guides' exit and slide buttons, the treasure guide's chest rows (a tap on a name), the settlement popup's
// exit, the result's pages (each holding its parts; the team page's member rows), its exits and next floor buttons and three tower reward slots; the copy map's
// level cards (a hidden template card: three stars, a click that chooses it), its three
// chosen-level stars, enter button and close, the tower's floor slots, drop slots and enter button, the
// sweep list and its reward popup, and the main screen's button that opens it.
using UnityEngine;

static class DungeonViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<CopyGuidePanel>(p =>
		{
			foreach (MonoBehaviour g in new MonoBehaviour[] { p._battleGuide, p._clanWarGuide, p._treasureGuide, p._pointGuide, p._marryGuide, p._getTreasureGuide })
				Program.Button(Program.Child(g.gameObject, "btn_exit"), new EventDelegate(g, "OnClickExit"));
			Program.Button(p._battleGuide.btn_arrow, new EventDelegate(p._battleGuide, "OnClickLeftFade"));
			// The treasure guide's two chest rows (name, respawn state, chest sprite).
			TreasureGuide t = p._treasureGuide;
			t.Items = new BoxItems[2];
			for (int i = 0; i < t.Items.Length; i++)
			{
				GameObject row = Program.Child(t.gameObject, "box" + i);
				t.Items[i] = new BoxItems();
				t.Items[i].name = Program.Child(row, "name").AddComponent<UILabel>();
				t.Items[i].status = Program.Child(row, "status").AddComponent<UILabel>();
				t.Items[i].sprite = Program.Child(row, "sprite").AddComponent<UISprite>();
				// A chest row's name (renamed after its chest) walks the player to the chest's area.
				UIEventListener.Get(t.Items[i].name.gameObject).onClick = go => t.OnClickCollect(go);
			}
			Program.Button(t.btn_arrow, new EventDelegate(t, "OnClickLeftFade"));
			// The point guide's wait time and tip stand in its wait part (shown while the level waits).
			PointGuide point = p._pointGuide;
			Program.Under(point.wait, point.waitleftTime, point.waitTips);
		});
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			Program.Button(Program.Child(t.Toolsettlementtip.gameObject, "btn_exit"), new EventDelegate(t.Toolsettlementtip, "OnClickExit"));
			t.Toolsettlementtip.bagParent.AddComponent<UIGrid>();
		});
		PrefabRegistry.Register<CopyEndPanel>(p =>
		{
			// The simple and team pages: three stars (star0 lit by every time reached, star2 by the slowest
			// too), the reward row, the exit.
			foreach (GameObject stars in new[] { p.starParent, p.TeamStarParent })
				for (int i = 0; i < 3; i++)
				{
					GameObject star = Program.Child(stars, "star" + i);
					star.AddComponent<UISprite>();
					star.AddComponent<TweenScale>();
					star.AddComponent<TweenPosition>();
				}
			p.ItemParent.AddComponent<UIGrid>();
			p.TeamItemParent.AddComponent<UIGrid>();
			// The team page's rows of the other members (the team's five less oneself): head, name, level,
			// leader mark and the friend and guild buttons under ShowMsg, the guild label on the grey
			// guild button; the leader mark and grey buttons hidden until a member's state shows them.
			p.TeamPlayerItems = new CopyEndPlayerItem[4];
			for (int i = 0; i < p.TeamPlayerItems.Length; i++)
			{
				CopyEndPlayerItem row = p.TeamPlayerItems[i] = Program.Child(p.ZuDuiPage, "player" + i).AddComponent<CopyEndPlayerItem>();
				Program.Under(row.ShowMsg, row.headSpriteName, row.PlayerName, row.PlayerLv, row.Leader.transform, row.btnFriend.transform, row.btnFriendGrey.transform, row.btnMenPai.transform, row.btnMenPaiGrey.transform);
				Program.Under(row.btnMenPaiGrey, row.menPaiLable);
				foreach (GameObject part in new[] { row.Leader, row.btnFriendGrey, row.btnMenPaiGrey })
					part.SetActive(false);
			}
			// Each page holds its parts: the simple page its stars, reward row, result and time; the
			// tower's its result, buttons, drops and time; the team's its time, exp, level, rewards and stars.
			Program.Under(p.SimplePage, p.starParent.transform, p.ItemParent.transform, p.WinLoseSp, p.LoseHide.transform, p.loseLabel, p.RemainTime, p.StarsPlayTween);
			Program.Under(p.TowerPage, p.WinOrLose, p.TowerlevelBtn.transform, p.TowerToNextBtn.transform, p.TowerItemsParent, p.failLabel, p.bgname.transform, p.TowerRemainTime);
			Program.Under(p.ZuDuiPage, p.utilityTiem, p.addSlider, p.addExpLable, p.plyLv, p.plyExpSlider, p.TeamItemParent.transform, p.TeamStarParent.transform, p.TeamStarsPlayTween);
			for (int i = 0; i < 3; i++)
				Program.Child(p.TowerItemsParent.gameObject, "item" + i).AddComponent<GuiBagItem>();
			Program.Button(Program.Child(p.SimplePage, "btn_exit"), new EventDelegate(p, "OnClickExit"));
			Program.Button(Program.Child(p.ZuDuiPage, "btn_exit"), new EventDelegate(p, "OnClickExit"));
			Program.Button(p.TowerlevelBtn, new EventDelegate(p, "OnClickExit"));
			Program.Button(p.TowerToNextBtn, new EventDelegate(p, "OnClickNextTower"));
			// The reward slot template is a prefab, not shown (only the editor's menu clones it).
			p.templateBg.gameObject.SetActive(false);
		});
		PrefabRegistry.Register<Pad_CopyMap>(p =>
		{
			TemCardCtr card = p.cardTemplate;
			card.Stars = new UISprite[3];
			for (int i = 0; i < 3; i++)
				card.Stars[i] = Program.Child(card.gameObject, "star" + i).AddComponent<UISprite>();
			Program.Button(card.gameObject, new EventDelegate(card, "ClickMessage"));
			card.gameObject.SetActive(false);
			p.downStars = new UISprite[3];
			for (int i = 0; i < 3; i++)
				p.downStars[i] = Program.Child(p.gameObject, "downStar" + i).AddComponent<UISprite>();
			Program.Button(Program.Child(p.gameObject, "btn_enter"), new EventDelegate(p, "OnClickEnter"));
			// Its close (it has no close method of its own), as the other screens the HUD opens.
			Program.Button(Program.Child(p.gameObject, "btn_close"), new EventDelegate(() => p.ShowPad(false)));
			// The tower: five floor slots (a model stand and the floor's name label), three drop
			// slots, the enter button.
			NineContent nine = p._NineContent;
			for (int i = 0; i < 5; i++)
			{
				GameObject slot = Program.Child(nine.FatherPos.gameObject, "floor" + i);
				Program.Child(slot, "bg");
				Program.Child(slot, "light");
				Program.Child(slot, "stand");
				Program.Child(slot, "name").AddComponent<UILabel>();
				slot.SetActive(false);
			}
			for (int i = 0; i < 3; i++)
				Program.Child(nine.ItemList.gameObject, "item" + i).AddComponent<GuiBagItem>();
			// The player's model waits, out of sight, while the first floor is selected.
			nine.HideTransform.gameObject.SetActive(false);
			Program.Button(Program.Child(p.gameObject, "btn_tower"), new EventDelegate(p, "OnClickTower"));
			// The sweep list: its row template (background, chapter sprite, text, reward slot, sweep
			// button), the laid-out and scrolled row list, the list's button and close.
			SweepPanel sw = p.nineSweepPanel;
			Program.Child(sw.sweepChild, "bg").AddComponent<UISprite>();
			SweepPrefab row = sw.sweepChild.AddComponent<SweepPrefab>();
			Program.Button(row.sweepBtn, new EventDelegate(row, "sweep"));
			GameObject templates = Program.Child(sw.gameObject, "templates");
			sw.sweepChild.transform.parent = templates.transform;
			templates.SetActive(false);
			sw.ChilidList.gameObject.AddComponent<UIGrid>();
			sw.ChilidList.gameObject.AddComponent<UIScrollView>();
			Program.Button(Program.Child(sw.gameObject, "btn_close"), new EventDelegate(sw, "Close"));
			sw.gameObject.SetActive(false);
			Program.Button(Program.Child(p.gameObject, "btn_sweep"), new EventDelegate(p, "OnClickSweepList"));
			// The sweep's reward popup (its three slots made when it first shows); its close claims.
			Program.Button(Program.Child(p.towerReceiveAwd.gameObject, "btn_close"), new EventDelegate(p.towerReceiveAwd, "Close"));
			p.towerReceiveAwd.gameObject.SetActive(false);
		});
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(m => Program.Button(Program.Child(m.gameObject, "btn_copymap"), new EventDelegate(() => GUIManager.pad_CopyMap.ShowPad(true))));
	}
}
