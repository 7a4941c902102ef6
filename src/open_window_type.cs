/// <summary>
/// The screens GUIManager.OpenWindow opens by kind.
/// </summary>
public enum open_window_type
{
	ShopPanel,
	ActivityHallPanel,
}
