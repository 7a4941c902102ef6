/*
 * Sends the reply to a join request: the applicant's cid in 32 bits, then agree as a bool, in the
 * order readbyte reads them back.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Answers player cid's request to join the clan.
	/// </summary>
	[MessagePortal(10221)]
	public class c2s_aprov_join_clan : Protocol_base
	{
		public const ushort t_msg_type = 10221;
		public uint cid;
		public bool agree;

		public c2s_aprov_join_clan()
		{
			this.msg_type_ = 10221;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_bool(this.agree);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.agree = buff.read_bool();
			return this;
		}
	}
}
