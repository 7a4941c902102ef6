using System.Collections.Generic;

/// <summary>
/// A hp change and how it was hit. Written and read inside the messages that carry it.
/// </summary>
public class msg_hpchange
{
	public uint frm_iid;
	public uint sid;
	public int hpadd;
	public uint hited;
	public bool die;
	public List<uint> criatk;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(frm_iid, 32);
		ms.write_uint(sid, 32);
		ms.write_int(hpadd, 32);
		ms.write_uint(hited, 8);
		ms.write_bool(die);
		ms.write_uint(criatk == null ? 0u : (uint)criatk.Count, 16);
		for (int i = 0; criatk != null && i < criatk.Count; i++)
			ms.write_uint(criatk[i], 32);
	}

	public void readbyte(BitsArray buff)
	{
		frm_iid = buff.read_uint(32);
		sid = buff.read_uint(32);
		hpadd = buff.read_int(32);
		hited = buff.read_uint(8);
		die = buff.read_bool();
		criatk = new List<uint>();
		for (uint i = buff.read_uint(16); i > 0; i--)
			criatk.Add(buff.read_uint(32));
	}
}
