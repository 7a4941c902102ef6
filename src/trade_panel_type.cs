/// <summary>
/// What the other-player panel (GUIManager.TradPanel) opens for.
/// </summary>
public enum trade_panel_type
{
	SeeTip,
}
