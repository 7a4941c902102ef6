namespace NetSocket.Request
{
	/// <summary>
	/// Asks for num members of the player's clan, from the start-th on.
	/// </summary>
	[MessagePortal(10213)]
	public class c2s_get_clan_plys : Protocol_base
	{
		public const ushort t_msg_type = 10213;
		public uint start;
		public uint num;

		public c2s_get_clan_plys()
		{
			this.msg_type_ = 10213;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.start, 32);
			ms.write_uint(this.num, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.start = buff.read_uint(32);
			this.num = buff.read_uint(32);
			return this;
		}
	}
}
