/*
 * Keeps the worn marriage rings, and sends the ring-change and lovers-interact requests through
 * NetworkManager.ClientHandle.
 */
using System.Collections.Generic;
using NetSocket.Request;

/// <summary>The player's marriage: the rings worn (marryeqp) and the couple's requests.</summary>
public class MarryData
{
	public List<EquipInfo> marryeqp = new List<EquipInfo>();

	public void set_marryeqp(List<EquipInfo> eqp)
	{
		// A null list becomes an empty one, so this setter never leaves marryeqp null.
		marryeqp = eqp != null ? eqp : new List<EquipInfo>();
	}

	public void ChangeRing(uint id)
	{
		c2s_change_ring req = new c2s_change_ring();
		req.id = id;
		NetworkManager.ClientHandle.Send(req);
	}

	public void LoversInteract(uint id)
	{
		c2s_lovers_interact req = new c2s_lovers_interact();
		req.id = id;
		NetworkManager.ClientHandle.Send(req);
	}
}
