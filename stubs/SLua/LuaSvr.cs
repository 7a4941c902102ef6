// Stands in for SLua's LuaSvr: the start-up that makes the Lua state and registers every binding,
// by calling the game's LuaBinder.Bind(IntPtr) (found by name, since the bindings live in the
// game's assembly), then reports completion.
using System;
using System.Reflection;

namespace SLua
{
	public class LuaSvr
	{
		public LuaState luaState;

		// A second init (the game's reload) keeps the state and its bindings and reports completion.
		public void init(Action<int> tick, Action complete, bool debug = false)
		{
			if (luaState == null)
			{
				luaState = new LuaState();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type binder = a.GetType("LuaBinder");
					if (binder != null)
						binder.GetMethod("Bind").Invoke(null, new object[] { luaState.L });
				}
			}
			if (complete != null)
				complete();
		}
	}
}
