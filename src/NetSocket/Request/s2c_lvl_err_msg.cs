/*
 * Carries cid and res as two signed 32-bit fields, written and read in that order after the base
 * header.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Level entry error of member cid.
	/// </summary>
	[MessagePortal(50022)]
	public class s2c_lvl_err_msg : Protocol_base
	{
		public const ushort t_msg_type = 50022;
		/// <summary>
		/// cid is signed here, unlike the uint cid of other messages, so filling it from one of
		/// those needs a cast.
		/// </summary>
		public int cid;
		public int res;

		public s2c_lvl_err_msg()
		{
			this.msg_type_ = 50022;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.cid, 32);
			ms.write_int(this.res, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_int(32);
			this.res = buff.read_int(32);
			return this;
		}
	}
}
