/*
 * Serializes an item use as tpid then cnt, both unsigned 32-bit values after the base part.
 * readbyte restores them in that order, so neither side can swap them alone.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Uses cnt of the bag's item of template tpid.
	/// </summary>
	[MessagePortal(10226)]
	public class c2s_use_item : Protocol_base
	{
		public const ushort t_msg_type = 10226;
		public uint tpid;
		public uint cnt;

		public c2s_use_item()
		{
			this.msg_type_ = 10226;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tpid, 32);
			ms.write_uint(this.cnt, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tpid = buff.read_uint(32);
			this.cnt = buff.read_uint(32);
			return this;
		}
	}
}
