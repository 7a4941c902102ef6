using NetSocket.Request;
using Xunit;

[Collection("play")]
public class LuaBindingTests
{
	// LuaBindingManager starts Lua with every binding registered, runs the game's scripts and then
	// oninit; a script function called through CallLuaFunction makes a RoleInfo, sets and reads its
	// fields, calls its methods (an overloaded one picked by the argument's type) and is refused a
	// read-only field; another queues a screen's script call on a LuaPanelData until it is shown.
	[Fact]
	public void ScriptCreatesAndChangesRoleInfoThroughTheBinding()
	{
		LuaBindingManager.scriptBytes["role"] = System.Text.Encoding.UTF8.GetBytes(@"
			function oninit() inited = true end
			function MakeHero(lvlup)
				local role = RoleInfo()
				role.name = 'Hero'
				role.gold = 500
				role:sub_gold(120)
				role:UpdateVaules(lvlup)
				local set, err = pcall(function() role.cltecdtm = 3 end)
				return role, role.gold, role:GetCarrName(2), set, err, inited
			end
			function QueuePanelCall()
				local panel = LuaPanelManager.LuaPanelData('Pad_Shop')
				panel:SetCallFunctionAndParams('ShowTab', {2, 'gems'})
				panel:Close()
				return panel
			end");
		LuaBindingManager lua = new LuaBindingManager();
		try
		{
			lua.Create();
			object[] r = (object[])LuaBindingManager.CallLuaFunction("MakeHero", new s2c_lvl_up { iid = 0, level = 11 });

			RoleInfo role = (RoleInfo)r[0];
			Assert.Equal("Hero", role.name);
			Assert.Equal(380L, role.gold);
			Assert.Equal(380L, r[1]);
			Assert.Equal(11u, role.level);
			Assert.Equal(role.GetCarrName(2), r[2]);
			Assert.Equal(false, r[3]);
			Assert.Contains("read-only", (string)r[4]);
			Assert.Equal(true, r[5]);

			LuaPanelManager.LuaPanelData panel = (LuaPanelManager.LuaPanelData)LuaBindingManager.CallLuaFunction("QueuePanelCall");
			Assert.Equal("Pad_Shop", panel.path);
			Assert.Equal(new string[] { "ShowTab" }, panel.luaFunctionNameList.ToArray());
			Assert.Equal(new object[] { 2L, "gems" }, panel.paramObjsList[0]);
		}
		finally
		{
			lua.Destroy();
			LuaBindingManager.scriptBytes.Remove("role");
		}
	}
}
