using ServerStandIn;
using Xunit;

[FreshGame]
public class DungeonTests
{
	// Entering a dungeon: the day's free entries count down with each entry, the next one is
	// bought with gems; a dungeon whose cost item the player lacks is refused with the game's
	// error tip and the player stays where they were.
	[Fact]
	public void EntriesCountDownThenCostGemsAndAMissingCostItemIsRefused()
	{
		using (Online o = new Online("delver", 20))
		{
			LevelData lvl = GameDataManager.levelData;
			lvl.enter_scritp(101, 0, 1, false, 0, false, 0);
			Online.Pump(() => lvl.in_level);
			Assert.Equal(101u, lvl.get_curr_lvl_info().ltpid);
			Assert.Equal(1, lvl.get_lvl_residue_cnt(101));
			lvl.enter_scritp(101, 0, 1, false, 0, false, 0);
			Online.Pump(() => lvl.get_lvl_residue_cnt(101) == 0);
			Assert.Equal(100, PlayerManager.characterInfo.yb);
			lvl.enter_scritp(101, 0, 1, false, 0, false, 0);
			Online.Pump(() => PlayerManager.characterInfo.yb == 90);
			Assert.Equal(90, PlayerManager.characterInfo.yb);

			lvl.enter_scritp(102, 0, 1, false, 0, false, 0);
			Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.gameObject.activeSelf);
			Assert.Equal(GameSide.ERR_LEVEL.ToString(), UIToolTipManager.Instance.ToolPopTip.labMsg.text);
			Assert.Equal(101u, lvl.get_curr_lvl_info().ltpid);
		}
	}
}
