namespace NetSocket.Request
{
	/// <summary>
	/// Puts member cid out of the player's clan (leader only).
	/// </summary>
	[MessagePortal(10049)]
	public class c2s_kick_clan_ply : Protocol_base
	{
		public const ushort t_msg_type = 10049;
		public uint cid;

		public c2s_kick_clan_ply()
		{
			this.msg_type_ = 10049;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			return this;
		}
	}
}
