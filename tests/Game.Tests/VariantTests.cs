using System.Collections.Generic;
using Cross;
using Xunit;

[FreshGame]
public class VariantTests
{
	// What the screens rely on: createGroup builds a dictionary, missing keys read as null,
	// config strings read as numbers, a single element reads as a one-element list, and
	// int-keyed tables list their values in order.
	[Fact]
	public void ConversionsAndContainersTheCallersRelyOn()
	{
		Variant g = APP.createGroup("tpid", 12u, "cnt", "3", "name", "Wolf", "ok", true);
		Assert.Equal(12u, g["tpid"]._uint);
		Assert.Equal(3, g["cnt"]._int);
		Assert.Equal(3, (int)g["cnt"]);
		Assert.Equal("Wolf", (string)g["name"]);
		Assert.True(g["ok"]._bool);
		Assert.Null(g["tmchk"]);
		Assert.False(g.ContainsKey("tmchk"));
		Assert.Equal("12", g["tpid"]._str);
		Assert.Equal(2.5f, ((Variant)"2.5")._float);

		Assert.Same(g, g._arr[0]);
		Assert.Same(g, g[0]);

		Variant lvls = new Variant();
		lvls[2] = APP.createGroup("lv", 2);
		lvls[1] = APP.createGroup("lv", 1);
		Assert.True(lvls.isIntkeyDct);
		Assert.Equal(new List<int> { 2, 1 }, lvls.IntKeys);
		Assert.Equal(1, lvls._arr[1]["lv"]._int);
		Assert.Equal(2, lvls[2]["lv"]._int);

		Variant arr = new Variant();
		arr.pushBack(5);
		arr.pushBack("x");
		Assert.True(arr.isArr);
		Assert.Equal(2, arr.Count);
		Assert.Equal(5, arr[0]._int);
		Assert.Null(arr[7]);
		Assert.True(arr[0].isInteger);
		Assert.False(arr[1].isInteger);
	}
}
