/*
 * Serializes a map update carrying temporary triggers, map state changes, NPCs, links and block
 * zones. After the base part come blockzone and km_mid, then eight lists, each a 16-bit count
 * followed by its entries, in a fixed order that readbyte repeats exactly. tmtrigs, mapstatadd and
 * mapstatrmv entries serialize themselves, npcs and links are packed field by field here, and the
 * two block zone lists share WriteZones and ReadZones. Every list is non-null after readbyte.
 */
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
		public List<NpcsInfo> npcs;
		public List<LinkInfo> links;
		public List<MapManager.BlockZone> bzadd;
		public List<MapManager.BlockZone> bzrmv;

		public s2c_add_npcs()
		{
			this.msg_type_ = 50001;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.blockzone, 32);
			ms.write_uint(this.km_mid, 32);
			// A null list is written as count 0. For example, with no tmtrigs and two kmtrigs, a
			// 16-bit 0 goes out, then a 16-bit 2 and two 32-bit values, then the mapstatadd count.
			ms.write_uint(this.tmtrigs == null ? 0u : (uint)this.tmtrigs.Count, 16);
			for (int i = 0; this.tmtrigs != null && i < this.tmtrigs.Count; i++)
				this.tmtrigs[i].writebyte(ms);
			ms.write_uint(this.kmtrigs == null ? 0u : (uint)this.kmtrigs.Count, 16);
			// kmtrigs entries are bare 32-bit values with no wrapper type.
			for (int i = 0; this.kmtrigs != null && i < this.kmtrigs.Count; i++)
				ms.write_uint(this.kmtrigs[i], 32);
			ms.write_uint(this.mapstatadd == null ? 0u : (uint)this.mapstatadd.Count, 16);
			for (int i = 0; this.mapstatadd != null && i < this.mapstatadd.Count; i++)
				this.mapstatadd[i].writebyte(ms);
			ms.write_uint(this.mapstatrmv == null ? 0u : (uint)this.mapstatrmv.Count, 16);
			for (int i = 0; this.mapstatrmv != null && i < this.mapstatrmv.Count; i++)
				this.mapstatrmv[i].writebyte(ms);
			ms.write_uint(this.npcs == null ? 0u : (uint)this.npcs.Count, 16);
			for (int i = 0; this.npcs != null && i < this.npcs.Count; i++)
			{
				// NPC fields are narrowed to 16 bits: npc_id, nr and r unsigned, npc_x and npc_y
				// signed. Coordinates therefore must lie within -32768 to 32767, and only dis_tm
				// keeps 32 bits.
				ms.write_uint((uint)this.npcs[i].npc_id, 16);
				ms.write_int((int)this.npcs[i].npc_x, 16);
				ms.write_int((int)this.npcs[i].npc_y, 16);
				ms.write_uint((uint)this.npcs[i].nr, 16);
				ms.write_uint((uint)this.npcs[i].r, 16);
				ms.write_uint(this.npcs[i].dis_tm, 32);
			}
			ms.write_uint(this.links == null ? 0u : (uint)this.links.Count, 16);
			for (int i = 0; this.links != null && i < this.links.Count; i++)
			{
				// Link fields are all sent as unsigned 16 bits, including x and y, so only values
				// from 0 to 65535 come back as sent. dis_tm alone takes 32 bits.
				ms.write_uint((uint)this.links[i].goto_pos, 16);
				ms.write_uint((uint)this.links[i].x, 16);
				ms.write_uint((uint)this.links[i].y, 16);
				ms.write_uint((uint)this.links[i].to_x, 16);
				ms.write_uint((uint)this.links[i].to_y, 16);
				ms.write_uint(this.links[i].dis_tm, 32);
			}
			// Added zones are written before removed ones, and readbyte fills bzadd, then bzrmv,
			// in that same order.
			WriteZones(this.bzadd);
			WriteZones(this.bzrmv);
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
			this.npcs = new List<NpcsInfo>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				NpcsInfo e = new NpcsInfo();
				// Each NPC is rebuilt by reading the same six fields in the order the write loop
				// sent them, casting each back to the narrow type it is stored in.
				e.npc_id = (ushort)buff.read_uint(16);
				e.npc_x = (short)buff.read_int(16);
				e.npc_y = (short)buff.read_int(16);
				e.nr = (ushort)buff.read_uint(16);
				e.r = (ushort)buff.read_uint(16);
				e.dis_tm = buff.read_uint(32);
				this.npcs.Add(e);
			}
			this.links = new List<LinkInfo>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				LinkInfo e = new LinkInfo();
				// Links are read field by field in the write order, each 16-bit value cast back to
				// ushort.
				e.goto_pos = (ushort)buff.read_uint(16);
				e.x = (ushort)buff.read_uint(16);
				e.y = (ushort)buff.read_uint(16);
				e.to_x = (ushort)buff.read_uint(16);
				e.to_y = (ushort)buff.read_uint(16);
				e.dis_tm = buff.read_uint(32);
				this.links.Add(e);
			}
			this.bzadd = ReadZones(buff);
			this.bzrmv = ReadZones(buff);
			return this;
		}

		/// <summary>A list of block zones: its count, then each zone's id and edges.</summary>
		void WriteZones(List<MapManager.BlockZone> zones)
		{
			// Writes into the same ms as writebyte, so it only makes sense when called from there,
			// after the links.
			ms.write_uint(zones == null ? 0u : (uint)zones.Count, 16);
			for (int i = 0; zones != null && i < zones.Count; i++)
			{
				// All five zone values are signed 16-bit, so each must lie within -32768 to 32767
				// to read back unchanged.
				ms.write_int(zones[i].id, 16);
				ms.write_int(zones[i].top, 16);
				ms.write_int(zones[i].bottom, 16);
				ms.write_int(zones[i].left, 16);
				ms.write_int(zones[i].right, 16);
			}
		}

		/// <summary>
		/// Needs only the passed buffer, so it is static. It always returns a new list, which is
		/// empty when the count is 0.
		/// </summary>
		static List<MapManager.BlockZone> ReadZones(BitsArray buff)
		{
			List<MapManager.BlockZone> zones = new List<MapManager.BlockZone>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				MapManager.BlockZone e = new MapManager.BlockZone();
				e.id = buff.read_int(16);
				e.top = buff.read_int(16);
				e.bottom = buff.read_int(16);
				e.left = buff.read_int(16);
				e.right = buff.read_int(16);
				zones.Add(e);
			}
			return zones;
		}
	}
}
