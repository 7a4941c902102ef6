/*
 * Serializes a pack sort request whose tp selects the pack. Although the summary names only 0 and
 * 1, tp is sent as a full 32-bit value.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Sorts pack tp (0 bag, 1 warehouse).
	/// </summary>
	[MessagePortal(10230)]
	public class c2s_sort_pkg : Protocol_base
	{
		public const ushort t_msg_type = 10230;
		public uint tp;

		public c2s_sort_pkg()
		{
			this.msg_type_ = 10230;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			return this;
		}
	}
}
