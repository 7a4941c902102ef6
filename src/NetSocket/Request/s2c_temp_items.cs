/*
 * Wraps one itemInfo block, delegating its encoding to itemInfo.writebyte and itemInfo.readbyte.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// The temporary warehouse's items and slot count (UIToolWareHouse.temp_set_items).
	/// </summary>
	[MessagePortal(50402)]
	public class s2c_temp_items : Protocol_base
	{
		public const ushort t_msg_type = 50402;
		public itemInfo info;

		public s2c_temp_items()
		{
			this.msg_type_ = 50402;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// info is written without a presence bit, so it must be set before writebyte is
			// called.
			this.info.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.info = new itemInfo();
			this.info.readbyte(buff);
			return this;
		}
	}
}
