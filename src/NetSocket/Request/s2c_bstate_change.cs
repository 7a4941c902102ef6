/*
 * Carries a buff state change between bit streams: writebyte packs iid, id and the add flag after
 * the base header, and readbyte unpacks them in the same order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Buff state added or removed.
	/// </summary>
	[MessagePortal(50004)]
	public class s2c_bstate_change : Protocol_base
	{
		/// <summary>
		/// Keep equal to the MessagePortal id and the value the constructor sets.
		/// </summary>
		public const ushort t_msg_type = 50004;
		public uint iid;
		public uint id;
		public bool add;

		public s2c_bstate_change()
		{
			this.msg_type_ = 50004;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.iid, 32);
			ms.write_uint(this.id, 32);
			ms.write_bool(this.add);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.iid = buff.read_uint(32);
			this.id = buff.read_uint(32);
			this.add = buff.read_bool();
			return this;
		}
	}
}
