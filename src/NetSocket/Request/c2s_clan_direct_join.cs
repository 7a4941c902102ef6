namespace NetSocket.Request
{
	/// <summary>
	/// Lets players join the clan without approval (direct_join 1) or not (0).
	/// </summary>
	[MessagePortal(10215)]
	public class c2s_clan_direct_join : Protocol_base
	{
		public const ushort t_msg_type = 10215;
		public int direct_join;

		public c2s_clan_direct_join()
		{
			this.msg_type_ = 10215;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.direct_join, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.direct_join = buff.read_int(8);
			return this;
		}
	}
}
