/*
 * Serializes a respawn request as the unsigned itmtp, then the signed type, each 32 bits after the
 * base part. readbyte uses the same order and signedness.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Respawns (type) using item type itmtp.
	/// </summary>
	[MessagePortal(10028)]
	public class c2s_respawn : Protocol_base
	{
		public const ushort t_msg_type = 10028;
		public uint itmtp;
		public int type;

		public c2s_respawn()
		{
			this.msg_type_ = 10028;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.itmtp, 32);
			ms.write_int(this.type, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.itmtp = buff.read_uint(32);
			this.type = buff.read_int(32);
			return this;
		}
	}
}
