// The inspector values of the quiz's and the settings' prefabs: the quiz's page buttons
// and award grid;
// the settings' tabs (toggle group 208), its support tab's six categories (each with its yes/no
// marks), send, links, change role, logout and close; and the main screen's quiz and settings
// buttons, which belong to its Lua part (not written).
using System.Runtime.CompilerServices;
using UnityEngine;

static class MiscViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(m =>
		{
			Program.Button(Program.Child(m.gameObject, "btn_quiz"), new EventDelegate(() => GUIManager.QAPanel.ShowPad(true)));
			Program.Button(Program.Child(m.gameObject, "btn_system"), new EventDelegate(() => GUIManager.SystemPanel.ShowPad(true)));
		});
		PrefabRegistry.Register<Pad_QA>(qa =>
		{
			Program.Button(Program.Child(qa.child1, "btn_join"), new EventDelegate(qa, "OnClickJoin"));
			qa.ItemParent2.AddComponent<UIGrid>();
			// The join page's award row (the summary page's is ItemParent2): it shows with its page.
			qa.ItemParent.transform.parent = qa.child1.transform;
			Program.Button(qa.child2_2_btnclose.gameObject, new EventDelegate(qa, "OnClickClose"));
			Program.Button(qa.child2_2_btnnext.gameObject, new EventDelegate(qa, "OnClickNext"));
			Program.Button(qa.child2_2_btnget.gameObject, new EventDelegate(qa, "OnClickGetAward"));
			Program.Button(Program.Child(qa.gameObject, "btn_close"), new EventDelegate(qa, "OnClickClose2"));
		});
		PrefabRegistry.Register<pad_system>(Settings);
	}

	static void Settings(pad_system s)
	{
		foreach (string tab in new string[] { "BtnSystem", "BtnAfk", "Btnkefu" })
		{
			UIToggle t = Program.Child(s.gameObject, tab).AddComponent<UIToggle>();
			t.group = 208;
			t.startsActive = tab == "BtnSystem";
			t.onChange.Add(new EventDelegate(s, "SwitchToggle"));
		}
		Transform[] clauses = { s.Clause1TF, s.Clause2TF, s.Clause3TF, s.Clause4TF, s.Clause5TF, s.Clause6TF };
		for (int i = 0; i < clauses.Length; i++)
		{
			Program.Child(clauses[i].gameObject, "yes").SetActive(false);
			Program.Child(clauses[i].gameObject, "no");
			Program.Button(clauses[i].gameObject, new EventDelegate(s, "OnClickClause" + (i + 1)));
		}
		Program.Button(s.EmailSendBtn.gameObject, new EventDelegate(s, "OnClickSend"));
		string[] buttons = { "OnClickKeFu", "OnClickCloseKefu", "OnClickOpenTK", "OnClickOpenGRXX", "OnClickOpenWGGRXX", "OnClickOpenZC", "OnClickSetDayOnorOff", "OnClickSetNightOnorOff" };
		foreach (string b in buttons)
			Program.Button(Program.Child(s.Panlekefu, b), new EventDelegate(s, b));
		Program.Button(Program.Child(s.PanelSystem, "btn_changerole"), new EventDelegate(s, "OnClickChangeRole"));
		Program.Button(Program.Child(s.PanelSystem, "btn_logout"), new EventDelegate(s, "OnClickLoginOut"));
		Program.Button(Program.Child(s.gameObject, "btn_close"), new EventDelegate(s, "OnClickClose"));
		// The push notice a push turned on shows: its time and text inside it, its close.
		Program.Under(s.tuisongObj, s.upTime, s.tuisongDesc);
		Program.Button(Program.Child(s.tuisongObj, "btn_close"), new EventDelegate(s, "OnClickCloseTuisongObj"));
		s.tuisongObj.SetActive(false);
		// Each tab's parts in the holder SwitchToggle shows: the system tab's display levels, sound and
		// character; the auto-hunt tab's toggles, line and revival scrolls; the support tab's version,
		// number, push switches and notice, and its mail form (opened by OnClickKeFu) with the categories and send.
		Program.Under(s.PanelSystem, s.showLevel0, s.showLevel1, s.showLevel2, s.showLevel3, s.showPlayerNum, s.showPlayerLabel, s.ShowSceneDrawLabel, s.music, s.sound, s.musicValue, s.soundValue, s.characterName, s.headIcon);
		Program.Under(s.PanelAfk, s.autoHp, s.autoMp, s.autoBuyAll, s.autoHpValue, s.autoMpValue, s.autoPickAll, s.autoPickAllEqp, s.autoPickExt, s.autoPickExtpurple, s.autoPickStone, s.autoPickMater, s.autoPickDrugs, s.autoPickOther, s.autoUseAngerySkil, s.autoRespawn, s.autoReauto, s.lineText, s.ItemText);
		Program.Under(s.PanleEamil, clauses);
		Program.Under(s.PanleEamil, s.EmailSendSpri, s.EmailSendBtn);
		Program.Under(s.Panlekefu, s.version, s.GameID, s.tuisongDay, s.tuisongNight, s.tuisongObj.transform, s.PanleEamil.transform);
	}
}
