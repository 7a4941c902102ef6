// The tip layer's prefab (UIToolTipManager): the skill-use tip's first pooled tip, the help tip's
// close and the text input tip's send and close buttons; the guide layer's parts; the back key's question boxes
// (exit_control), hidden until asked; and the screens' buttons that open those tips: the activity
// hall's rule button (help tip), the team screen's create, recruit (text input tip) and leave
// (dialog) buttons.
using System.Runtime.CompilerServices;
using UnityEngine;

static class TipViews
{
	[ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			t.ToolSkillUseTip.skillusetipGameobjectPrefab.AddComponent<UISkillUseSingleTip>();
			Program.Button(Program.Child(t.ToolHelpTip.gameObject, "btn_close"), new EventDelegate(t.ToolHelpTip, "OnCloseTip"));
			Program.Button(Program.Child(t.ToolWriteTip.gameObject, "btn_send"), new EventDelegate(t.ToolWriteTip, "OnClick"));
			Program.Button(Program.Child(t.ToolWriteTip.gameObject, "btn_close"), new EventDelegate(t.ToolWriteTip, "close"));
		});
		// The guide layer (Pad_cutscene): its words and guide figure stand in its guide part, each kill
		// tip's sprite or text in its tip, the end picture in its part; the guide, its frame and arrow,
		// the skill icons, the kill tips, the three books, the scene title, the end picture, the joystick icon and the
		// forced exit start hidden (as ResetCutScenePad and OnDisable leave them), until a step shows its own.
		PrefabRegistry.Register<Pad_cutscene>(c =>
		{
			// The level's countdown (StartClock, EndClock) holds its two times.
			Program.Under(c.clock, c.timeRemain, c.timeRemain2);
			Program.Under(c.guidgo, c.showwords, c.guiderParent.transform);
			Program.Under(c.guiderParent, c.guidSprite);
			Program.Under(c.forcekilltipgo, c.KillTipSrprite);
			Program.Under(c.pfkilltipgo, c.pfKillTipSrprite);
			Program.Under(c.mpskilltip, c.mpKillTipSrprite);
			Program.Under(c.killPfObj, c.killPfname);
			Program.Under(c.endtexture, c.endt);
			// The level's leave button and the forced exit offer the leave dialog.
			Program.Button(c.LevaBtn, new EventDelegate(c, "OnClickExit"));
			Program.Button(c.exitBtn, new EventDelegate(c, "OnClickExit"));
			foreach (GameObject part in new GameObject[] { c.guidgo, c.SelectFrame.gameObject, c.Arrow.gameObject, c.bigskillicon, c.smallskillicon, c.forcekilltipgo,
				c.threeBooks, c.pfkilltipgo, c.mpskilltip, c.killPfObj, c.scenenametexture.gameObject, c.endtexture, c.joyStickIcon, c.exitBtn })
				part.SetActive(false);
		});
		PrefabRegistry.Register<exit_control>(e => { e.toolbox.gameObject.SetActive(false); e.ToolBoxTips.gameObject.SetActive(false); });
		PrefabRegistry.Register<ActivityHall>(h => Program.Button(Program.Child(h.gameObject, "btn_rule"), new EventDelegate(h, "ShowRule")));
		PrefabRegistry.Register<TeamScript>(t =>
		{
			Program.Button(t.CreatTeamBtn, new EventDelegate(t, "creatTeam"));
			Program.Button(t.recruitBtn, new EventDelegate(t, "openSendTeamMsg"));
			Program.Button(t.QuitTeamBtn, new EventDelegate(t, "leaveTeam"));
			// The own team's five member rows.
			if (t._teamMemberArr.Length == 0)
			{
				t._teamMemberArr = new teamprefab[5];
				for (int i = 0; i < t._teamMemberArr.Length; i++)
				{
					teamprefab row = t._teamMemberArr[i] = Program.Child(t.TeamPrefabList.gameObject, "member" + i).AddComponent<teamprefab>();
					// The member's head, name, level and leader mark stand under msgGo (hidden on an empty row);
					// the far and offline marks are hidden until a member's state shows one.
					Program.Under(row.msgGo, row.headSpriteName, row.PlayerName, row.PlayerLevel, row.Leader.transform);
					row.faraway.SetActive(false);
					row.offline.SetActive(false);
				}
			}
		});
	}
}
