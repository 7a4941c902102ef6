namespace NetSocket.Request
{
	/// <summary>
	/// Sets the PK mode pk_state (tp: how it was chosen).
	/// </summary>
	[MessagePortal(10240)]
	public class c2s_set_pk_state : Protocol_base
	{
		public const ushort t_msg_type = 10240;
		public uint pk_state;
		public uint tp;

		public c2s_set_pk_state()
		{
			this.msg_type_ = 10240;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.pk_state, 32);
			ms.write_uint(this.tp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.pk_state = buff.read_uint(32);
			this.tp = buff.read_uint(32);
			return this;
		}
	}
}
