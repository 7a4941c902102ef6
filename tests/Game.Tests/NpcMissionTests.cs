using System.Collections.Generic;
using NetSocket.Request;
using Xunit;

[FreshGame]
[Collection("play")]
public class NpcMissionTests
{
	// At the NPC (its first story mission) the dialog's button sends the accept; the server's answer puts the mission on
	// the task tracker with its goal count, and its progress moves the count.
	[Fact]
	public void AcceptingAMissionPutsItOnTheTaskTracker()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		NpcManager npcs = new UnityEngine.GameObject("npcs").AddComponent<NpcManager>();
		npcs.OpenDialog(1001);
		Assert.True(GUIManager.NpcPanel.gameObject.activeSelf);
		Assert.Equal("Elder", GUIManager.NpcPanel.npcName.text);
		for (int i = 0; i < 3; i++)
			PlayScene.Click(GUIManager.NpcPanel.btn_next);
		c2s_accept_mis acc = Assert.IsType<c2s_accept_mis>(PlayScene.Last<c2s_accept_mis>());
		Assert.Equal(1u, acc.misid);

		PlayScene.Receive(new s2c_mis_change { misid = 1, cnt = 0 });
		missionTemplate main = GUIManager.MainGUIPanel._taskList.transform.GetChild(0).GetComponent<missionTemplate>();
		Assert.Equal("First steps", main.desc.text);
		Assert.Equal("0/3", main.missiondesc.text);
		PlayScene.Receive(new s2c_mis_change { misid = 1, cnt = 2 });
		Assert.Equal("2/3", main.missiondesc.text);
	}
}
