// The main screen's prefab (Pad_MainGUI): the icon rows and red points its code reads by index,
// and the branch-story list's scroll view; the skill bar's slots.
using System.Runtime.CompilerServices;
using Mogo.Game;
using UnityEngine;

static class MainViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<Pad_MainGUI>(p =>
		{
			p.BranchStoryList.gameObject.AddComponent<UIScrollView>();
			// The first-row icon (index 0: the server festival icon).
			p.FirstIcons = Row(p.gameObject, "FirstIcon", 1, true);
			// The head's red points (skill, cloak, compose, rank, pet...), each on its own icon.
			p.SelfRedPoint = Row(p.gameObject, "SelfIcon", 6, false);
			// The message icons' red points (welfare, activity, rank, events, first pay, clan, mail...).
			p.MessageRedPoint = Row(p.gameObject, "MessageIcon", 11, false);
			// The bottom tips, index 0..8.
			p.BottomTips = Row(p.gameObject, "BottomTip", 9, true);
			// Each shown only when its news comes; a tap opens its target: mail, ride, shop, team
			// invite, friend, wing, join request, VIP shop tab, divorce.
			string[] tips = { "OnClickMail", "OnClickRide", "OnClickPanda", "OnClickTipTeam", "OnClickTipFriend", "OnClickWing", "OnClickAttTeam", "OnClickVipTip", "OnClickMarryTip" };
			for (int i = 0; i < tips.Length; i++)
			{
				p.BottomTips[i].SetActive(false);
				Program.Button(p.BottomTips[i], new EventDelegate(p, tips[i]));
			}
			// The collect bar shows only while a collect runs (SetCollectBar).
			p.collectBar.gameObject.SetActive(false);
			// The HUD's buttons that open screens.
			Button(p, "btn_friend", "OnClickFriend");
			Button(p, "btn_chat", "OnClickOpenChat");
			Button(p, "btn_task", "OnClickTaskIcon");
			Button(p, "btn_team", "OnClickTeam");
			Button(p, "btn_mail", "OnClickMail");
			Button(p, "btn_shop", "OnClickPanda");
			Button(p, "btn_vip", "OnClickVip");
			Button(p, "btn_stronger", "OnClickWantoStronger");
			// The screen buttons its Lua part (not written) wires to the screens themselves.
			Open(p, "btn_rank", () => GUIManager.PadRank.ShowPad(true));
			Open(p, "btn_marry", () => GUIManager.MarryPanel.ShowPad(true, 0));
			Open(p, "btn_forge", () => GUIManager.ForgePanel.ShowPad(true, 0));
			Open(p, "btn_compose", () => GUIManager.ComposePanel.ShowPad(true));
			Open(p, "btn_pet", () => GUIManager.padXunshou.ShowPad(true));
			Open(p, "btn_firstpay", () => GUIManager.FirstRechargePanel.ShowPad(true));
			// The head: the character's own info, asked of the server as for any player.
			Open(p, "btn_role", () => RemotePlayerManager.Instance.GetPlayerInfoByCid(PlayerManager.characterInfo.cid, GUIManager.RoleInfoPanel.setVlaue, 1));
		});
		// A skill bar slot's button stands in its skillGo, which shows or hides them together.
		PrefabRegistry.Register<SkillBtnContainer>(s => Program.Under(s.skillGo, s.skillbtn));
		// The close buttons of the screens the HUD opens: their own close method, else ShowPad(false).
		PrefabRegistry.Register<mailPanel>(p => Close(p, new EventDelegate(p, "OnClickClose")));
		PrefabRegistry.Register<OnlineShop>(p => Close(p, new EventDelegate(p, "closePanel")));
		PrefabRegistry.Register<TeamScript>(p => Close(p, new EventDelegate(p, "close")));
		PrefabRegistry.Register<FriendPanel>(p => Close(p, new EventDelegate(() => p.ShowPad(false))));
		PrefabRegistry.Register<ChattingRoomPanel>(p =>
		{
			Close(p, new EventDelegate(() => p.ShowPad(false)));
			// A radio a channel tp (radio2..radio10), shown for the channels a player sends on.
			p.radios = new UIToggle[11];
			for (int i = 0; i < p.radios.Length; i++)
			{
				p.radios[i] = Program.Child(p.gameObject, "radio" + i).AddComponent<UIToggle>();
				p.radios[i].group = 61;
				p.radios[i].gameObject.SetActive(UIUtility.GetnamebyType(i) != null && i != 6);
			}
			// Another player's head on a row (in the row's other-player part) opens that player's options.
			p.rowTemplate.otherheadsprite.transform.parent = p.rowTemplate.other.transform;
			Program.Button(p.rowTemplate.otherheadsprite.gameObject, new EventDelegate(p.rowTemplate, "OnClickHead"));
		});
		PrefabRegistry.Register<TaskPanel>(p => Close(p, new EventDelegate(() => p.ShowPad(false))));
		PrefabRegistry.Register<Pad_GetStronger>(p => Close(p, new EventDelegate(() => p.ShowPad(false))));
	}

	static void Button(MonoBehaviour owner, string name, string method)
	{
		Program.Button(Program.Child(owner.gameObject, name), new EventDelegate(owner, method));
	}

	static void Open(MonoBehaviour hud, string name, EventDelegate.Callback open)
	{
		Program.Button(Program.Child(hud.gameObject, name), new EventDelegate(open));
	}

	static void Close(Component screen, EventDelegate onClick)
	{
		Program.Button(Program.Child(screen.gameObject, "btn_close"), onClick);
	}

	// n objects named name1..n under parent: the icons themselves (self), else a "red" child of each
	// (hidden until its news comes).
	static GameObject[] Row(GameObject parent, string name, int n, bool self)
	{
		GameObject[] row = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			GameObject icon = new GameObject(name + (i + 1));
			icon.transform.parent = parent.transform;
			icon.AddComponent<UISprite>();
			if (self)
			{
				row[i] = icon;
				continue;
			}
			row[i] = new GameObject("red");
			row[i].transform.parent = icon.transform;
			row[i].AddComponent<UISprite>();
			row[i].SetActive(false);
		}
		return row;
	}
}
