using System.Collections.Generic;

/// <summary>
/// The market's part item_can_buy holds beside its channels: the hot items, keyed by item id.
/// </summary>
public class market_data
{
	public Dictionary<uint, sell> hot;
}
