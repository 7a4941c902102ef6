// Stands in for SLua's LuaVar/LuaFunction/LuaTable: a C# handle on a Lua value kept in the
// registry; LuaFunction.call runs it in protected mode.
using System;
using KeraLua;

namespace SLua
{
	public class LuaVar : IDisposable
	{
		protected LuaState state;
		int reference;

		internal LuaVar(LuaState state, int reference)
		{
			this.state = state;
			this.reference = reference;
		}

		~LuaVar()
		{
			if (reference != 0)
				state.drop(reference);
		}

		internal void push(Lua L)
		{
			L.RawGetInteger((int)LuaRegistry.Index, reference);
		}

		public void Dispose()
		{
			if (reference != 0)
				state.lua.Unref(LuaRegistry.Index, reference);
			reference = 0;
			GC.SuppressFinalize(this);
		}
	}

	public class LuaFunction : LuaVar
	{
		internal LuaFunction(LuaState state, int reference) : base(state, reference)
		{
		}

		public object call(params object[] args)
		{
			push(state.lua);
			if (args == null)
				args = new object[] { null };
			foreach (object a in args)
				LuaObject.push(state.lua, a);
			return state.pcall(args.Length);
		}
	}

	public class LuaTable : LuaVar
	{
		internal LuaTable(LuaState state, int reference) : base(state, reference)
		{
		}
	}
}
