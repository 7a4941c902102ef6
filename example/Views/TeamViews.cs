// The inspector values of the team screen's prefab (issue 15): the two team dungeons' buttons
// (experience, gems), change and add goal, enter and find a team (create, recruit, leave and the member rows are TipViews').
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
			Program.Button(Program.Child(t.gameObject, "btn_findteam"), new EventDelegate(t, "OnClickFindTeam"));
		});
	}
}
