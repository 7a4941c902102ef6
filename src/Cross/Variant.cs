/*
 * One class stands for every kind of value: _kind names the kind, and only the matching storage
 * field is live, since Reset clears the rest whenever the kind changes. Reads never change the
 * kind and fall back to null, 0, false or an empty string. Writes through the indexers or pushBack
 * may turn the value into the container they need, dropping what it held. The implicit conversions
 * let callers write v["x"] = 5 or int n = v["x"] without naming the kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cross
{
	/// <summary>
	/// The dynamic value the configs, server data and settings are held in: null, a scalar (bool,
	/// number, string), an array, a dictionary with string keys or one with int keys.
	/// Reading a missing key or index gives null; writing a key into an empty value makes it a
	/// dictionary, pushBack makes it an array. Scalars convert between each other on read
	/// (a string "12" reads as 12, a number as its text).
	/// _arr, _dct and _intDct give the values of a container in order; a string-keyed dictionary
	/// read as a list (_arr, or [0]) stands for the one-element list of itself, the form a single
	/// XML element has where a list of them may be.
	/// </summary>
	public class Variant
	{
		enum Kind { Null, Bool, Int, UInt, Long, Double, Str, Arr, Dct, IntDct, Point }

		/// <summary>
		/// _kind decides which of the fields below is read; Num and the conversion operators set it
		/// directly on a new value.
		/// </summary>
		Kind _kind = Kind.Null;
		/// <summary>
		/// Holds Bool as 0 or 1, and all three integer kinds.
		/// </summary>
		long _l;
		double _d;
		string _s;
		List<Variant> _list;
		Dictionary<string, Variant> _strDct;
		Dictionary<int, Variant> _intDict;
		global::Point _pt;

		public Variant()
		{
		}

		public bool isArr { get { return _kind == Kind.Arr; } }
		public bool isDct { get { return _kind == Kind.Dct; } }
		public bool isIntkeyDct { get { return _kind == Kind.IntDct; } }
		public bool isStr { get { return _kind == Kind.Str; } }

		public void setToDct()
		{
			Reset(Kind.Dct);
			_strDct = new Dictionary<string, Variant>();
		}

		public void setToIntkeyDct()
		{
			Reset(Kind.IntDct);
			_intDict = new Dictionary<int, Variant>();
		}

		public void setToArr()
		{
			Reset(Kind.Arr);
			_list = new List<Variant>();
		}

		/// <summary>
		/// Clearing every field keeps data of the old kind from being read after a switch.
		/// </summary>
		void Reset(Kind k)
		{
			_kind = k;
			_l = 0;
			_d = 0;
			_s = null;
			_list = null;
			_strDct = null;
			_intDict = null;
			_pt = null;
		}

		// ---- containers ----

		public int Count
		{
			get
			{
				switch (_kind)
				{
					case Kind.Arr: return _list.Count;
					case Kind.Dct: return _strDct.Count;
					case Kind.IntDct: return _intDict.Count;
					case Kind.Null: return 0;
					// A scalar or a Point counts as one value.
					default: return 1;
				}
			}
		}

		public int Length { get { return _kind == Kind.Str ? _s.Length : Count; } }

		public Variant this[string key]
		{
			get
			{
				Variant v = null;
				if (key == null)
					return null;
				if (_kind == Kind.Dct)
					_strDct.TryGetValue(key, out v);
				else if (_kind == Kind.IntDct || _kind == Kind.Arr)
				{
					int i;
					// A numeric string key reads the same element as the int: "3" reads [3], and
					// any other key on an array gives null.
					if (int.TryParse(key, out i))
						return this[i];
				}
				return v;
			}
			set
			{
				if (_kind == Kind.IntDct || _kind == Kind.Arr)
				{
					int i;
					if (int.TryParse(key, out i))
					{
						this[i] = value;
						return;
					}
				}
				// Any other kind, an array written with a non-numeric key included, first becomes
				// an empty string-keyed dictionary and loses its old contents.
				if (_kind != Kind.Dct)
					setToDct();
				_strDct[key] = value;
			}
		}

		public Variant this[int index]
		{
			get
			{
				Variant v = null;
				switch (_kind)
				{
					case Kind.Arr:
						if (index >= 0 && index < _list.Count)
							v = _list[index];
						break;
					case Kind.IntDct:
						_intDict.TryGetValue(index, out v);
						break;
					case Kind.Dct:
						// Int indexes on a dictionary look up their decimal text, so [2] finds the
						// key "2".
						if (!_strDct.TryGetValue(index.ToString(), out v) && index == 0)
							v = this;
						break;
				}
				return v;
			}
			set
			{
				if (_kind == Kind.Arr)
				{
					// Writing past the end pads with nulls: a list of 2 written at [5] grows to 6,
					// with [2] to [4] null.
					while (_list.Count <= index)
						_list.Add(null);
					_list[index] = value;
					return;
				}
				if (_kind == Kind.Dct)
				{
					// Stored under the decimal text, which the int read above looks up.
					_strDct[index.ToString()] = value;
					return;
				}
				// Null, scalars and Points become an empty int-keyed dictionary, losing the old
				// value.
				if (_kind != Kind.IntDct)
					setToIntkeyDct();
				_intDict[index] = value;
			}
		}

		public Variant this[uint index]
		{
			// The index is cast to int, so values above int.MaxValue become negative and miss.
			get { return this[(int)index]; }
			set { this[(int)index] = value; }
		}

		public bool ContainsKey(string key)
		{
			if (key == null)
				return false;
			if (_kind == Kind.Dct)
				return _strDct.ContainsKey(key);
			int i;
			if ((_kind == Kind.IntDct || _kind == Kind.Arr) && int.TryParse(key, out i))
				return ContainsKey(i);
			return false;
		}

		public bool ContainsKey(int key)
		{
			switch (_kind)
			{
				case Kind.IntDct: return _intDict.ContainsKey(key);
				// For arrays this is a range check; an element set to null still counts.
				case Kind.Arr: return key >= 0 && key < _list.Count;
				case Kind.Dct: return _strDct.ContainsKey(key.ToString());
			}
			return false;
		}

		public bool ContainsKey(uint key)
		{
			return ContainsKey((int)key);
		}

		public void RemoveKey(string key)
		{
			// Arrays are left as they are; only dictionaries lose keys.
			if (_kind == Kind.Dct)
				_strDct.Remove(key);
			else if (_kind == Kind.IntDct)
			{
				int i;
				if (int.TryParse(key, out i))
					_intDict.Remove(i);
			}
		}

		public void pushBack(Variant v)
		{
			// A null value becomes an empty array before the append.
			if (_kind != Kind.Arr)
			{
				if (_kind != Kind.Null)
				{
					List<Variant> old = _arr;
					setToArr();
					_list.AddRange(old);
				}
				else
					setToArr();
			}
			_list.Add(v);
		}

		public List<Variant> _arr
		{
			get
			{
				switch (_kind)
				{
					// Arrays return their live list, so changes to it change this value; the other
					// kinds return a new list on each read.
					case Kind.Arr: return _list;
					case Kind.IntDct: return new List<Variant>(_intDict.Values);
					case Kind.Null: return new List<Variant>();
					default:
						List<Variant> one = new List<Variant>();
						one.Add(this);
						return one;
				}
			}
		}

		/// <summary>The values of a dictionary (or the elements of an array) in order.</summary>
		public List<Variant> _dct
		{
			get
			{
				switch (_kind)
				{
					case Kind.Dct: return new List<Variant>(_strDct.Values);
					case Kind.IntDct: return new List<Variant>(_intDict.Values);
					case Kind.Arr: return _list;
				}
				return new List<Variant>();
			}
		}

		public List<Variant> _intDct { get { return _dct; } }

		public List<string> StrKeys
		{
			get
			{
				List<string> keys = new List<string>();
				// Int keys come back as decimal text; arrays give no keys here.
				if (_kind == Kind.Dct)
					keys.AddRange(_strDct.Keys);
				else if (_kind == Kind.IntDct)
					foreach (int k in _intDict.Keys)
						keys.Add(k.ToString());
				return keys;
			}
		}

		public List<int> IntKeys
		{
			get
			{
				List<int> keys = new List<int>();
				if (_kind == Kind.IntDct)
					keys.AddRange(_intDict.Keys);
				else if (_kind == Kind.Arr)
					for (int i = 0; i < _list.Count; i++)
						keys.Add(i);
				else if (_kind == Kind.Dct)
					foreach (string k in _strDct.Keys)
					{
						int i;
						// Only keys that parse as ints count: "1", "a", "3" give 1 and 3.
						if (int.TryParse(k, out i))
							keys.Add(i);
					}
				return keys;
			}
		}

		/// <summary>The key under which a dictionary holds this very value, or null.</summary>
		public string GetDctKey(Variant value)
		{
			if (_kind == Kind.Dct)
			{
				foreach (KeyValuePair<string, Variant> kv in _strDct)
					if (kv.Value == value)
						return kv.Key;
			}
			else if (_kind == Kind.IntDct)
			{
				foreach (KeyValuePair<int, Variant> kv in _intDict)
					if (kv.Value == value)
						return kv.Key.ToString();
			}
			return null;
		}

		// ---- scalars ----

		public int _int { get { return (int)_long; } }
		/// <summary>
		/// The int and uint reads keep the low 32 bits of _long: 4294967296 reads as 0, and -1 read
		/// as uint gives 4294967295.
		/// </summary>
		public int _int32 { get { return (int)_long; } }
		public uint _uint { get { return (uint)_long; } }
		public uint _uint32 { get { return (uint)_long; } }
		public long _int64 { get { return _long; } }

		public bool isInteger { get { return _kind == Kind.Int || _kind == Kind.UInt || _kind == Kind.Long; } }
		public float _float { get { return (float)_double; } }

		public long _long
		{
			get
			{
				switch (_kind)
				{
					case Kind.Bool:
					case Kind.Int:
					case Kind.UInt:
					case Kind.Long:
						return _l;
					case Kind.Double:
						// Truncated toward zero: 2.9 gives 2, and -2.9 gives -2.
						return (long)_d;
					case Kind.Str:
						long l;
						// Parsed with the invariant culture, first as an integer and otherwise as
						// a number that is then truncated: "12" gives 12, "3.7" gives 3, "abc"
						// gives 0.
						if (long.TryParse(_s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
							return l;
						double d;
						if (double.TryParse(_s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
							return (long)d;
						return 0;
				}
				return 0;
			}
		}

		public double _double
		{
			get
			{
				switch (_kind)
				{
					case Kind.Double:
						return _d;
					case Kind.Str:
						double d;
						if (double.TryParse(_s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
							return d;
						return 0;
				}
				// Bool and integer kinds widen _long; null, containers and Points give 0.
				return _long;
			}
		}

		public bool _bool
		{
			set
			{
				Reset(Kind.Bool);
				_l = value ? 1 : 0;
			}
			get
			{
				if (_kind == Kind.Str)
					return _s == "true" || _s == "True" || _long != 0;
				if (_kind == Kind.Double)
					return _d != 0;
				return _long != 0;
			}
		}

		public string _str
		{
			get
			{
				switch (_kind)
				{
					case Kind.Str: return _s;
					case Kind.Bool: return _l != 0 ? "true" : "false";
					case Kind.Int:
					case Kind.UInt:
					case Kind.Long:
						return _l.ToString();
					case Kind.Double: return _d.ToString(CultureInfo.InvariantCulture);
				}
				// Null, containers and Points give an empty string.
				return "";
			}
		}

		public override string ToString()
		{
			return _str;
		}

		static Variant Num(Kind k, long l)
		{
			// Builds on a fresh value, so no Reset is needed.
			Variant v = new Variant();
			v._kind = k;
			v._l = l;
			return v;
		}

		public static implicit operator Variant(int v) { return Num(Kind.Int, v); }
		public static implicit operator Variant(uint v) { return Num(Kind.UInt, v); }
		public static implicit operator Variant(long v) { return Num(Kind.Long, v); }
		public static implicit operator Variant(bool v) { return Num(Kind.Bool, v ? 1 : 0); }
		public static implicit operator Variant(double v)
		{
			Variant r = new Variant();
			r._kind = Kind.Double;
			r._d = v;
			return r;
		}
		public static implicit operator Variant(float v) { return (double)v; }
		public static implicit operator Variant(string v)
		{
			// A null string gives a null reference, not a Null-kind value.
			if (v == null)
				return null;
			Variant r = new Variant();
			r._kind = Kind.Str;
			r._s = v;
			return r;
		}
		public static implicit operator Variant(List<Variant> v)
		{
			if (v == null)
				return null;
			Variant r = new Variant();
			r._kind = Kind.Arr;
			// The list is wrapped, not copied, so later changes to it show through this value.
			r._list = v;
			return r;
		}

		public static implicit operator Variant(global::Point v)
		{
			if (v == null)
				return null;
			Variant r = new Variant();
			r._kind = Kind.Point;
			r._pt = v;
			return r;
		}

		/// <summary>
		/// The map position held: a Point set into the value, or a cross point's start cell
		/// (st_x, st_y) of a config entry.
		/// </summary>
		public global::Point _point
		{
			get
			{
				if (_kind == Kind.Point)
					return _pt;
				// Expects both st_x and st_y, each read through _int.
				if (_kind == Kind.Dct)
					return new global::Point(this["st_x"]._int, this["st_y"]._int);
				return null;
			}
		}

		public static explicit operator global::Point(Variant v) { return v == null ? null : v._point; }
		/// <summary>
		/// A null reference converts to 0, false or null, so int n = v["absent"] gives 0.
		/// </summary>
		public static implicit operator int(Variant v) { return v == null ? 0 : v._int; }
		public static implicit operator uint(Variant v) { return v == null ? 0 : v._uint; }
		public static implicit operator long(Variant v) { return v == null ? 0 : v._long; }
		public static implicit operator float(Variant v) { return v == null ? 0 : v._float; }
		public static implicit operator double(Variant v) { return v == null ? 0 : v._double; }
		public static implicit operator bool(Variant v) { return v != null && v._bool; }
		public static implicit operator string(Variant v) { return v == null ? null : v._str; }
	}
}
