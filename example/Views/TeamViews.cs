// The inspector values of the team screen's prefab: the two team dungeons' buttons
// (experience, gems), change and add goal, enter and find a team (create, recruit, leave and the member rows are TipViews').
// The buttons only a team's branches of setTitleMsg show (leave the goal, add and change goal, enter and its grey
// twin, applications and their receive toggle) stand under youdui, the part hidden with no team; the grey twin is
// hidden until the leader's countdown shows it, the requests' red point until a request comes.
using System.Runtime.CompilerServices;
using UnityEngine;

static class TeamViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<TeamScript>(t =>
		{
			Program.Button(Program.Child(t.gameObject, "btn_expfb"), new EventDelegate(t, "OnClickExpfb"));
			Program.Button(Program.Child(t.gameObject, "btn_baoshifb"), new EventDelegate(t, "OnClickBaoShifb"));
			Program.Button(t.ChangeGoalBtn, new EventDelegate(t, "OnClickChangeTeamType"));
			Program.Button(t.AddGoalBtn, new EventDelegate(t, "OnClickChangeTeamType"));
			Program.Button(t.enterCopyBtn, new EventDelegate(t, "OnClickEnterLevel"));
			// The leader's countdown after a refused ready check shows while it runs; of the fold's two
			// marks (SetUpDown), down shows while it is folded, as it starts.
			t.timer.gameObject.SetActive(false);
			t.up.SetActive(false);
			Program.Button(t.ExitNoBtn, new EventDelegate(t, "OnClickExitNo"));
			Program.Button(t.applyBtn, new EventDelegate(t, "OnClickApplyBtn"));
			// The receive check (direct join, which a new team has: creatTeam) flips it on each tap.
			t._receiveApply.startsActive = true;
			Program.Button(t._receiveApply.gameObject, new EventDelegate(t, "setReceiveApply"));
			// The tabs of group 110: "Title", no goal (ChangTogNew), and the dungeons' (Title1).
			t.toggle1.group = t.toggle2.group = 110;
			t.toggle1.name = "Title";
			t.toggle2.name = "Title1";
			t.toggle1.onChange.Add(new EventDelegate(t, "ChangTogNew"));
			t.toggle2.onChange.Add(new EventDelegate(t, "ChangTogNew"));
			foreach (GameObject part in new GameObject[] { t.ExitNoBtn, t.AddGoalBtn, t.ChangeGoalBtn, t.enterCopyBtn, t.enterCopyBtnGray, t.applyBtn, t.receiveApply })
				part.transform.parent = t.youdui.transform;
			t._receiveApply.transform.parent = t.receiveApply.transform;
			t.applyRed.transform.parent = t.applyBtn.transform;
			t.applyRed.SetActive(false);
			t.enterCopyBtnGray.SetActive(false);
			Program.Button(Program.Child(t.gameObject, "btn_findteam"), new EventDelegate(t, "OnClickFindTeam"));
		});
		// The tip layer's join requests page (applyBtn's): its close, its row template's team size and goal hidden (a request's
		// row shows the asker only: applyItem.SetData); the "find a team" list's close hides the tips.
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			UIToolApplyPanel page = t.ToolApplyPanelTip;
			Program.Button(Program.Child(page.gameObject, "btn_close"), new EventDelegate(() => page.Show(false)));
			page.rowTemplate.teamNum.gameObject.SetActive(false);
			page.rowTemplate.teamMuBiao.gameObject.SetActive(false);
			Program.Button(Program.Child(t.ToolTeamPanelTip.gameObject, "btn_close"), new EventDelegate(t, "SetToolTipsHide"));
		});
	}
}
