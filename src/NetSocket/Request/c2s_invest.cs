namespace NetSocket.Request
{
	/// <summary>
	/// Investment request tp: the weekly investment bought or its award taken, the level investment of lvl bought or its award taken.
	/// </summary>
	[MessagePortal(10257)]
	public class c2s_invest : Protocol_base
	{
		public const ushort t_msg_type = 10257;
		public const uint TP_WEEK = 1;
		public const uint TP_WEEK_AWARD = 2;
		public const uint TP_UPLVL = 3;
		public const uint TP_UPLVL_AWARD = 4;
		public uint tp;
		public uint lvl;

		public c2s_invest()
		{
			this.msg_type_ = 10257;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			ms.write_uint(this.lvl, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			this.lvl = buff.read_uint(32);
			return this;
		}
	}
}
