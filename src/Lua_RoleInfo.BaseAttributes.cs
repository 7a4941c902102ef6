/*
 * Exposes fields of a RoleInfo object to Lua as paired static get_ and set_ callbacks, each taking
 * the raw Lua state pointer. Every getter reads the receiver from the Lua stack, pushes a true
 * success flag and then the field's current value, and returns 2 so Lua receives both. Every
 * setter reads the receiver, reads the new value from stack slot 2, assigns it, and pushes only
 * the flag. An exception inside any callback is caught and passed to LuaObject.error, whose result
 * becomes the callback's return value, so no exception crosses back into the native caller.
 */
using SLua;

public partial class Lua_RoleInfo : SLua.LuaObject {
/// <summary>
/// Marks the static method as a callback with the LuaCSFunction signature so the native Lua runtime
/// can call into it; each accessor below carries the same attribute for the same reason.
/// </summary>
[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_matk_max(System.IntPtr l) {
	// The try block wraps the whole body, so a failed receiver cast or a failed argument read
	// lands in the catch below instead of unwinding across the native boundary.
	try {
		// checkSelf reads the object the accessor was called on, and the cast to RoleInfo throws
		// if that object is of another type; that exception is handled by the catch.
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// Slot 2 holds the value being assigned because slot 1 is the receiver; for Lua
		// `role.matk_max = 7` the stack is (role, 7) and v becomes 7.
		LuaObject.checkType(l,2,out v);
		// The field is written only after both reads have succeeded, so if checkSelf or checkType
		// throws, matk_max keeps its previous value.
		self.matk_max=v;
		// A setter hands back only the success flag, which matches the return count of 1 on the
		// next line.
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	// The value LuaObject.error returns is used as the result count, taking the place of the
	// normal 1 or 2.
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_matk_min(System.IntPtr l) {
	try {
		// Getters read only slot 1; no argument is taken, so any extra values on the stack are
		// ignored.
		RoleInfo self=(RoleInfo)checkSelf(l);
		// The flag is pushed before the value, and Lua takes results in push order, so swapping
		// these two pushes would give the caller the field where it expects the flag.
		LuaObject.pushValue(l,true);
		LuaObject.pushValue(l,self.matk_min);
		// Two values were pushed, true and then matk_min; Lua takes the top n values as results,
		// so returning 1 here would drop the flag and return only the field.
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_matk_min(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// v is declared as System.Int32, so the out parameter selects the integer overload of
		// checkType and the value reaches matk_min as a 32-bit int.
		LuaObject.checkType(l,2,out v);
		self.matk_min=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_mdef_add(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// mdef_add is pushed exactly as stored; nothing between the field read and the push
		// scales, rounds or clamps it.
		LuaObject.pushValue(l,self.mdef_add);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_mdef_add(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// For Lua `role.mdef_add = -3`, checkType fills v with -3 and the next line stores it;
		// this binding has no range check of its own, so negative values and zero go straight
		// through.
		LuaObject.checkType(l,2,out v);
		self.mdef_add=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_mdef_mul(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// Same two-result layout as the other getters: the flag first, then mdef_mul.
		LuaObject.pushValue(l,self.mdef_mul);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_mdef_mul(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// The read uses slot 2 again; a call that supplies the receiver but no value leaves
		// nothing for checkType at that slot, and whatever it raises is routed to the catch.
		LuaObject.checkType(l,2,out v);
		self.mdef_mul=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_miss_rate_mul(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// miss_rate_mul is pushed as stored; any interpretation of it as a rate or multiplier
		// happens outside this callback.
		LuaObject.pushValue(l,self.miss_rate_mul);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_miss_rate_mul(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// The new miss_rate_mul is read as an Int32 like the other numeric setters in this class.
		LuaObject.checkType(l,2,out v);
		self.miss_rate_mul=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_strpt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// strpt is read from the live RoleInfo instance at call time, so a Lua caller sees any
		// change made by an earlier set_strpt on the same object.
		LuaObject.pushValue(l,self.strpt);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_strpt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// For Lua `role.strpt = 5`: the stack is (role, 5), v becomes 5, strpt is set to 5, true
		// is pushed, and 1 is returned.
		self.strpt=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_conpt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// conpt is returned after the true flag, as the second of the two results.
		LuaObject.pushValue(l,self.conpt);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_conpt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// v starts unassigned and gets its value only through checkType's out parameter; the
		// assignment on the next line runs only if that call returned normally.
		LuaObject.checkType(l,2,out v);
		self.conpt=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_intept(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// intept follows the same flag-then-value order as the other getters.
		LuaObject.pushValue(l,self.intept);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_intept(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// The Int32 read for intept follows the same slot-2 rule as every other setter here.
		LuaObject.checkType(l,2,out v);
		self.intept=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_agipt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// agipt is pushed as the second result, after the flag.
		LuaObject.pushValue(l,self.agipt);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_agipt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// agipt takes the integer read from slot 2 with no transformation.
		LuaObject.checkType(l,2,out v);
		self.agipt=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_wispt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// wispt is read from the same receiver instance that checkSelf returned.
		LuaObject.pushValue(l,self.wispt);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_wispt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// wispt is overwritten with v; the previous value is not returned to Lua, only the flag.
		self.wispt=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_name(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// name is pushed through the same pushValue call as the integers; the overload is chosen
		// from the field's static type.
		LuaObject.pushValue(l,self.name);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_name(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		// Unlike the numeric setters, v here is a System.String, so the out parameter selects the
		// string overload of checkType.
		System.String v;
		LuaObject.checkType(l,2,out v);
		// The string read from slot 2 replaces name on the instance; only the flag goes back to
		// Lua.
		self.name=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_hexpt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// hexpt is returned as the second result after the success flag.
		LuaObject.pushValue(l,self.hexpt);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_hexpt(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		// hexpt is read as an Int32 from slot 2, like the other numeric setters.
		LuaObject.checkType(l,2,out v);
		self.hexpt=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_skexp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// skexp is pushed unchanged from the instance.
		LuaObject.pushValue(l,self.skexp);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_skexp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// skexp is overwritten on the receiver read in slot 1, not on any other RoleInfo.
		self.skexp=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_qexp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// qexp follows the standard two-result getter pattern.
		LuaObject.pushValue(l,self.qexp);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_qexp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// qexp is stored as given; the callback does no accumulation, so writing 10 twice leaves
		// 10, not 20.
		self.qexp=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_dp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// dp is returned as it is stored on the instance.
		LuaObject.pushValue(l,self.dp);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_dp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// dp is assigned on its own; this setter does not compare it with max_dp, so Lua can store
		// a dp larger than max_dp.
		self.dp=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_max_dp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// max_dp is pushed after the flag, as the second result.
		LuaObject.pushValue(l,self.max_dp);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_max_dp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// max_dp is written independently of dp; lowering it does not change dp in this callback.
		self.max_dp=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_km(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// km follows the flag-then-value order of every other getter.
		LuaObject.pushValue(l,self.km);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_km(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// km is set from the slot-2 integer without any bounds check.
		self.km=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_kp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// kp is returned unchanged as the second result.
		LuaObject.pushValue(l,self.kp);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_kp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// Only kp is written here; cur_kp has its own accessor pair and is not touched.
		self.kp=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_cur_hexp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// cur_hexp is pushed as stored, after the flag.
		LuaObject.pushValue(l,self.cur_hexp);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_cur_hexp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// cur_hexp is written on its own; hexpt is left as it is.
		self.cur_hexp=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_cur_kp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// cur_kp is read from the live instance at call time.
		LuaObject.pushValue(l,self.cur_kp);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_cur_kp(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// cur_kp is assigned independently of kp, so nothing in this callback keeps the two
		// related.
		self.cur_kp=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_str(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// str is pushed after the flag, as the second result.
		LuaObject.pushValue(l,self.str);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_str(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// str is overwritten with the Int32 from slot 2.
		self.str=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_con(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// con follows the same two-result pattern.
		LuaObject.pushValue(l,self.con);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_con(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// con is stored without conversion or clamping.
		self.con=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_inte(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// inte is returned as the second of two results.
		LuaObject.pushValue(l,self.inte);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_inte(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// inte is assigned from the integer read in slot 2.
		self.inte=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_agi(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// agi follows the flag-then-value order.
		LuaObject.pushValue(l,self.agi);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_agi(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// agi is overwritten on the receiver with no checks in this binding.
		self.agi=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_wis(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// wis is pushed as stored.
		LuaObject.pushValue(l,self.wis);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_wis(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// wis takes the slot-2 integer unchanged.
		self.wis=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_stra(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// stra is returned after the flag.
		LuaObject.pushValue(l,self.stra);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_stra(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// stra is set on its own; str and strpt keep their values.
		self.stra=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_cona(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// cona follows the same two-result getter layout.
		LuaObject.pushValue(l,self.cona);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_cona(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// cona is written independently of con and conpt.
		self.cona=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_intea(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// intea is pushed after the flag.
		LuaObject.pushValue(l,self.intea);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_intea(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// intea is assigned from slot 2 without conversion.
		self.intea=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_agia(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// agia follows the flag-then-value order.
		LuaObject.pushValue(l,self.agia);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_agia(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// agia is set independently of agi and agipt.
		self.agia=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_wisa(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		// wisa is pushed as stored, as the second result.
		LuaObject.pushValue(l,self.wisa);
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int set_wisa(System.IntPtr l) {
	try {
		RoleInfo self=(RoleInfo)checkSelf(l);
		System.Int32 v;
		LuaObject.checkType(l,2,out v);
		// wisa takes the slot-2 integer with no bounds check.
		self.wisa=v;
		LuaObject.pushValue(l,true);
		return 1;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}

[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
static public int get_act_v(System.IntPtr l) {
	try {
		// Like every getter here, act_v's accessor casts the slot-1 object to RoleInfo; a receiver
		// of another type goes to the catch.
		RoleInfo self=(RoleInfo)checkSelf(l);
		LuaObject.pushValue(l,true);
		LuaObject.pushValue(l,self.act_v);
		// The two pushes, true and then act_v, are both returned to Lua by this count.
		return 2;
	}
	catch(System.Exception e) {
	return LuaObject.error(l,e);
	}
}
}
