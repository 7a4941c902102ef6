using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The pet breeder after an upgrade or a claim: its level, its points and the state of each
	/// grade reward.
	/// </summary>
	[MessagePortal(50054)]
	public class s2c_pet_breeder : Protocol_base
	{
		public const ushort t_msg_type = 50054;
		public uint lvl;
		public int pt;
		public List<msg_pet_breeder_awd> awds;

		public s2c_pet_breeder()
		{
			this.msg_type_ = 50054;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.lvl, 16);
			ms.write_int(this.pt, 32);
			ms.write_uint(this.awds == null ? 0u : (uint)this.awds.Count, 16);
			for (int i = 0; this.awds != null && i < this.awds.Count; i++)
				this.awds[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.lvl = buff.read_uint(16);
			this.pt = buff.read_int(32);
			this.awds = new List<msg_pet_breeder_awd>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_pet_breeder_awd e = new msg_pet_breeder_awd();
				e.readbyte(buff);
				this.awds.Add(e);
			}
			return this;
		}
	}
}
