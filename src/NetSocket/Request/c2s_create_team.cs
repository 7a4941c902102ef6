namespace NetSocket.Request
{
	/// <summary>
	/// Makes a team, led by the player, for level ltpid at difficulty diff (0: no level).
	/// </summary>
	[MessagePortal(10037)]
	public class c2s_create_team : Protocol_base
	{
		public const ushort t_msg_type = 10037;
		public uint ltpid;
		public uint diff;

		public c2s_create_team()
		{
			this.msg_type_ = 10037;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_uint(this.diff, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.diff = buff.read_uint(8);
			return this;
		}
	}
}
