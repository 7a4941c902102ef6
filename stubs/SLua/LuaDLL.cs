// Stands in for SLua's LuaInterface side: the native-call surface (LuaDLL), the C function
// delegate, the AOT callback attribute and the GC options, here over KeraLua's native Lua 5.4.
using System;

namespace LuaInterface
{
	public delegate int LuaCSFunction(IntPtr l);

	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}

	// Values are Lua 5.4's lua_gc options.
	public enum LuaGCOptions
	{
		LUA_GCCOLLECT = 2,
		LUA_GCCOUNT = 3,
	}

	public static class LuaDLL
	{
		public static int lua_gettop(IntPtr l)
		{
			return KeraLua.Lua.FromIntPtr(l).GetTop();
		}

		public static void lua_pushstring(IntPtr l, string s)
		{
			KeraLua.Lua.FromIntPtr(l).PushString(s);
		}

		public static int lua_gc(IntPtr l, LuaGCOptions what, int data)
		{
			return KeraLua.Lua.FromIntPtr(l).GarbageCollector((KeraLua.LuaGC)what, data);
		}
	}
}
