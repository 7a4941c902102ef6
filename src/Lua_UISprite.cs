/*
 * Exposes a UISprite's spriteName and fillAmount to Lua as read-write properties. Each accessor
 * pulls the UISprite from the Lua stack with checkSelf. reg registers the getter and setter pairs
 * under the type table "UISprite", then builds its metatable.
 */
using System;
using LuaInterface;

/// <summary>
/// Binding for UISprite: its sprite's name and how much of it is filled.
/// </summary>
public class Lua_UISprite : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_spriteName(IntPtr l) {
		try {
			UISprite self=(UISprite)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteName);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_spriteName(IntPtr l) {
		try {
			UISprite self=(UISprite)checkSelf(l);
			string v;
			// Argument 2 is the new value, because slot 1 holds the sprite itself.
			checkType(l,2,out v);
			self.spriteName=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fillAmount(IntPtr l) {
		try {
			UISprite self=(UISprite)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fillAmount);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fillAmount(IntPtr l) {
		try {
			UISprite self=(UISprite)checkSelf(l);
			float v;
			checkType(l,2,out v);
			self.fillAmount=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UISprite");
		addMember(l,"spriteName",get_spriteName,set_spriteName,true);
		addMember(l,"fillAmount",get_fillAmount,set_fillAmount,true);
		createTypeMetatable(l,null, typeof(UISprite));
	}
}
