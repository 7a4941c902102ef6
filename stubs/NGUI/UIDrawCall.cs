// Stands in for NGUI's UIDrawCall: the list of live draw calls, empty since nothing is drawn.
public class UIDrawCall
{
	public static BetterList<UIDrawCall> activeList = new BetterList<UIDrawCall>();

	public UIPanel panel;
	public int finalRenderQueue = 3000;
}
