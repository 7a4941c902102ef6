namespace NetSocket.Request
{
	/// <summary>
	/// Another player leaving view (it left the map or the game).
	/// </summary>
	[MessagePortal(50702)]
	public class s2c_player_leave_zone : Protocol_base
	{
		public const ushort t_msg_type = 50702;
		public uint iid;

		public s2c_player_leave_zone()
		{
			this.msg_type_ = 50702;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.iid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.iid = buff.read_uint(32);
			return this;
		}
	}
}
