// The main screen's prefab (Pad_MainGUI): the icon rows and red points its code reads by index,
// and the branch-story list's scroll view.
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
		});
	}

	// n objects named name1..n under parent: the icons themselves (self), else a "red" child of each.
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
		}
		return row;
	}
}
