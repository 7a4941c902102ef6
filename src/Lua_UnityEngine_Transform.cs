/*
 * Lets Lua look up a child Transform by path with Find, and a component by its type's name with
 * GetComponent. Both are registered as methods on "UnityEngine.Transform". Each pushes true and
 * then the result, returning 2.
 */
using System;
using LuaInterface;

/// <summary>
/// Binding for Transform: a child by its path, and a component of its object by its type's name.
/// </summary>
public class Lua_UnityEngine_Transform : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Find(IntPtr l) {
		try {
			UnityEngine.Transform self=(UnityEngine.Transform)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			pushValue(l,true);
			pushValue(l,self.Find(a1));
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetComponent(IntPtr l) {
		try {
			UnityEngine.Transform self=(UnityEngine.Transform)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			pushValue(l,true);
			// The string overload of GetComponent gives null when the object has no component of
			// that name, and that null is pushed as the second result.
			pushValue(l,self.GetComponent(a1));
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UnityEngine.Transform");
		addMember(l,Find);
		addMember(l,GetComponent);
		createTypeMetatable(l,null, typeof(UnityEngine.Transform));
	}
}
