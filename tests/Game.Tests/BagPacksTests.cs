using System.Collections.Generic;
using Xunit;

[FreshGame]
public class BagPacksTests
{
	static ItemInfo Item(uint id, uint tpid, uint cnt)
	{
		ItemInfo it = new ItemInfo();
		it.id = id;
		it.tpid = tpid;
		it.cnt = cnt;
		return it;
	}

	// Counts add up the stacks of one template; a stack set to 0 or removed leaves the bag, and an
	// expired item goes by its id.
	[Fact]
	public void CountsByTemplate()
	{
		BagPacks bag = new BagPacks();
		bag.AddItems(new List<ItemInfo> { Item(1, 10001, 5), Item(2, 10001, 3), Item(3, 10002, 1) });
		Assert.Equal(8, bag.GetItemCount(10001));
		Assert.Equal(1u, bag.pkg_get_item_count_bytpid(10002));
		Assert.Equal(0, bag.GetItemCount(99));
		Assert.Null(bag.GetItemDataBytpid(99));

		bag.ModItemCnt(1, 2);
		Assert.Equal(5, bag.GetItemCount(10001));
		bag.ModItemCnt(2, 0);
		Assert.Equal(2, bag.GetItemCount(10001));
		Assert.Equal(1u, bag.GetItemDataBytpid(10001).info.id);
		bag.DeleteTypeExprieItems(1);
		bag.RemoveItems(new List<uint> { 3 });
		Assert.Empty(bag.BagItemPackIndexs);
	}
}
