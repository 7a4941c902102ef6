/*
 * Requests the own skills with no payload, so both methods only run the base class step and add no
 * fields.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the own skills.
	/// </summary>
	[MessagePortal(10023)]
	public class c2s_get_skill_info : Protocol_base
	{
		public const ushort t_msg_type = 10023;

		public c2s_get_skill_info()
		{
			this.msg_type_ = 10023;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			return this;
		}
	}
}
