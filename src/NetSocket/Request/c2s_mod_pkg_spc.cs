namespace NetSocket.Request
{
	/// <summary>
	/// Buys cnt more slots of pack tp (0 bag, 1 warehouse, 2 personal shop).
	/// </summary>
	[MessagePortal(10232)]
	public class c2s_mod_pkg_spc : Protocol_base
	{
		public const ushort t_msg_type = 10232;
		public uint cnt;
		public int tp;

		public c2s_mod_pkg_spc()
		{
			this.msg_type_ = 10232;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cnt, 32);
			ms.write_int(this.tp, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cnt = buff.read_uint(32);
			this.tp = buff.read_int(8);
			return this;
		}
	}
}
