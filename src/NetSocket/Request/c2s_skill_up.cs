/*
 * Serializes a skill upgrade. skid is written as one 32-bit value after the base part, and
 * readbyte takes it from that place.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Raises skill skid one level.
	/// </summary>
	[MessagePortal(10042)]
	public class c2s_skill_up : Protocol_base
	{
		public const ushort t_msg_type = 10042;
		public uint skid;

		public c2s_skill_up()
		{
			this.msg_type_ = 10042;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.skid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.skid = buff.read_uint(32);
			return this;
		}
	}
}
