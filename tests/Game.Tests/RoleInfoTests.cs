using NetSocket.Request;
using Xunit;

[FreshGame]
public class RoleInfoTests
{
	// Spending takes bound gems first when asked, never leaves a currency below zero, and counts
	// what was spent; clan points and other currencies move by the amount given.
	[Fact]
	public void CurrencyChanges()
	{
		RoleInfo r = new RoleInfo();
		r.yb = 100;
		r.bndyb = 30;
		r.sub_yb(50, true);
		Assert.Equal(0, r.bndyb);
		Assert.Equal(80, r.yb);
		r.sub_yb(10, false);
		Assert.Equal(70, r.yb);
		Assert.Equal(60u, r.total_cost_yb);
		r.sub_yb(500, false);
		Assert.Equal(0, r.yb);

		r.gold = 5;
		r.sub_gold(9);
		Assert.Equal(0, r.gold);
		r.ybpt = 3;
		r.sub_ybpt(4);
		Assert.Equal(0u, r.ybpt);

		r.mode_clang(20);
		r.sub_clang(5);
		Assert.Equal(15, r.clang);
		r.mode_nobpt(-3);
		Assert.Equal(0u, r.nobpt);
	}

	// A level only goes up, and only for the player's own iid; experience and hp stay in range.
	[Fact]
	public void LevelExperienceAndHp()
	{
		RoleInfo r = new RoleInfo();
		r.iid = 7;
		r.level_ = 10;
		r.UpdateVaules(new s2c_lvl_up { iid = 8, level = 12 });
		Assert.Equal(10u, r.level);
		Assert.False(r.LevelChanged);
		r.UpdateVaules(new s2c_lvl_up { iid = 7, level = 11 });
		Assert.Equal(11u, r.level);
		Assert.True(r.LevelChanged);
		r.on_lvl_up(new s2c_lvl_up { iid = 7, level = 3 });
		Assert.Equal(11u, r.level);

		r.exp = 40;
		r.on_mod_exp(new s2c_mod_exp { exp = -100 });
		Assert.Equal(0u, r.exp);
		r.on_mod_exp(new s2c_mod_exp { exp = 25 });
		Assert.Equal(25u, r.exp);

		r.UpdateVaules(new s2c_self_attchange { hp = 50, max_hp = 100, mp = 5, max_mp = 10 });
		r.modHp(80);
		Assert.Equal(100, r.hp);
		r.modMp(-20);
		Assert.Equal(0, r.mp);
	}
}

[FreshGame]
[Collection("online")]
public class LevelUpTests
{
	// A level's exp (the level table: 150 at level 1) is what its exp bar is read against; the
	// server raises the level once the exp passes it, and what passed it carries into level 2 (500).
	[Fact]
	public void ExpPastTheLevelsRaisesIt()
	{
		using (Online on = new Online("climber", 1))
		{
			RoleInfo me = PlayerManager.characterInfo;
			// The map entry (the start's, not built here) gives the iid the server gives its first player.
			me.iid = 1;
			Assert.Equal(150, me.max_exp_);
			for (uint q = 1; q <= 16; q++)
				NetworkManager.ClientHandle.Send(new c2s_answer { type = 1, qid = q, answer = 1 });
			Assert.True(Online.Pump(() => me.level == 2 && me.exp == 10));
			Assert.Equal(500, me.max_exp_);
		}
	}

	// The level raised, the server's max hp with it (100 a level): the level-up brings the hp and
	// max hp, and the town monster's strike at a cast shows on the HUD against them.
	[Fact]
	public void ALevelUpBringsItsMaxHpToTheHud()
	{
		using (Online on = new Online("grower", 1))
		{
			RoleInfo me = PlayerManager.characterInfo;
			me.iid = 1;
			for (uint q = 1; q <= 16; q++)
				NetworkManager.ClientHandle.Send(new c2s_answer { type = 1, qid = q, answer = 1 });
			Assert.True(Online.Pump(() => me.level == 2));
			NetworkManager.ClientHandle.Send(new c2s_cast_self_skill { sid = 100 });
			Assert.True(Online.Pump(() => me.hp < me.max_hp));
			Assert.Equal("195/200", GUIManager.MainGUIPanel.Lable_HpShow.text);
		}
	}
}
