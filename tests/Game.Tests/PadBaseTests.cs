using UnityEngine;
using Xunit;

[FreshGame]
public class PadBaseTests
{
	// A screen opened while needCallBack is set hides the one under it; closing it brings that
	// one back and runs the callback once. Overlays (isOne false) are not counted as open.
	[Fact]
	public void OpenedOverAnotherScreenReturnsToItWithTheCallback()
	{
		PadBase.activePadBaseList.Clear();
		PadBase.cachePb = null;
		PadBase.callback = null;
		PadBase.needCallBack = false;
		TaskPanel under = new GameObject("under").AddComponent<TaskPanel>();
		ForgePanel over = new GameObject("over").AddComponent<ForgePanel>();
		PadSceneName overlay = new GameObject("overlay").AddComponent<PadSceneName>();
		under.gameObject.SetActive(false);
		over.gameObject.SetActive(false);

		under.ShowPad(true);
		overlay.ShowSceneName("town", 4f);
		Assert.True(under.IsShow());
		Assert.Equal(new PadBase[] { under }, PadBase.activePadBaseList.ToArray());

		int called = 0;
		PadBase.needCallBack = true;
		PadBase.callback = delegate { called++; };
		over.ShowPad(true, 1);
		Assert.False(under.IsShow());
		Assert.Same(under, PadBase.cachePb);
		Assert.Equal(new PadBase[] { over }, PadBase.activePadBaseList.ToArray());
		Assert.Equal(0, called);

		over.ShowPad(false);
		Assert.True(under.IsShow());
		Assert.False(over.IsShow());
		Assert.Equal(1, called);
		Assert.Null(PadBase.cachePb);
		Assert.Equal(new PadBase[] { under }, PadBase.activePadBaseList.ToArray());

		under.ShowPad(false);
		Assert.Empty(PadBase.activePadBaseList);
		Assert.Equal(1, called);
	}
}
