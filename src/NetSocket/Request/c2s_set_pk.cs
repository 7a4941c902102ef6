namespace NetSocket.Request
{
	/// <summary>
	/// Sets the player's PK mode (tp: how it was asked for).
	/// </summary>
	[MessagePortal(10052)]
	public class c2s_set_pk : Protocol_base
	{
		public const ushort t_msg_type = 10052;
		public uint pk_state;
		public uint tp;

		public c2s_set_pk()
		{
			this.msg_type_ = 10052;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.pk_state, 8);
			ms.write_uint(this.tp, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.pk_state = buff.read_uint(8);
			this.tp = buff.read_uint(8);
			return this;
		}
	}
}
