/*
 * Carries a title switch for iid as three 32-bit unsigned values, iid, oldachid and newachid, in a
 * fixed order that writebyte and readbyte share.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Shown title change.
	/// </summary>
	[MessagePortal(50010)]
	public class s2c_cur_archive_change : Protocol_base
	{
		public const ushort t_msg_type = 50010;
		public uint iid;
		public uint oldachid;
		public uint newachid;

		public s2c_cur_archive_change()
		{
			this.msg_type_ = 50010;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.iid, 32);
			ms.write_uint(this.oldachid, 32);
			ms.write_uint(this.newachid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.iid = buff.read_uint(32);
			// The old value comes before the new one; a reversed read would swap the two titles.
			this.oldachid = buff.read_uint(32);
			this.newachid = buff.read_uint(32);
			return this;
		}
	}
}
