/*
 * Serializes a chat line with sender details: a type byte, a 32-bit cid, name and text strings,
 * six 8-bit fields, then the whisper name and spec strings. readbyte decodes them in the same
 * order and turns an empty spec into null.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Chat message.
	/// </summary>
	[MessagePortal(50007)]
	public class s2c_chat_msg : Protocol_base
	{
		public const ushort t_msg_type = 50007;
		public uint tp;
		public uint cid;
		public string nm;
		public string msg;
		public uint sex;
		public uint carr;
		public uint camp;
		public uint vip;
		public uint selfflag;
		public uint errStr;
		public string wispername;
		public string spec;

		public s2c_chat_msg()
		{
			this.msg_type_ = 50007;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 8);
			ms.write_uint(this.cid, 32);
			// Null strings are written as empty strings, so after a round trip they come back
			// empty, not null.
			ms.write_str(this.nm == null ? string.Empty : this.nm);
			ms.write_str(this.msg == null ? string.Empty : this.msg);
			ms.write_uint(this.sex, 8);
			ms.write_uint(this.carr, 8);
			ms.write_uint(this.camp, 8);
			ms.write_uint(this.vip, 8);
			ms.write_uint(this.selfflag, 8);
			ms.write_uint(this.errStr, 8);
			ms.write_str(this.wispername == null ? string.Empty : this.wispername);
			ms.write_str(this.spec == null ? string.Empty : this.spec);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(8);
			this.cid = buff.read_uint(32);
			this.nm = buff.read_str();
			this.msg = buff.read_str();
			this.sex = buff.read_uint(8);
			this.carr = buff.read_uint(8);
			this.camp = buff.read_uint(8);
			this.vip = buff.read_uint(8);
			this.selfflag = buff.read_uint(8);
			this.errStr = buff.read_uint(8);
			this.wispername = buff.read_str();
			this.spec = buff.read_str();
			// Only spec gets this treatment; nm, msg and wispername stay empty strings when blank,
			// so code that checks spec must test for null.
			if (this.spec.Length == 0)
				this.spec = null;
			return this;
		}
	}
}
