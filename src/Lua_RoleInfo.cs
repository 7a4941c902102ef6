public partial class Lua_RoleInfo : SLua.LuaObject {
	/// <summary>
	/// The parameterless constructor does no work; every binding below is static and acts on the
	/// RoleInfo found on the Lua stack, not on an instance of this wrapper class.
	/// </summary>
	public Lua_RoleInfo() {
	}
	/// <summary>
	/// The attribute lets native Lua code call this static method directly, which ahead-of-time
	/// compiled Mono and IL2CPP builds need for reverse callbacks; every binding in the class
	/// carries the same attribute for that reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			RoleInfo o;
			// A fresh RoleInfo is built with its parameterless constructor. No Lua arguments are
			// read, so the stack holds no receiver here, unlike in the instance bindings below.
			o=new RoleInfo();
			// Every binding in this class pushes a leading true when the call completes. Any real
			// result is pushed after it, and the returned int is the number of values pushed, here
			// 2: the flag and the new object.
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			// An exception from reading arguments or from the RoleInfo call itself is handed to
			// error. Its return value becomes this function's result count, so the exception is
			// converted here instead of unwinding into the native Lua caller.
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetCarrName(System.IntPtr l) {
		try {
			// checkSelf fetches the receiver from stack slot 1. The cast throws if that slot holds
			// some other type, and the throw lands in the catch below like any other failure.
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt32 a1;
			// Arguments begin at slot 2 because slot 1 holds the receiver. A Lua call
			// role:GetCarrName(5) leaves the RoleInfo in slot 1 and 5 in slot 2, and 5 is read
			// here as a UInt32.
			checkType(l,2,out a1);
			System.String o;
			o=self.GetCarrName(a1);
			SLua.LuaObject.pushValue(l,true);
			// The name string follows the success flag, so Lua receives two values: true and the
			// string.
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetNewSkill(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt16 a1;
			checkType(l,2,out a1);
			// GetNewSkill returns nothing, so only the success flag is pushed and the count is 1.
			// Every void binding below follows this shape.
			self.GetNewSkill(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetEquipArr(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Collections.Generic.List<EquipInfo> o;
			// GetEquipArr takes no arguments. Only the receiver in slot 1 is read, and the
			// returned list becomes the second value.
			o=self.GetEquipArr();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetVaules(System.IntPtr l) {
		try {
			// lua_gettop returns how many values are on the stack, receiver included. matchType
			// uses that count together with the starting slot 2 to test whether the argument has
			// the type of an overload.
			int count = LuaInterface.LuaDLL.lua_gettop(l);
			// Overloads are tried in source order, and the first whose parameter type matches slot
			// 2 runs. A message of type s2c_join_world_res fails this test and reaches the second
			// branch.
			if(matchType(l,count,2,typeof(NetSocket.Request.s2c_player_detail_info))){
				RoleInfo self=(RoleInfo)checkSelf(l);
				NetSocket.Request.s2c_player_detail_info a1;
				checkType(l,2,out a1);
				self.SetVaules(a1);
				SLua.LuaObject.pushValue(l,true);
				return 1;
			}
			else if(matchType(l,count,2,typeof(NetSocket.Request.s2c_join_world_res))){
				// The receiver is fetched inside each branch, so a call whose argument matches no
				// overload never reads slot 1.
				RoleInfo self=(RoleInfo)checkSelf(l);
				NetSocket.Request.s2c_join_world_res a1;
				checkType(l,2,out a1);
				self.SetVaules(a1);
				SLua.LuaObject.pushValue(l,true);
				return 1;
			}
			// When no overload matches, the binding does not throw. It pushes false and a message
			// string and returns 2, so a Lua caller must check the first value to detect this
			// case.
			SLua.LuaObject.pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateVaules(System.IntPtr l) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(l);
			// UpdateVaules chooses among four message types by testing slot 2 in branch order.
			// Adding an overload means adding a branch here, and its position decides precedence
			// if one value matches more than one test.
			if(matchType(l,count,2,typeof(NetSocket.Request.s2c_self_attchange))){
				RoleInfo self=(RoleInfo)checkSelf(l);
				NetSocket.Request.s2c_self_attchange a1;
				checkType(l,2,out a1);
				self.UpdateVaules(a1);
				SLua.LuaObject.pushValue(l,true);
				return 1;
			}
			else if(matchType(l,count,2,typeof(NetSocket.Request.s2c_lvl_up))){
				RoleInfo self=(RoleInfo)checkSelf(l);
				NetSocket.Request.s2c_lvl_up a1;
				checkType(l,2,out a1);
				self.UpdateVaules(a1);
				SLua.LuaObject.pushValue(l,true);
				return 1;
			}
			else if(matchType(l,count,2,typeof(NetSocket.Request.s2c_detail_info_change))){
				RoleInfo self=(RoleInfo)checkSelf(l);
				NetSocket.Request.s2c_detail_info_change a1;
				checkType(l,2,out a1);
				self.UpdateVaules(a1);
				SLua.LuaObject.pushValue(l,true);
				return 1;
			}
			else if(matchType(l,count,2,typeof(NetSocket.Request.s2c_attchange))){
				RoleInfo self=(RoleInfo)checkSelf(l);
				NetSocket.Request.s2c_attchange a1;
				checkType(l,2,out a1);
				self.UpdateVaules(a1);
				SLua.LuaObject.pushValue(l,true);
				return 1;
			}
			// This is reached only after all four type tests fail. The result matches SetVaules:
			// false plus the message, count 2.
			SLua.LuaObject.pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdatePetValues(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			NetSocket.Request.s2c_ply_msg a1;
			// A single expected type is read directly, with no matchType check. A wrong argument
			// type therefore surfaces as an exception from checkType and goes through error, not
			// through the false-and-message path.
			checkType(l,2,out a1);
			self.UpdatePetValues(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ModAchpt(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			// The integer is read as Int32. The result of ModAchpt, if any, is not passed back to
			// Lua; only the success flag is.
			checkType(l,2,out a1);
			self.ModAchpt(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int on_mod_exp(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			NetSocket.Request.s2c_mod_exp a1;
			checkType(l,2,out a1);
			// The s2c_mod_exp message is taken from slot 2 and forwarded unchanged to the method
			// of the same name.
			self.on_mod_exp(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int RefreshSkill(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			// RefreshSkill needs only the receiver, so a Lua call with extra arguments still works
			// because nothing past slot 1 is read.
			self.RefreshSkill();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetTechListValue(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			// Two arguments are read in order. role:SetTechListValue(3, 7) gives a1 = 3 from slot
			// 2 as Int32 and a2 = 7 from slot 3 as UInt32, then calls SetTechListValue(3, 7).
			checkType(l,2,out a1);
			System.UInt32 a2;
			checkType(l,3,out a2);
			self.SetTechListValue(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int AnimationIndex(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 o;
			// The Int32 from AnimationIndex becomes the second value after the success flag.
			o=self.AnimationIndex();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int hasOwnProperty(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Boolean o;
			// The Boolean result is a second value, separate from the leading true. The flag only
			// says the call did not throw, so a Lua caller testing the answer must read the second
			// value, not the first.
			o=self.hasOwnProperty(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int on_skexp_change(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.on_skexp_change(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int on_qexp_change(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.on_qexp_change(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsInRange(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			UnityEngine.Vector3 a1;
			// A Vector3 comes from slot 2 and an Int32 from slot 3. role:IsInRange(p, 10) passes p
			// and 10 to IsInRange and returns true followed by its Boolean answer.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Boolean o;
			o=self.IsInRange(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int mode_nobpt(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// Like the other single-integer setters below, this reads one Int32 from slot 2, calls
			// the method, and pushes only true.
			self.mode_nobpt(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int sub_yb(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt32 a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			// sub_yb takes a UInt32 from slot 2 and a Boolean from slot 3, in that order. Swapping
			// them in a Lua call makes checkType fail and the error path run.
			checkType(l,3,out a2);
			self.sub_yb(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int sub_gold(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt32 a1;
			checkType(l,2,out a1);
			// sub_gold reads its amount as UInt32, unlike mode_hexp or mode_clang, which take
			// Int32. The declared type here must follow the parameter type of the RoleInfo method.
			self.sub_gold(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnMoneyChange(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			// OnMoneyChange needs only the receiver. Lua can call it after the sub_ bindings above
			// when it wants that method run again.
			self.OnMoneyChange();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int sub_bndyb(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt32 a1;
			checkType(l,2,out a1);
			// sub_bndyb has the same shape as sub_gold: one UInt32 from slot 2 and no result
			// beyond the flag.
			self.sub_bndyb(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int mode_hexp(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// mode_hexp forwards a signed Int32, so a negative Lua number reaches the method as a
			// negative value.
			self.mode_hexp(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int sub_ybpt(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt32 a1;
			checkType(l,2,out a1);
			// sub_ybpt reads a UInt32, while the paired mode_ bindings nearby read Int32. Each
			// binding mirrors the parameter type of its own method.
			self.sub_ybpt(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int mode_clang(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// mode_clang and sub_clang below both take an Int32 and differ only in which RoleInfo
			// method receives it.
			self.mode_clang(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int sub_clang(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.sub_clang(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int mode_shoppt(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// mode_shoppt follows the same single-Int32 pattern as the other mode_ bindings.
			self.mode_shoppt(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int mode_lotexpt(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// mode_lotexpt reads one Int32 from slot 2 and pushes only the success flag.
			self.mode_lotexpt(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int mode_fhpt(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// mode_fhpt forwards its Int32 unchanged; any result of the method is not returned to
			// Lua.
			self.mode_fhpt(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetPKState(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt32 a1;
			checkType(l,2,out a1);
			// SetPKState reads its value as UInt32 from slot 2.
			self.SetPKState(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int mode_clana(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// mode_clana and sub_clana below form another pair that takes the same Int32 argument
			// and calls different methods.
			self.mode_clana(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int sub_clana(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.sub_clana(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int mode_clanpt(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// mode_clanpt forwards one Int32 and pushes only true.
			self.mode_clanpt(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetLvlsideid(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// SetLvlsideid reads one Int32 from slot 2. ShowSideInfo below takes no argument and
			// is called separately by Lua.
			self.SetLvlsideid(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ShowSideInfo(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			self.ShowSideInfo();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int _adjustFactionName(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			// _adjustFactionName needs only the receiver. The leading underscore is part of the
			// method name exposed here.
			self._adjustFactionName();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int on_lvl_up(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			NetSocket.Request.s2c_lvl_up a1;
			checkType(l,2,out a1);
			// on_lvl_up takes the same s2c_lvl_up type that UpdateVaules also accepts, but calls
			// its own RoleInfo method without any overload test.
			self.on_lvl_up(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int modHp(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// modHp and modMp below each read one Int32, which may be negative, and forward it
			// unchanged.
			self.modHp(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int modMp(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.modMp(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int on_angery_v_change(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// on_angery_v_change forwards one Int32 from slot 2.
			self.on_angery_v_change(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnClanSKillUp(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			NetSocket.Request.s2c_skexp_up_res a1;
			checkType(l,2,out a1);
			// OnClanSKillUp expects an s2c_skexp_up_res message in slot 2. Any other value makes
			// checkType fail, and the catch reports the error.
			self.OnClanSKillUp(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int StateChange(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			// StateChange needs only the receiver and pushes only the success flag.
			self.StateChange();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetBless(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Collections.Generic.List<msg_state_par> a1;
			// SetBless reads a List<msg_state_par> from slot 2. BlessChange below instead takes a
			// single s2c_bstate_change message.
			checkType(l,2,out a1);
			self.SetBless(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int BlessChange(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			NetSocket.Request.s2c_bstate_change a1;
			checkType(l,2,out a1);
			self.BlessChange(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetPlayHeavnInfo(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			// SetPlayHeavnInfo takes no arguments beyond the receiver.
			self.SetPlayHeavnInfo();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int getMainMispremis(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 o;
			// The Int32 from getMainMispremis is returned as the second value.
			o=self.getMainMispremis();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isFirstInit(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			// Field getters read the current value straight from the receiver and return it after
			// the success flag, count 2. Nothing is cached, so each call sees the latest value.
			SLua.LuaObject.pushValue(l,self.isFirstInit);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isFirstInit(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Boolean v;
			// Field setters take the new value from slot 2, since slot 1 holds the object, assign
			// it, and push only true. The Boolean is converted by checkType before assignment.
			checkType(l,2,out v);
			self.isFirstInit=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_prestige(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.prestige);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_prestige(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt32 v;
			// prestige is read as UInt32, so the Lua number must convert to an unsigned 32-bit
			// value for checkType to succeed.
			checkType(l,2,out v);
			self.prestige=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tcyb_lott(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			// The tcyb_lott getter follows the same pattern as get_prestige: true, then the UInt32
			// field value.
			SLua.LuaObject.pushValue(l,self.tcyb_lott);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_tcyb_lott(System.IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.UInt32 v;
			checkType(l,2,out v);
			// The assignment happens only after checkType has produced a UInt32. If conversion
			// fails, the field keeps its old value and the error path runs.
			self.tcyb_lott=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
}
