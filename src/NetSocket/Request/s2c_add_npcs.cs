using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Temporary map objects and triggers.
	/// </summary>
	[MessagePortal(50001)]
	public class s2c_add_npcs : Protocol_base
	{
		public const ushort t_msg_type = 50001;
		public uint blockzone;
		public uint km_mid;
		public List<tmtrigs> tmtrigs;
		public List<uint> kmtrigs;
		public List<mapstatadd> mapstatadd;
		public List<mapstatrmv> mapstatrmv;

		public s2c_add_npcs()
		{
			this.msg_type_ = 50001;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.blockzone, 32);
			ms.write_uint(this.km_mid, 32);
			ms.write_uint(this.tmtrigs == null ? 0u : (uint)this.tmtrigs.Count, 16);
			for (int i = 0; this.tmtrigs != null && i < this.tmtrigs.Count; i++)
				this.tmtrigs[i].writebyte(ms);
			ms.write_uint(this.kmtrigs == null ? 0u : (uint)this.kmtrigs.Count, 16);
			for (int i = 0; this.kmtrigs != null && i < this.kmtrigs.Count; i++)
				ms.write_uint(this.kmtrigs[i], 32);
			ms.write_uint(this.mapstatadd == null ? 0u : (uint)this.mapstatadd.Count, 16);
			for (int i = 0; this.mapstatadd != null && i < this.mapstatadd.Count; i++)
				this.mapstatadd[i].writebyte(ms);
			ms.write_uint(this.mapstatrmv == null ? 0u : (uint)this.mapstatrmv.Count, 16);
			for (int i = 0; this.mapstatrmv != null && i < this.mapstatrmv.Count; i++)
				this.mapstatrmv[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.blockzone = buff.read_uint(32);
			this.km_mid = buff.read_uint(32);
			this.tmtrigs = new List<tmtrigs>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				tmtrigs e = new tmtrigs();
				e.readbyte(buff);
				this.tmtrigs.Add(e);
			}
			this.kmtrigs = new List<uint>();
			for (uint i = buff.read_uint(16); i > 0; i--)
				this.kmtrigs.Add(buff.read_uint(32));
			this.mapstatadd = new List<mapstatadd>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				mapstatadd e = new mapstatadd();
				e.readbyte(buff);
				this.mapstatadd.Add(e);
			}
			this.mapstatrmv = new List<mapstatrmv>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				mapstatrmv e = new mapstatrmv();
				e.readbyte(buff);
				this.mapstatrmv.Add(e);
			}
			return this;
		}
	}
}
