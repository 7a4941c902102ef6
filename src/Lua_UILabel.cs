/*
 * Exposes UILabel's text to Lua: reg builds the UILabel type table, adds text with get_text and
 * set_text as its accessors, and sets the metatable.
 */
using System;
using LuaInterface;

/// <summary>
/// Binding for UILabel: its text.
/// </summary>
public class Lua_UILabel : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_text(IntPtr l) {
		try {
			UILabel self=(UILabel)checkSelf(l);
			// Returns two values: the true flag first, then the text.
			pushValue(l,true);
			pushValue(l,self.text);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_text(IntPtr l) {
		try {
			UILabel self=(UILabel)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.text=v;
			pushValue(l,true);
			// Returns only the flag.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UILabel");
		addMember(l,"text",get_text,set_text,true);
		createTypeMetatable(l,null, typeof(UILabel));
	}
}
