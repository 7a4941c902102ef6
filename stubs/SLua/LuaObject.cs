// Stands in for SLua's LuaObject: the helpers the generated Lua_* bindings call (pushValue,
// checkType, checkSelf, matchType, error, getTypeTable/addMember/createTypeMetatable), over a real
// Lua 5.4 from KeraLua. C# objects go to Lua as userdata holding an id; the userdata's metatable
// (one per registered type, found through the base types, else a plain one) dispatches member
// access to the registered functions. Every registered function answers (true, values...) or
// (false, message); a Lua wrapper returns the values or raises the message as a Lua error, so no
// Lua error is ever raised across C# frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;

namespace SLua
{
	public class LuaObject
	{
		// Delegates handed to native Lua must outlive it.
		static readonly List<Delegate> alive = new List<Delegate>();
		static readonly Dictionary<int, object> objects = new Dictionary<int, object>();
		static readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		static int nextId;
		static readonly KeraLua.LuaFunction gcFunction = collect;
		static readonly KeraLua.LuaFunction toStringFunction = objectToString;

		// The type being registered, between getTypeTable and createTypeMetatable.
		static string regName;
		static readonly List<KeyValuePair<string, LuaCSFunction>> regMethods = new List<KeyValuePair<string, LuaCSFunction>>();
		static readonly List<object[]> regProps = new List<object[]>();

		const string DefaultMetatable = "cs:object";

		internal static void init(Lua L)
		{
			L.NewTable();
			L.NewTable();
			L.PushString("v");
			L.SetField(-2, "__mode");
			L.SetMetaTable(-2);
			L.SetField((int)LuaRegistry.Index, "slua_cache");
			newMetatable(L, DefaultMetatable);
			L.Pop(1);
		}

		static void newMetatable(Lua L, string name)
		{
			L.NewMetaTable(name);
			L.PushCFunction(gcFunction);
			L.SetField(-2, "__gc");
			L.PushCFunction(toStringFunction);
			L.SetField(-2, "__tostring");
			L.PushBoolean(true);
			L.SetField(-2, "__cs");
		}

		static int collect(IntPtr l)
		{
			Lua L = Lua.FromIntPtr(l);
			int id = Marshal.ReadInt32(L.ToUserData(1));
			object o;
			if (objects.TryGetValue(id, out o))
			{
				objects.Remove(id);
				int current;
				if (ids.TryGetValue(o, out current) && current == id)
					ids.Remove(o);
			}
			return 0;
		}

		static int objectToString(IntPtr l)
		{
			Lua L = Lua.FromIntPtr(l);
			object o = userdataObject(L, 1);
			L.PushString(o == null ? "null" : o.ToString());
			return 1;
		}

		internal static void pushFunction(Lua L, LuaCSFunction f)
		{
			KeraLua.LuaFunction native = new KeraLua.LuaFunction(f);
			alive.Add(native);
			L.PushCFunction(native);
		}

		public static void pushValue(IntPtr l, object o)
		{
			push(Lua.FromIntPtr(l), o);
		}

		internal static void push(Lua L, object o)
		{
			if (o == null)
			{
				L.PushNil();
				return;
			}
			switch (Convert.GetTypeCode(o))
			{
				case TypeCode.Boolean: L.PushBoolean((bool)o); return;
				case TypeCode.String: L.PushString((string)o); return;
				case TypeCode.Char: L.PushString(o.ToString()); return;
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64: L.PushInteger(Convert.ToInt64(o)); return;
				case TypeCode.UInt64: L.PushInteger(unchecked((long)Convert.ToUInt64(o))); return;
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal: L.PushNumber(Convert.ToDouble(o)); return;
			}
			LuaVar v = o as LuaVar;
			if (v != null)
			{
				v.push(L);
				return;
			}
			pushObject(L, o);
		}

		static void pushObject(Lua L, object o)
		{
			int id;
			if (ids.TryGetValue(o, out id))
			{
				L.GetField((int)LuaRegistry.Index, "slua_cache");
				if (L.RawGetInteger(-1, id) == LuaType.UserData)
				{
					L.Remove(-2);
					return;
				}
				L.Pop(2);
			}
			id = ++nextId;
			objects[id] = o;
			ids[o] = id;
			Marshal.WriteInt32(L.NewUserData(4), id);
			for (Type t = o.GetType(); ; t = t.BaseType)
			{
				if (t == null)
				{
					L.GetMetaTable(DefaultMetatable);
					break;
				}
				if (L.GetMetaTable("cs:" + t.FullName) == LuaType.Table)
					break;
				L.Pop(1);
			}
			L.SetMetaTable(-2);
			L.GetField((int)LuaRegistry.Index, "slua_cache");
			L.PushCopy(-2);
			L.RawSetInteger(-2, id);
			L.Pop(1);
		}

		static object userdataObject(Lua L, int p)
		{
			if (L.Type(p) != LuaType.UserData || L.GetMetaField(p, "__cs") == LuaType.Nil)
				return null;
			L.Pop(1);
			object o;
			objects.TryGetValue(Marshal.ReadInt32(L.ToUserData(p)), out o);
			return o;
		}

