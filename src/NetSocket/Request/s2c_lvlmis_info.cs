namespace NetSocket.Request
{
	/// <summary>
	/// The tower (level missions): its resets left today, the resets that may still be bought, and
	/// the floor the player plays next.
	/// </summary>
	[MessagePortal(50091)]
	public class s2c_lvlmis_info : Protocol_base
	{
		public const ushort t_msg_type = 50091;
		public uint reset_cnt;
		public uint can_buy_reset_cnt;
		public uint floor;

		public s2c_lvlmis_info()
		{
			this.msg_type_ = 50091;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.reset_cnt, 16);
			ms.write_uint(this.can_buy_reset_cnt, 16);
			ms.write_uint(this.floor, 16);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.reset_cnt = buff.read_uint(16);
			this.can_buy_reset_cnt = buff.read_uint(16);
			this.floor = buff.read_uint(16);
			return this;
		}
	}
}
