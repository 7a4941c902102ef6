namespace NetSocket.Request
{
	/// <summary>
	/// Takes the office reward of clan territory side side.
	/// </summary>
	[MessagePortal(10247)]
	public class c2s_get_clter_office_awd : Protocol_base
	{
		public const ushort t_msg_type = 10247;
		public uint side;

		public c2s_get_clter_office_awd()
		{
			this.msg_type_ = 10247;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.side, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.side = buff.read_uint(32);
			return this;
		}
	}
}
