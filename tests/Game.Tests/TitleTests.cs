using System.Collections.Generic;
using NetSocket.Request;
using Xunit;

[FreshGame]
[Collection("play")]
public class TitleTests
{
	static bool Owned(uint id)
	{
		Achivedata t = GUIManager.BagPanel.titles.Find(e => e.id == id);
		return t != null && t.isJiHuo;
	}

	// The title list marks the owned titles; a title gained is put on at once (the request goes
	// out), and the server's change swaps the worn title.
	[Fact]
	public void AGainedTitleIsPutOn()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		RoleInfo me = PlayerManager.characterInfo;
		me.iid = 77;
		me.camp = 1;
		PlayScene.Receive(new s2c_get_archives_res { achives = new List<msg_achives> { new msg_achives { id = 101 } } });
		Assert.True(Owned(101));
		Assert.False(Owned(102));

		PlayScene.Receive(new s2c_gain_achive { achive = 102 });
		c2s_set_cur_archive put = Assert.IsType<c2s_set_cur_archive>(PlayScene.Last<c2s_set_cur_archive>());
		Assert.Equal(102u, put.archiveid);
		Assert.True(Owned(102));

		PlayScene.Receive(new s2c_cur_archive_change { iid = 77, oldachid = 101, newachid = 102 });
		Assert.Equal(102u, GUIManager.BagPanel.GetCurrentAchiveId());
		Assert.Contains(102u, me.achs);
		Assert.DoesNotContain(101u, me.achs);
	}
}
