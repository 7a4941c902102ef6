// The inspector values of the team screen's prefab (issue 15): the two team dungeons' buttons
// (experience, gems), create, leave, change goal and enter; the five member rows.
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
			Program.Button(t.CreatTeamBtn, new EventDelegate(t, "creatTeam"));
			Program.Button(t.QuitTeamBtn, new EventDelegate(t, "leaveTeam"));
			Program.Button(t.ChangeGoalBtn, new EventDelegate(t, "OnClickChangeTeamType"));
			Program.Button(t.enterCopyBtn, new EventDelegate(t, "OnClickEnterLevel"));
			t._teamMemberArr = new teamprefab[5];
			for (int i = 0; i < t._teamMemberArr.Length; i++)
				t._teamMemberArr[i] = Program.Child(t.TeamPrefabList.gameObject, "member" + i).AddComponent<teamprefab>();
		});
	}
}
