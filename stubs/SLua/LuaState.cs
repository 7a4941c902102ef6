// Stands in for SLua's LuaState: one real Lua 5.4 state (KeraLua) that runs chunks, files and
// buffers, finds functions and values by dotted path, and releases references dropped by the
// garbage collector. Scripts load through loaderDelegate, the game's own file reader.
using System;
using System.Collections.Generic;
using System.IO;
using KeraLua;

namespace SLua
{
	public class LuaState
	{
		public delegate byte[] LoaderDelegate(string fn);
		public static LoaderDelegate loaderDelegate;
		public static LuaState main;

		static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();

		internal readonly Lua lua;
		readonly List<int> droppedRefs = new List<int>();

		public IntPtr L
		{
			get { return lua.Handle; }
		}

		// Registered functions return (true, values...) or (false, message); wrap turns the second
		// into a Lua error. class builds a type table and its objects' metatable (LuaObject).
		const string Bootstrap = @"
local function check(ok, ...)
	if ok then return ... end
	error((...), 2)
end
local function wrap(f)
	return function(...) return check(f(...)) end
end
local function class(name, methods, props, ctor, mt)
	local cls, get, set, sget, sset = {}, {}, {}, {}, {}
	for k, f in pairs(methods) do cls[k] = wrap(f) end
	for k, p in pairs(props) do
		local g, s = p[1] and wrap(p[1]), p[2] and wrap(p[2])
		if p[3] then get[k], set[k] = g, s else sget[k], sset[k] = g, s end
	end
	mt.__name = name
	mt.__index = function(self, k)
		local m = rawget(cls, k)
		if m ~= nil then return m end
		local g = get[k]
		if g then return g(self) end
	end
	mt.__newindex = function(self, k, v)
		local s = set[k]
		if s then return s(self, v) end
		error((get[k] and 'read-only property ' or 'no member ') .. tostring(k) .. ' in ' .. name, 2)
	end
	setmetatable(cls, {
		__call = ctor and wrap(ctor),
		__index = function(_, k) local g = sget[k] if g then return g() end end,
		__newindex = function(t, k, v) local s = sset[k] if s then return s(v) end rawset(t, k, v) end,
	})
	local t, last = _G, nil
	for part in string.gmatch(name, '[^%.]+') do
		if last then
			if rawget(t, last) == nil then rawset(t, last, {}) end
			t = rawget(t, last)
		end
		last = part
	end
	local old = rawget(t, last)
	if type(old) == 'table' then
		for k, v in pairs(old) do if rawget(cls, k) == nil then rawset(cls, k, v) end end
	end
	rawset(t, last, cls)
end
local function get(path)
	local v = _G
	for part in string.gmatch(path, '[^%.]+') do
		local tv = type(v)
		if tv ~= 'table' and tv ~= 'userdata' then return nil end
		v = v[part]
	end
	return v
end
local function set(path, value)
	local t, last = _G, nil
	for part in string.gmatch(path, '[^%.]+') do
		if last then
			if t[last] == nil then
				if value == nil then return end
				t[last] = {}
			end
			t = t[last]
		end
		last = part
	end
	t[last] = value
end
return class, get, set, debug.traceback
";

		public LuaState()
		{
			lua = new Lua();
			lua.Encoding = System.Text.Encoding.UTF8;
			states[L] = this;
			main = this;
			if (lua.DoString(Bootstrap))
				throw new Exception(lua.ToString(-1, false));
			lua.SetField((int)LuaRegistry.Index, "slua_traceback");
			lua.SetField((int)LuaRegistry.Index, "slua_set");
			lua.SetField((int)LuaRegistry.Index, "slua_get");
			lua.SetField((int)LuaRegistry.Index, "slua_class");
			LuaObject.init(lua);
		}

		internal static LuaState get(Lua l)
		{
			return states[l.MainThread.Handle];
		}

		// Calls the function below the nargs arguments on top of the stack; throws with the Lua
		// message and traceback on error. Results: none -> null, one -> it, more -> object[].
		internal object pcall(int nargs)
		{
			int func = lua.GetTop() - nargs;
			lua.GetField((int)LuaRegistry.Index, "slua_traceback");
			lua.Insert(func);
			LuaStatus status = lua.PCall(nargs, -1, func);
			if (status != LuaStatus.OK)
			{
				string message = lua.ToString(-1, false);
				lua.SetTop(func - 1);
				throw new Exception(message);
			}
			int n = lua.GetTop() - func;
			object ret = null;
			if (n == 1)
				ret = LuaObject.toObject(lua, func + 1);
			else if (n > 1)
			{
				object[] all = new object[n];
				for (int i = 0; i < n; i++)
					all[i] = LuaObject.toObject(lua, func + 1 + i);
				ret = all;
			}
			lua.SetTop(func - 1);
			return ret;
		}

		public bool doBuffer(byte[] bytes, string fn, out object ret)
		{
			if (lua.LoadBuffer(bytes, fn) != LuaStatus.OK)
			{
				string message = lua.ToString(-1, false);
				lua.Pop(1);
				throw new Exception(message);
			}
			ret = pcall(0);
			return true;
		}

		public object doString(string s, string chunkName = "")
		{
			object ret;
			doBuffer(System.Text.Encoding.UTF8.GetBytes(s), chunkName, out ret);
			return ret;
		}

		public object doFile(string fn)
		{
			byte[] bytes = loaderDelegate != null ? loaderDelegate(fn) : File.ReadAllBytes(fn);
			object ret;
			doBuffer(bytes, "@" + fn, out ret);
			return ret;
		}

		public LuaFunction getFunction(string path)
		{
			return this[path] as LuaFunction;
		}

		// A global or a field under dotted names ("Pad_MainUI.ShowBossHp"); setting one makes the
		// missing tables on the way.
		public object this[string path]
		{
			get
			{
				lua.GetField((int)LuaRegistry.Index, "slua_get");
				lua.PushString(path);
				return pcall(1);
			}
			set
			{
				lua.GetField((int)LuaRegistry.Index, "slua_set");
				lua.PushString(path);
				LuaObject.push(lua, value);
				pcall(2);
			}
		}

		internal void drop(int reference)
		{
			lock (droppedRefs)
				droppedRefs.Add(reference);
		}

		// Releases the references of LuaFunction/LuaTable objects the C# collector has finalized.
		public void checkRef()
		{
			lock (droppedRefs)
			{
				foreach (int r in droppedRefs)
					lua.Unref(LuaRegistry.Index, r);
				droppedRefs.Clear();
			}
		}
	}
}
