using System;
using LuaInterface;

/// <summary>
/// Binding for GUIManager: the main screen, which its Lua part (Pad_MainUI) fills.
/// </summary>
public class Lua_GUIManager : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_MainGUIPanel(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GUIManager.MainGUIPanel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"GUIManager");
		addMember(l,"MainGUIPanel",get_MainGUIPanel,null,false);
		createTypeMetatable(l,null, typeof(GUIManager));
	}
}
