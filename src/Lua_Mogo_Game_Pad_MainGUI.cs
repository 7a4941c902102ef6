using System;
using LuaInterface;

/// <summary>
/// Binding for the main screen: the boss bar its Lua part shows (Pad_MainUI.ShowBossHp).
/// </summary>
public class Lua_Mogo_Game_Pad_MainGUI : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bossHead(IntPtr l) {
		try {
			Mogo.Game.Pad_MainGUI self=(Mogo.Game.Pad_MainGUI)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.bossHead);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Mogo.Game.Pad_MainGUI");
		addMember(l,"bossHead",get_bossHead,null,true);
		createTypeMetatable(l,null, typeof(Mogo.Game.Pad_MainGUI));
	}
}
