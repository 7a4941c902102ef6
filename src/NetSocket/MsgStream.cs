/*
 * Turns numbers, strings and nested Variant trees into bytes and reads them back. Reads take the
 * buffer as an argument but keep the cursor in _pos. Writes go to a MemoryStream created on first
 * use. One instance can do both, and Dispose resets both sides so it can be used again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Cross;

namespace NetSocket
{
	/// <summary>
	/// Binary reader and writer of the configs (.cxml after zlib) and packets. Numbers are
	/// little-endian; a string is a ushort byte count and its UTF-8 bytes. Reading keeps its
	/// position in the stream, so a series of Read calls on one buffer walks it field by field;
	/// a read past the end throws.
	/// Writing appends to an internal buffer that ToArray returns.
	/// </summary>
	public class MsgStream : IDisposable
	{
		/// <summary>
		/// The read cursor is shared by every Read call, whatever array is passed. Moving to a new
		/// buffer needs a fresh instance or Dispose first.
		/// </summary>
		private int _pos;
		private MemoryStream _out;

		/// <summary>
		/// Checks bounds before moving the cursor. At _pos 10 with 12 bytes, a 4-byte read throws,
		/// while a 2-byte read returns 10 and leaves _pos at 12.
		/// </summary>
		private int Take(byte[] data, int size)
		{
			if (_pos + size > data.Length)
				throw new EndOfStreamException("MsgStream: read of " + size + " bytes at " + _pos + " past " + data.Length);
			int at = _pos;
			_pos += size;
			return at;
		}

		public void Read(byte[] data, ref byte v) { v = data[Take(data, 1)]; }
		public void Read(byte[] data, ref sbyte v) { v = (sbyte)data[Take(data, 1)]; }
		public void Read(byte[] data, ref bool v) { v = data[Take(data, 1)] != 0; }
		public void Read(byte[] data, ref short v) { v = BitConverter.ToInt16(data, Take(data, 2)); }
		public void Read(byte[] data, ref ushort v) { v = BitConverter.ToUInt16(data, Take(data, 2)); }
		public void Read(byte[] data, ref int v) { v = BitConverter.ToInt32(data, Take(data, 4)); }
		public void Read(byte[] data, ref uint v) { v = BitConverter.ToUInt32(data, Take(data, 4)); }
		public void Read(byte[] data, ref long v) { v = BitConverter.ToInt64(data, Take(data, 8)); }
		public void Read(byte[] data, ref float v) { v = BitConverter.ToSingle(data, Take(data, 4)); }
		public void Read(byte[] data, ref double v) { v = BitConverter.ToDouble(data, Take(data, 8)); }

		public void ReadStr(byte[] data, ref string v)
		{
			ushort len = 0;
			Read(data, ref len);
			// The ushort count is read first, so a count of 0 gives an empty string and moves the
			// cursor no further than the prefix.
			v = Encoding.UTF8.GetString(data, Take(data, len), len);
		}

		/// <summary>Bytes left to read.</summary>
		public int GetCanRead(byte[] data)
		{
			return data.Length - _pos;
		}

		// Variant tree: a type byte, then the value (see WriteVariant).
		private const byte V_NULL = 0, V_LONG = 1, V_DOUBLE = 2, V_STR = 3, V_ARR = 4, V_DCT = 5, V_INTDCT = 6;

		/// <summary>
		/// Reads one type byte, then the value. Type V_NULL sets v to null. Containers read an int
		/// count and then recurse once per element, so the nesting depth follows the data.
		/// </summary>
		public void ReadVariant(byte[] data, ref Variant v)
		{
			byte t = 0;
			Read(data, ref t);
			switch (t)
			{
				case V_NULL: v = null; break;
				case V_LONG: { long x = 0; Read(data, ref x); v = x; break; }
				case V_DOUBLE: { double x = 0; Read(data, ref x); v = x; break; }
				case V_STR: { string x = null; ReadStr(data, ref x); v = x; break; }
				case V_ARR:
				case V_DCT:
				case V_INTDCT:
					{
						int n = 0;
						Read(data, ref n);
						v = new Variant();
						if (t == V_ARR) v.setToArr();
						else if (t == V_DCT) v.setToDct();
						else v.setToIntkeyDct();
						for (int i = 0; i < n; i++)
						{
							Variant item = null;
							if (t == V_ARR)
							{
								ReadVariant(data, ref item);
								v.pushBack(item);
							}
							else if (t == V_DCT)
							{
								string key = null;
								ReadStr(data, ref key);
								ReadVariant(data, ref item);
								v[key] = item;
							}
							else
							{
								// Integer-keyed maps store an int key before each value, while
								// string-keyed maps store a ushort-prefixed string.
								int key = 0;
								Read(data, ref key);
								ReadVariant(data, ref item);
								v[key] = item;
							}
						}
						break;
					}
				default:
					// A type byte outside 0–6 stops the read here, with _pos already past that
					// byte.
					throw new InvalidDataException("MsgStream: unknown variant type " + t);
			}
		}

		private MemoryStream Out
		{
			get
			{
				// The stream is created lazily. A read-only instance never allocates one, and
				// after Dispose the next write starts a new one.
				if (_out == null)
					_out = new MemoryStream();
				return _out;
			}
		}

		private void Put(byte[] b) { Out.Write(b, 0, b.Length); }

		public void Write(byte v) { Out.WriteByte(v); }
		public void Write(bool v) { Out.WriteByte((byte)(v ? 1 : 0)); }
		public void Write(short v) { Put(BitConverter.GetBytes(v)); }
		public void Write(ushort v) { Put(BitConverter.GetBytes(v)); }
		public void Write(int v) { Put(BitConverter.GetBytes(v)); }
		public void Write(uint v) { Put(BitConverter.GetBytes(v)); }
		public void Write(long v) { Put(BitConverter.GetBytes(v)); }
		public void Write(float v) { Put(BitConverter.GetBytes(v)); }
		public void Write(double v) { Put(BitConverter.GetBytes(v)); }

		public void WriteStr(string v)
		{
			// Null is written as an empty string. The ushort prefix means the UTF-8 form must fit
			// in 65535 bytes. For "ab" the output is the count 2 in two bytes, then the two letter
			// bytes.
			byte[] b = Encoding.UTF8.GetBytes(v ?? "");
			Write((ushort)b.Length);
			Put(b);
		}

		/// <summary>Writes a Variant tree in the form ReadVariant reads.</summary>
		public void WriteVariant(Variant v)
		{
			if (v == null)
			{
				Write(V_NULL);
			}
			else if (v.isArr || v.isIntkeyDct)
			{
				// Arrays and int-keyed maps share the _arr list. For the maps, IntKeys is paired
				// with it by index, so both lists must be the same length.
				List<Variant> items = v._arr;
				List<int> keys = v.IntKeys;
				Write(v.isArr ? V_ARR : V_INTDCT);
				Write(items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					if (v.isIntkeyDct)
						Write(keys[i]);
					WriteVariant(items[i]);
				}
			}
			else if (v.isDct)
			{
				List<string> keys = v.StrKeys;
				Write(V_DCT);
				Write(keys.Count);
				for (int i = 0; i < keys.Count; i++)
				{
					WriteStr(keys[i]);
					WriteVariant(v[keys[i]]);
				}
			}
			else if (v.isStr)
			{
				Write(V_STR);
				WriteStr(v._str);
			}
			else if (v.isInteger)
			{
				Write(V_LONG);
				Write(v._long);
			}
			else
			{
				// Anything that is not null, a container, a string or an integer is written as a
				// double.
				Write(V_DOUBLE);
				Write(v._double);
			}
		}

		public byte[] ToArray()
		{
			return Out.ToArray();
		}

		public void Dispose()
		{
			_pos = 0;
			if (_out != null)
				_out.Dispose();
			_out = null;
		}
	}
}
