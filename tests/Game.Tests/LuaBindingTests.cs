using SLua;
using UnityEngine;
using Xunit;

public class LuaBindingTests
{
	// The Lua start-up as LuaBindingManager runs it: LuaSvr makes the state and LuaBinder registers
	// every Lua_* binding; a script then keeps engine objects by name through UnityObjectDictionary.
	[Fact]
	public void ScriptUsesBoundDictionaryAndBindingErrorsReachTheScript()
	{
		LuaSvr svr = new LuaSvr();
		svr.init(null, null, false);
		GameObject icon = new GameObject("icon");
		GameObject frame = new GameObject("frame");
		LuaFunction run = (LuaFunction)svr.luaState.doString(@"
			return function(icon, frame)
				local d = UnityObjectDictionary('icon', icon)
				d:AddWhithoutException('frame', frame)
				d:AddWhithoutException('icon', frame)
				d:Remove('frame')
				local added, err = pcall(d.Add, d, 'icon', icon)
				return d, d:IndexOf('icon'), d:ContainsKey('frame'), added, err
			end");
		object[] r = (object[])run.call(icon, frame);

		UnityObjectDictionary d = (UnityObjectDictionary)r[0];
		Assert.Equal(new string[] { "icon" }, d.keys);
		Assert.Same(frame, d["icon"]);
		Assert.Equal(0L, r[1]);
		Assert.Equal(false, r[2]);
		Assert.Equal(false, r[3]);
		Assert.Contains("same key", (string)r[4]);
	}
}
