/*
 * Serializes the removal of a join request. The requester's cid is written as 32 bits after the
 * base part, and readbyte reads it from there.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Drops player cid's request to join the clan.
	/// </summary>
	[MessagePortal(10222)]
	public class c2s_remove_clan_req : Protocol_base
	{
		public const ushort t_msg_type = 10222;
		public uint cid;

		public c2s_remove_clan_req()
		{
			this.msg_type_ = 10222;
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
