namespace NetSocket.Request
{
	/// <summary>
	/// When the server first opened and when it was merged (seconds, 0: never), which the
	/// activities count their days from; sent after the map entry.
	/// </summary>
	[MessagePortal(52904)]
	public class s2c_svr_act_tm : Protocol_base
	{
		public const ushort t_msg_type = 52904;
		public uint firstracttm;
		public uint combracttm;

		public s2c_svr_act_tm()
		{
			this.msg_type_ = 52904;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.firstracttm, 32);
			ms.write_uint(this.combracttm, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.firstracttm = buff.read_uint(32);
			this.combracttm = buff.read_uint(32);
			return this;
		}
	}
}
