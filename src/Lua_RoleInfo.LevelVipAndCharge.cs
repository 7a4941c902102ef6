public partial class Lua_RoleInfo : SLua.LuaObject {
	/// <summary>
	/// The attribute marks the method as a native callback with the LuaCSFunction signature, which
	/// Mono ahead-of-time builds need before a managed static method can be handed to Lua as a
	/// function pointer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_level_(System.IntPtr l) {
		try {
			System.UInt32 v;
			RoleInfo self = (RoleInfo)checkSelf(l);
			// Argument 2 holds the new value, read as an unsigned 32-bit integer; checkSelf has
			// already taken the RoleInfo from argument 1.
			checkType(l, 2, out v);
			self.level_ = v;
			// Setters push only the success flag, so they report one return value.
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			// Any failure in the cast, type check or assignment goes to error, and its result is
			// returned instead of the usual count.
			return error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isVip(System.IntPtr l) {
		int result;
		try {
			RoleInfo self = (RoleInfo)checkSelf(l);
			// Getters push the success flag first and the field value second, which is why they
			// return 2.
			pushValue(l, true);
			pushValue(l, self.isVip);
			result = 2;
		}
		catch (System.Exception e) {
			result = error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_currentDevilID(System.IntPtr l) {
		int result;
		try {
			RoleInfo self = (RoleInfo)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.currentDevilID);
			result = 2;
		}
		catch (System.Exception e) {
			result = error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_currentDevilID(System.IntPtr l) {
		try {
			int v;
			RoleInfo self = (RoleInfo)checkSelf(l);
			// Unlike the other setters here, this field is read as a signed int rather than
			// UInt32.
			checkType(l, 2, out v);
			self.currentDevilID = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ybcharge(System.IntPtr l) {
		int result;
		try {
			RoleInfo self = (RoleInfo)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.ybcharge);
			result = 2;
		}
		catch (System.Exception e) {
			result = error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ybcharge(System.IntPtr l) {
		try {
			System.UInt32 v;
			RoleInfo self = (RoleInfo)checkSelf(l);
			checkType(l, 2, out v);
			self.ybcharge = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_clanid(System.IntPtr l) {
		int result;
		try {
			RoleInfo self = (RoleInfo)checkSelf(l);
			pushValue(l, true);
			// The clan id goes back to Lua as the second value, after the flag.
			pushValue(l, self.clanid);
			result = 2;
		}
		catch (System.Exception e) {
			result = error(l, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_clanid(System.IntPtr l) {
		try {
			System.UInt32 v;
			RoleInfo self = (RoleInfo)checkSelf(l);
			checkType(l, 2, out v);
			// As in the other setters, argument 2 supplies the value and only the true flag is
			// pushed back.
			self.clanid = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
}
