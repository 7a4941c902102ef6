using System.Runtime.CompilerServices;
using NetSocket.Request;
using SLua;
using UnityEngine;
using Xunit;

[FreshGame]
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
		// The play scene gives the language table that GetCarrName reads.
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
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

	// The play scene with the game's own Lua scripts (data/StreamingAssets/scripts), as the start
	// loads them.
	static LuaState GameScripts()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
		SystemManager.instance.loadLuaScriptFromStreamingAsset = true;
		new LuaBindingManager().Create();
		return LuaBindingManager.Instance.getLuaState();
	}

	// LuaPanelManager loads a Lua screen from its bundle under the UI camera, gives its script the
	// screen and shows it; a call queued for the cached screen runs its script's function; Close
	// hides it.
	[Fact]
	public void LuaScreenShowsRunsItsScriptAndCloses()
	{
		LuaState lua = GameScripts();
		SystemManager.instance.disableDynamicLoadAtlas = false;
		SystemManager.instance.gameObject.AddComponent<LuaPanelManager>();
		new GameObject("Camera").transform.parent = GUIManager.Instance.transform;

		LuaPanelManager.Open("Pad_FestivalActive");
		PlayerLoop.Step(3);
		PadBase pad = LuaPanelManager.Instance.cachedPanel["Pad_FestivalActive"].padBase;
		Assert.True(pad.gameObject.activeInHierarchy);
		Assert.Same(pad, lua["Pad_FestivalActive.padBase"]);

		LuaBindingManager.CallLuaFunction("Pad_FestivalActive.SetRedTable", 2, 1);
		LuaPanelManager.Open("Pad_FestivalActive", "CheckRedPoint");
		PlayerLoop.Step(1);
		Assert.Equal(true, lua["Pad_FestivalActive.red"]);

		LuaPanelManager.Close("Pad_FestivalActive");
		Assert.False(pad.gameObject.activeSelf);
	}

	// The main screen's red dots reach the new-server hub's script (its count of what can be
	// claimed), and a boss's health its boss bar: shown, updated, removed.
	[Fact]
	public void MainScreenCallsReachTheLuaScreens()
	{
		LuaState lua = GameScripts();

		GameDataManager.lguiNewKfActivityData.setTzBtnState(2, 1);
		Assert.Equal(1L, lua["Pad_NewServerActive.redTips"]);
		Assert.True(GUIManager.MainGUIPanel.MessageRedPoint[3].activeSelf);

		Nordarix.Health.UpdateBossBlood(7, false, "Ogre", "boss_ogre", 80, 100);
		Nordarix.Health.UpdateBossBlood(7, false, "Ogre", "boss_ogre", 45, 100);
		Assert.Equal("Ogre", lua["Pad_MainUI.boss.name"]);
		Assert.Equal(45L, lua["Pad_MainUI.boss.hp"]);
		Nordarix.Health.UpdateBossBlood(7, true, null, null, 0, 100);
		Assert.Null(lua["Pad_MainUI.boss"]);
	}
}
