/*
 * Lets Lua scripts show or hide a GameObject through SetActive and read its transform. reg adds
 * SetActive as a method and transform as a property with a null setter, so Lua cannot assign it.
 */
using System;
using LuaInterface;

/// <summary>
/// Binding for GameObject: shown or hidden, and its transform.
/// </summary>
public class Lua_UnityEngine_GameObject : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetActive(IntPtr l) {
		try {
			UnityEngine.GameObject self=(UnityEngine.GameObject)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.SetActive(a1);
			// Only the true flag is pushed and 1 returned, since SetActive hands nothing back.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_transform(IntPtr l) {
		try {
			UnityEngine.GameObject self=(UnityEngine.GameObject)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.transform);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UnityEngine.GameObject");
		addMember(l,SetActive);
		addMember(l,"transform",get_transform,null,true);
		createTypeMetatable(l,null, typeof(UnityEngine.GameObject));
	}
}
