/*
 * Sends the login as token, clnt, uid, then the OS, MAC and device strings, and finally recon.
 * Every null string is written as an empty string.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Logs in with the token the HTTP login handed out; recon 1 after a reconnect.
	/// </summary>
	[MessagePortal(10002)]
	public class c2s_ask_login : Protocol_base
	{
		public const ushort t_msg_type = 10002;
		public string token;
		public int clnt;
		public uint uid;
		public string OS;
		public string MAC;
		public string device;
		public int recon;

		public c2s_ask_login()
		{
			this.msg_type_ = 10002;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_str(this.token == null ? string.Empty : this.token);
			ms.write_int(this.clnt, 32);
			ms.write_uint(this.uid, 32);
			ms.write_str(this.OS == null ? string.Empty : this.OS);
			ms.write_str(this.MAC == null ? string.Empty : this.MAC);
			ms.write_str(this.device == null ? string.Empty : this.device);
			// recon is cast to uint and sent in 8 bits, and readbyte casts it back to int, so only
			// 0–255 survives the round trip.
			ms.write_uint((uint)this.recon, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.token = buff.read_str();
			this.clnt = buff.read_int(32);
			this.uid = buff.read_uint(32);
			this.OS = buff.read_str();
			this.MAC = buff.read_str();
			this.device = buff.read_str();
			this.recon = (int)buff.read_uint(8);
			return this;
		}
	}
}
