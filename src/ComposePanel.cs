using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The compose (crafting) screen; other screens craft through its itm_merge.
/// </summary>
public class ComposePanel : PadBase
{
	/// <summary>
	/// Crafts recipe count times from the items listed (checked counts).
	/// </summary>
	public void itm_merge(uint recipe, List<msg_modcnts> eqpChks, List<msg_modcnts> itmChks, List<msg_modcnts> gemChks, int count)
	{
		c2s_itm_merge req = new c2s_itm_merge();
		req.recipe = recipe;
		req.eqps = eqpChks;
		req.itms = itmChks;
		req.gems = gemChks;
		req.count = count;
		NetworkManager.ClientHandle.Send(req);
	}
}
