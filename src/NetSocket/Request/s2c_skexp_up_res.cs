/*
 * Carries a single 32-bit skill experience value after whatever base.writebyte emits, with
 * writebyte and readbyte as exact mirrors.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Skill experience change.
	/// </summary>
	[MessagePortal(50038)]
	public class s2c_skexp_up_res : Protocol_base
	{
		public const ushort t_msg_type = 50038;
		public uint skexp;

		public s2c_skexp_up_res()
		{
			this.msg_type_ = 50038;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.skexp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.skexp = buff.read_uint(32);
			return this;
		}
	}
}
