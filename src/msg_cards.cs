/*
 * Turns one activity card row into a BitsArray and back. The fixed fields come first, then two
 * lists, each after a 16-bit count. writebyte and readbyte must keep the same order.
 */
using System.Collections.Generic;

/// <summary>
/// An activity card row. Written and read inside the messages that carry it.
/// </summary>
public class msg_cards
{
	public uint tp;
	public uint funcpar;
	public uint num;
	public int st;
	public int btn_state;
	public string lasttm;
	public List<msg_itm> awd;
	public List<uint> cards;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(tp, 32);
		ms.write_uint(funcpar, 32);
		ms.write_uint(num, 32);
		ms.write_int(st, 8);
		ms.write_int(btn_state, 8);
		ms.write_str(lasttm == null ? string.Empty : lasttm);
		// A null list is written as count 0, so readbyte gives back an empty list, not null.
		ms.write_uint(awd == null ? 0u : (uint)awd.Count, 16);
		for (int i = 0; awd != null && i < awd.Count; i++)
			awd[i].writebyte(ms);
		ms.write_uint(cards == null ? 0u : (uint)cards.Count, 16);
		for (int i = 0; cards != null && i < cards.Count; i++)
			ms.write_uint(cards[i], 32);
	}

	public void readbyte(BitsArray buff)
	{
		tp = buff.read_uint(32);
		funcpar = buff.read_uint(32);
		num = buff.read_uint(32);
		st = buff.read_int(8);
		btn_state = buff.read_int(8);
		lasttm = buff.read_str();
		awd = new List<msg_itm>();
		// Counts down from the 16-bit count read first: a count of 2 reads two msg_itm entries.
		for (uint i = buff.read_uint(16); i > 0; i--)
		{
			msg_itm e = new msg_itm();
			e.readbyte(buff);
			awd.Add(e);
		}
		cards = new List<uint>();
		for (uint i = buff.read_uint(16); i > 0; i--)
			cards.Add(buff.read_uint(32));
	}
}
