namespace NetSocket.Request
{
	/// <summary>
	/// Discount market.
	/// </summary>
	[MessagePortal(50014)]
	public class s2c_get_dbmkt_itm_res : Protocol_base
	{
		public const ushort t_msg_type = 50014;
		public ybmktC ybmkt;

		public s2c_get_dbmkt_itm_res()
		{
			this.msg_type_ = 50014;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_bool(this.ybmkt != null);
			if (this.ybmkt != null)
				this.ybmkt.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ybmkt = null;
			if (buff.read_bool())
			{
				this.ybmkt = new ybmktC();
				this.ybmkt.readbyte(buff);
			}
			return this;
		}
	}
}
