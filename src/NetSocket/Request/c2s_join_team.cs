/*
 * Serializes a team join request. tid is the only field, a 32-bit value after the base part, read
 * back in the same position.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Joins team tid.
	/// </summary>
	[MessagePortal(10038)]
	public class c2s_join_team : Protocol_base
	{
		public const ushort t_msg_type = 10038;
		public uint tid;

		public c2s_join_team()
		{
			this.msg_type_ = 10038;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tid = buff.read_uint(32);
			return this;
		}
	}
}
