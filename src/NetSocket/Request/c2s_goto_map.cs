/*
 * Serializes a map travel request. map_id is written as 32 bits after the base part, and readbyte
 * reads it back from that position.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Travels to map map_id.
	/// </summary>
	[MessagePortal(10025)]
	public class c2s_goto_map : Protocol_base
	{
		public const ushort t_msg_type = 10025;
		public uint map_id;

		public c2s_goto_map()
		{
			this.msg_type_ = 10025;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.map_id, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.map_id = buff.read_uint(32);
			return this;
		}
	}
}
