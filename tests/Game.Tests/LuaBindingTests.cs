using NetSocket.Request;
using SLua;
using Xunit;

public class LuaBindingTests
{
	// The Lua start-up as LuaBindingManager runs it (LuaSvr makes the state, LuaBinder registers
	// every Lua_* binding); a script then makes a RoleInfo, sets and reads its fields, calls its
	// methods (an overloaded one picked by the argument's type) and is refused a read-only field.
	[Fact]
	public void ScriptCreatesAndChangesRoleInfoThroughTheBinding()
	{
		LuaSvr svr = new LuaSvr();
		svr.init(null, null, false);
		LuaFunction run = (LuaFunction)svr.luaState.doString(@"
			return function(lvlup)
				local role = RoleInfo()
				role.name = 'Hero'
				role.gold = 500
				role:sub_gold(120)
				role:UpdateVaules(lvlup)
				local set, err = pcall(function() role.cltecdtm = 3 end)
				return role, role.gold, role:GetCarrName(2), set, err
			end");
		object[] r = (object[])run.call(new s2c_lvl_up { iid = 0, level = 11 });

		RoleInfo role = (RoleInfo)r[0];
		Assert.Equal("Hero", role.name);
		Assert.Equal(380L, role.gold);
		Assert.Equal(380L, r[1]);
		Assert.Equal(11u, role.level);
		Assert.Equal(role.GetCarrName(2), r[2]);
		Assert.Equal(false, r[3]);
		Assert.Contains("read-only", (string)r[4]);
	}
}
