namespace NetSocket.Request
{
	/// <summary>
	/// One line of a couple's log: when (tm), who (cid) and what (tp 1 an interaction, id its
	/// marrydlg id; 2 the bond raised, id the new level; 3 a ring put on, id its tpid). Written and
	/// read inside the messages that carry it.
	/// </summary>
	public class msg_lovers_log
	{
		public uint tm;
		public uint cid;
		public uint tp;
		public uint id;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(tm, 32);
			ms.write_uint(cid, 32);
			ms.write_uint(tp, 8);
			ms.write_uint(id, 32);
		}

		public void readbyte(BitsArray buff)
		{
			tm = buff.read_uint(32);
			cid = buff.read_uint(32);
			tp = buff.read_uint(8);
			id = buff.read_uint(32);
		}
	}
}
