using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The charge rewards: the cards (monthly cards, investments...) the server sent with their
/// award lists, the first-charge gift, and their claims.
/// </summary>
public class CardData
{
	private List<msg_cards> _cards = new List<msg_cards>();
	private Dictionary<uint, msg_tpawds> _tpawds = new Dictionary<uint, msg_tpawds>();
	private bool _firstChargeGot;

	public bool IsFirstChargeGet()
	{
		return _firstChargeGot;
	}

	/// <summary>The gems the player has charged so far.</summary>
	public uint getTcyb()
	{
		return PlayerManager.characterInfo.ybcharge;
	}

	public msg_tpawds get_tpawd(uint tp)
	{
		msg_tpawds awd;
		_tpawds.TryGetValue(tp, out awd);
		return awd;
	}

	/// <summary>The cards of that type the player holds.</summary>
	public List<uint> getCardsByTp(uint tp)
	{
		for (int i = 0; i < _cards.Count; i++)
		{
			if (_cards[i] != null && _cards[i].tp == tp && _cards[i].cards != null)
				return _cards[i].cards;
		}
		return new List<uint>();
	}

	/// <summary>The time text of a card as the server sent it.</summary>
	public string GetActTimeStr(msg_cards card)
	{
		return card.lasttm != null ? card.lasttm : string.Empty;
	}

	public string getKfTimeStr2(msg_cards card)
	{
		return GetActTimeStr(card);
	}

	/// <summary>A card tab chosen on the activity screen (the rows are the screen's part).</summary>
	public void onRadioClk(int tab, int idx)
	{
	}

	/// <summary>The investment awards, before the activity screen's first list.</summary>
	public void initTZAwd()
	{
	}

	// ---- server state ----

	public void set_cards(List<msg_cards> cards, List<msg_tpawds> awds, List<uint> awdTps)
	{
		_cards = cards != null ? cards : new List<msg_cards>();
		for (int i = 0; awds != null && i < awds.Count && i < awdTps.Count; i++)
			_tpawds[awdTps[i]] = awds[i];
	}

	public void set_first_charge_got(bool got)
	{
		_firstChargeGot = got;
	}

	// ---- requests ----

	public void getAwardBytp(uint tp)
	{
		c2s_get_card_awd req = new c2s_get_card_awd();
		req.tp = tp;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>The first-charge screen's events ("getgift": claim the gift).</summary>
	public void eventFstChargeCB(string evt)
	{
		if (evt == "getgift")
			NetworkManager.ClientHandle.Send(new c2s_get_first_charge_gift());
	}
}
