/*
 * Exposes the C# type OpenSystemData to Lua through SLua, so scripts can create instances and read
 * or write their ten properties. Each property has a getter and a setter. Both pull the instance
 * from the Lua stack with checkSelf, move the value across, and push a leading true before any
 * result. The int they return tells Lua how many values were pushed. reg must run once to build
 * the Lua type table: it registers every getter/setter pair by name and then attaches constructor
 * as the way Lua creates new instances. Any exception raised inside a binding is caught and passed
 * to error, and the binding returns whatever error returns.
 */
using System;
using SLua;
/// <summary>
/// Holds no fields of its own. All state lives on the OpenSystemData instance that Lua passes in,
/// so these static bindings can be shared by every Lua-side object of that type.
/// </summary>
public class Lua_OpenSystemData : LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {
		// Reads no arguments from the stack and always builds a default instance. Any values Lua
		// passes to the constructor are ignored, so properties have to be set afterwards through
		// the setters.
		try {
			OpenSystemData o;
			o=new OpenSystemData();
			// The leading true is a status flag that goes ahead of the real result, and the
			// returned count includes it. Here 2 means one flag plus the new object.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Turns a C# exception into a Lua-side error instead of letting it cross the native
			// callback boundary.
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_OpenLevel(IntPtr l) {
		try {
			// Slot 1 of the stack is the Lua self. If it holds something that is not an
			// OpenSystemData, the cast throws and control falls to the catch below.
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			// Pushes the flag first and the property value second, which is why every getter
			// returns 2.
			pushValue(l,self.OpenLevel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_OpenLevel(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			int v;
			// Slot 2 holds the value being assigned, because slot 1 is self. The int is read
			// before the property is touched, so the object is left unchanged if reading the
			// argument throws.
			checkType(l,2,out v);
			self.OpenLevel=v;
			pushValue(l,true);
			// A setter pushes only the status flag and returns 1. Lua gets back no copy of the
			// value it assigned.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_OpenTaskID1(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OpenTaskID1);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_OpenTaskID1(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.OpenTaskID1=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_OpenTaskID2(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OpenTaskID2);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_OpenTaskID2(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.OpenTaskID2=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ServerDay(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ServerDay);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ServerDay(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.ServerDay=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_OpenName(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OpenName);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_OpenName(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			string v;
			// The string setters follow the same path as the int ones. Only the type of the out
			// variable given to checkType differs.
			checkType(l,2,out v);
			self.OpenName=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_AdLevel(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AdLevel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_AdLevel(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.AdLevel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_AdContent(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AdContent);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_AdContent(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.AdContent=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LockCondition(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.LockCondition);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_LockCondition(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.LockCondition=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Introduce(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Introduce);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Introduce(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Introduce=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_OpenTaskID(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OpenTaskID);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_OpenTaskID(IntPtr l) {
		try {
			OpenSystemData self=(OpenSystemData)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.OpenTaskID=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers the binding with a Lua state and must be called before any script uses
	/// OpenSystemData. The order of calls matters: getTypeTable opens the table that each addMember
	/// fills, and createTypeMetatable comes last.
	/// </summary>
	static public void reg(IntPtr l) {
		// This string is the name scripts use for the type, so renaming it breaks every Lua
		// reference to it.
		getTypeTable(l,"OpenSystemData");
		// Each line pairs a Lua-visible property name with its getter and setter. A property
		// missing here stays unreachable from Lua even though its bindings exist above.
		addMember(l,"OpenLevel",get_OpenLevel,set_OpenLevel,true);
		addMember(l,"OpenTaskID1",get_OpenTaskID1,set_OpenTaskID1,true);
		addMember(l,"OpenTaskID2",get_OpenTaskID2,set_OpenTaskID2,true);
		addMember(l,"ServerDay",get_ServerDay,set_ServerDay,true);
		addMember(l,"OpenName",get_OpenName,set_OpenName,true);
		addMember(l,"AdLevel",get_AdLevel,set_AdLevel,true);
		addMember(l,"AdContent",get_AdContent,set_AdContent,true);
		addMember(l,"LockCondition",get_LockCondition,set_LockCondition,true);
		addMember(l,"Introduce",get_Introduce,set_Introduce,true);
		addMember(l,"OpenTaskID",get_OpenTaskID,set_OpenTaskID,true);
		// Finishes the type after all members are added. It links constructor and the C# type to
		// the table, so creating an instance from Lua runs constructor above.
		createTypeMetatable(l,constructor, typeof(OpenSystemData));
	}
}
