/*
 * Carries a generic player notice: a signed type, an unsigned subtype and two strings, written and
 * read in that order.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Generic player message.
	/// </summary>
	[MessagePortal(50033)]
	public class s2c_ply_msg : Protocol_base
	{
		public const ushort t_msg_type = 50033;
		public int tp;
		public uint subtp;
		public string name;
		public string clan_name;

		public s2c_ply_msg()
		{
			this.msg_type_ = 50033;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.tp, 32);
			ms.write_uint(this.subtp, 32);
			// Both strings fall back to string.Empty when null, so an unset name still fills its
			// slot and the reader's sequence stays intact.
			ms.write_str(this.name == null ? string.Empty : this.name);
			ms.write_str(this.clan_name == null ? string.Empty : this.clan_name);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_int(32);
			this.subtp = buff.read_uint(32);
			this.name = buff.read_str();
			this.clan_name = buff.read_str();
			return this;
		}
	}
}
