/*
 * Encodes a clan id as 32 bits followed by a clan_base_info; readbyte creates a new info and fills
 * it from the stream.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Another clan's info, the answer to c2s_get_claninfo.
	/// </summary>
	[MessagePortal(50201)]
	public class s2c_claninfo_res : Protocol_base
	{
		public const ushort t_msg_type = 50201;
		public uint clanid;
		public clan_base_info info;

		public s2c_claninfo_res()
		{
			this.msg_type_ = 50201;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.clanid, 32);
			// No presence flag precedes info, so info must be set before writing.
			this.info.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.clanid = buff.read_uint(32);
			this.info = new clan_base_info();
			this.info.readbyte(buff);
			return this;
		}
	}
}
