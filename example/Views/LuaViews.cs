// The inspector values of the screens that have a Lua part (the host's part, as the scenes are):
// each names its Lua table (luaModelName). The Lua screens LuaPanelManager loads from the "ui/"
// asset bundles are prefabs holding their screen, saved hidden.
using UnityEngine;

static class LuaViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(m => m.luaModelName = "Pad_MainUI");
		LuaScreen<Pad_FestivalActive>("Pad_FestivalActive");
	}

	static void LuaScreen<T>(string luaModelName) where T : PadBase
	{
		PrefabRegistry.Register(luaModelName.ToLower(), go =>
		{
			go.AddComponent<T>().luaModelName = luaModelName;
			go.SetActive(false);
		});
	}
}
