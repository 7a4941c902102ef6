/*
 * Serializes the clan task pool request. After the base part, rmisarryid goes out as one 32-bit
 * field, and readbyte restores it from the same position.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the clan task pool rmisarryid.
	/// </summary>
	[MessagePortal(10243)]
	public class c2s_get_clan_rmis_info : Protocol_base
	{
		public const ushort t_msg_type = 10243;
		public uint rmisarryid;

		public c2s_get_clan_rmis_info()
		{
			this.msg_type_ = 10243;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.rmisarryid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.rmisarryid = buff.read_uint(32);
			return this;
		}
	}
}