		// The Lua value at p as the plain C# value: number, string, bool, object, LuaFunction, LuaTable.
		internal static object toObject(Lua L, int p)
		{
			switch (L.Type(p))
			{
				case LuaType.Boolean: return L.ToBoolean(p);
				case LuaType.Number: return L.IsInteger(p) ? (object)L.ToInteger(p) : L.ToNumber(p);
				case LuaType.String: return L.ToString(p, false);
				case LuaType.UserData: return userdataObject(L, p);
				case LuaType.Function:
					L.PushCopy(p);
					return new LuaFunction(LuaState.get(L), L.Ref(LuaRegistry.Index));
				case LuaType.Table:
					L.PushCopy(p);
					return new LuaTable(LuaState.get(L), L.Ref(LuaRegistry.Index));
			}
			return null;
		}

		internal static object toType(Lua L, int p, Type t)
		{
			p = L.AbsIndex(p);
			LuaType lt = L.Type(p);
			if (t == typeof(bool))
				return L.ToBoolean(p);
			if (lt == LuaType.Nil || lt == LuaType.None)
			{
				if (t.IsValueType)
					throw new Exception(t.Name + " expected, got nil");
				return null;
			}
			if (t == typeof(string) && (lt == LuaType.String || lt == LuaType.Number))
				return L.ToString(p, false);
			if ((t.IsPrimitive || t.IsEnum) && lt == LuaType.Number)
			{
				object n = L.IsInteger(p) ? (object)L.ToInteger(p) : L.ToNumber(p);
				return t.IsEnum ? Enum.ToObject(t, Convert.ToInt64(n)) : Convert.ChangeType(n, t);
			}
			if (lt == LuaType.Table && (t.IsArray || (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)))
			{
				Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				int n = (int)L.RawLen(p);
				IList list = t.IsArray ? (IList)Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < n; i++)
				{
					L.RawGetInteger(p, i + 1);
					object e = toType(L, -1, element);
					L.Pop(1);
					if (t.IsArray)
						list[i] = e;
					else
						list.Add(e);
				}
				return list;
			}
			object o = toObject(L, p);
			if (t.IsInstanceOfType(o))
				return o;
			throw new Exception(t.Name + " expected, got " + (o == null ? L.TypeName(lt) : o.GetType().Name));
		}

		public static void checkType<T>(IntPtr l, int p, out T v)
		{
			v = (T)toType(Lua.FromIntPtr(l), p, typeof(T));
		}

		public static object checkSelf(IntPtr l)
		{
			object o = userdataObject(Lua.FromIntPtr(l), 1);
			if (o == null)
				throw new Exception("self is not a C# object; call the method with ':'");
			return o;
		}

		// True when the arguments from 'from' to 'total' are exactly the given types.
		public static bool matchType(IntPtr l, int total, int from, params Type[] types)
		{
			if (total - from + 1 != types.Length)
				return false;
			Lua L = Lua.FromIntPtr(l);
			for (int i = 0; i < types.Length; i++)
			{
				try
				{
					toType(L, from + i, types[i]);
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
		}

		public static int error(IntPtr l, Exception e)
		{
			return error(l, e.GetType().Name + ": " + e.Message);
		}

		public static int error(IntPtr l, string message)
		{
			Lua L = Lua.FromIntPtr(l);
			L.PushBoolean(false);
			L.PushString(message);
			return 2;
		}

		public static void getTypeTable(IntPtr l, string name)
		{
			// Unlike SLua, which builds the type's tables on the Lua stack here, this stub only
			// records the name and empties the lists. The tables are all made in
			// createTypeMetatable, so each addMember call for a type has to fall between these two
			// calls.
			regName = name;
			regMethods.Clear();
			regProps.Clear();
		}

		public static void addMember(IntPtr l, LuaCSFunction f)
		{
			// The key is the C# method name exactly as it stands. SLua strips a trailing "_s" and
			// files such methods as static; this stub does neither, so a generated "Foo_s" stays
			// under "Foo_s".
			regMethods.Add(new KeyValuePair<string, LuaCSFunction>(f.Method.Name, f));
		}

		public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
		{
			regProps.Add(new object[] { name, get, set, instance });
		}

		// Makes the type table (global under its dotted name, callable as the constructor, holding
		// the methods and static properties) and the metatable of the type's objects.
		public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self)
		{
			Lua L = Lua.FromIntPtr(l);
			int top = L.GetTop();
			L.GetField((int)LuaRegistry.Index, "slua_class");
			L.PushString(regName);
			L.NewTable();
			foreach (KeyValuePair<string, LuaCSFunction> m in regMethods)
			{
				pushFunction(L, m.Value);
				L.SetField(-2, m.Key);
			}
			L.NewTable();
			foreach (object[] prop in regProps)
			{
				L.NewTable();
				for (int i = 1; i <= 2; i++)
				{
					if (prop[i] != null)
					{
						pushFunction(L, (LuaCSFunction)prop[i]);
						L.RawSetInteger(-2, i);
					}
				}
				L.PushBoolean((bool)prop[3]);
				L.RawSetInteger(-2, 3);
				L.SetField(-2, (string)prop[0]);
			}
			if (con != null)
				pushFunction(L, con);
			else
				L.PushNil();
			newMetatable(L, "cs:" + self.FullName);
			LuaStatus status = L.PCall(5, 0, 0);
			string message = status == LuaStatus.OK ? null : L.ToString(-1, false);
			L.SetTop(top);
			if (message != null)
				throw new Exception(message);
		}
	}
}
