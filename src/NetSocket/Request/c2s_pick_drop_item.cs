/*
 * Serializes a drop pickup. dpid is written as 32 bits after the base part, and readbyte reads it
 * back in the same position.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Picks up drop dpid from the map.
	/// </summary>
	[MessagePortal(10227)]
	public class c2s_pick_drop_item : Protocol_base
	{
		public const ushort t_msg_type = 10227;
		public uint dpid;

		public c2s_pick_drop_item()
		{
			this.msg_type_ = 10227;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.dpid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.dpid = buff.read_uint(32);
			return this;
		}
	}
}
