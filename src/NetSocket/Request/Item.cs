using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The wire layout of an item (BaseItemInfo and the package kinds built on it), written once
	/// here for every message that carries items: id, tpid, cnt (32 bits), qual (8), bnd, expire
	/// (32), flvl (16), and for an ItemInfo its slot index (16-bit int).
	/// </summary>
	public static class Item
	{
		public static void write(BitsArray ms, BaseItemInfo it)
		{
			ms.write_uint(it.id, 32);
			ms.write_uint(it.tpid, 32);
			ms.write_uint(it.cnt, 32);
			ms.write_uint(it.qual, 8);
			ms.write_bool(it.bnd);
			ms.write_uint(it.expire, 32);
			ms.write_uint(it.flvl, 16);
			if (it is ItemInfo)
				ms.write_int(((ItemInfo)it).index, 16);
		}

		public static void read(BitsArray buff, BaseItemInfo it)
		{
			it.id = buff.read_uint(32);
			it.tpid = buff.read_uint(32);
			it.cnt = buff.read_uint(32);
			it.qual = buff.read_uint(8);
			it.bnd = buff.read_bool();
			it.expire = buff.read_uint(32);
			it.flvl = buff.read_uint(16);
			if (it is ItemInfo)
				((ItemInfo)it).index = buff.read_int(16);
		}

		/// <summary>
		/// A presence flag, then the item if there is one.
		/// </summary>
		public static void writeOne(BitsArray ms, BaseItemInfo it)
		{
			ms.write_bool(it != null);
			if (it != null)
				write(ms, it);
		}

		public static T readOne<T>(BitsArray buff) where T : BaseItemInfo, new()
		{
			if (!buff.read_bool())
				return null;
			T it = new T();
			read(buff, it);
			return it;
		}

		/// <summary>
		/// A 16-bit count, then the items.
		/// </summary>
		public static void writeList<T>(BitsArray ms, List<T> items) where T : BaseItemInfo
		{
			ms.write_uint(items == null ? 0u : (uint)items.Count, 16);
			for (int i = 0; items != null && i < items.Count; i++)
				write(ms, items[i]);
		}

		public static List<T> readList<T>(BitsArray buff) where T : BaseItemInfo, new()
		{
			List<T> items = new List<T>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				T it = new T();
				read(buff, it);
				items.Add(it);
			}
			return items;
		}
	}
}
