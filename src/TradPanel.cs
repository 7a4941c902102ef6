using UnityEngine;

/// <summary>
/// Another player's panel opened from the HUD's target head (SeeTip: look at, trade...).
/// </summary>
public class TradPanel : PadBase
{
	/// <summary>
	/// cid of the player the panel is about.
	/// </summary>
	public uint TradePid;

	public trade_panel_type panelType;

	public void ShowPanel(bool isShow, trade_panel_type type)
	{
		panelType = type;
		ShowPad(isShow);
	}
}
