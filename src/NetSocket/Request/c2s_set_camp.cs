namespace NetSocket.Request
{
	/// <summary>
	/// Chooses camp (random_flag 1: picked at random).
	/// </summary>
	[MessagePortal(10256)]
	public class c2s_set_camp : Protocol_base
	{
		public const ushort t_msg_type = 10256;
		public uint camp;
		public uint random_flag;

		public c2s_set_camp()
		{
			this.msg_type_ = 10256;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.camp, 32);
			ms.write_uint(this.random_flag, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.camp = buff.read_uint(32);
			this.random_flag = buff.read_uint(32);
			return this;
		}
	}
}
