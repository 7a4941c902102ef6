public partial class Lua_RoleInfo : SLua.LuaObject {
	/// <summary>
	/// The MonoPInvokeCallback attribute lets this static method be handed to native Lua as a
	/// LuaCSFunction callback, which ahead-of-time compiled Mono runtimes need for
	/// native-to-managed calls. Every setter below works the same way. Lua calls it with the
	/// RoleInfo instance in stack slot 1 and the new value in slot 2. The int it returns is the
	/// number of values it left on the Lua stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_line(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			// checkSelf reads the instance from the first stack slot. The cast to RoleInfo throws
			// InvalidCastException if another object type was passed, and the catch below turns
			// that into a Lua error instead of letting it escape the callback.
			o=(RoleInfo)checkSelf(l);
			// Argument 2 is read as a uint to match the field. If checkType throws, control jumps
			// to the catch before the assignment, so line keeps its previous value.
			checkType(l,2,out v);
			o.line=v;
			// The single true pushed here is the only value a successful set returns, so result is
			// 1 to match it. The push and the count must change together.
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e){
			// error(l,e) reports the exception to Lua, and its return value becomes this
			// callback's result. Failure and success therefore share the single return at the end.
			result=error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Getters return two values: a true status flag followed by the field's current value,
	/// matching the count of 2 set below. A getter takes no argument beyond the instance in slot 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_in_pczone(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			// The flag must be pushed before the value. Values come back to Lua in push order, so
			// swapping these two lines would put the field value where callers expect the flag.
			pushValue(l,true);
			pushValue(l,o.in_pczone);
			// Two values were pushed, so 2 is returned. If a push is added or removed, this count
			// has to follow.
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_in_pczone(System.IntPtr l) {
		RoleInfo o;
		bool v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.in_pczone=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_vip(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.vip);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_vip(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.vip=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_pvip(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.pvip);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	/// <summary>
	/// set_pvip, set_ypvip, set_platvip, set_platyvip and set_supervip all have this exact shape.
	/// Each writes a single uint field of the instance, so setting one leaves the other fields
	/// unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_pvip(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.pvip=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ypvip(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.ypvip);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ypvip(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.ypvip=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_platvip(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.platvip);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_platvip(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.platvip=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_platyvip(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.platyvip);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_platyvip(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.platyvip=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_supervip(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.supervip);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_supervip(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.supervip=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Pushes a string field. The getter does no null check, so whatever reference the field holds,
	/// including null, is passed straight to pushValue.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_pf(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.pf);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Argument 2 goes through the string overload of checkType. The result is stored as-is; this
	/// method checks neither its length nor its content.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_pf(System.IntPtr l) {
		RoleInfo o;
		string v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.pf=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Pushes the List&lt;msg_pvipinfo&gt; field as one value after the flag. No per-element
	/// conversion happens in this method, so Lua receives whatever pushValue produces for a List
	/// reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_pvipinfo(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.pvipinfo);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_pvipinfo(System.IntPtr l) {
		RoleInfo o;
		System.Collections.Generic.List<msg_pvipinfo> v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType<System.Collections.Generic.List<msg_pvipinfo>>(l,2,out v);
			o.pvipinfo=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_prizelvl(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.prizelvl);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_prizelvl(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.prizelvl=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_crttm(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.crttm);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_crttm(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.crttm=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_mlmisid(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.mlmisid);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_mlmisid(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.mlmisid=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_mline_awd(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.mline_awd);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_mline_awd(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.mline_awd=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_carrchief(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.carrchief);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_carrchief(System.IntPtr l) {
		RoleInfo o;
		bool v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.carrchief=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fjoin(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.fjoin);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fjoin(System.IntPtr l) {
		RoleInfo o;
		bool v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.fjoin=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_free_frgcnt(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.free_frgcnt);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_free_frgcnt(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.free_frgcnt=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_resetlvl_cnt(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.resetlvl_cnt);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_resetlvl_cnt(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.resetlvl_cnt=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_worldlvl(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.worldlvl);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_worldlvl(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.worldlvl=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_marryid(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.marryid);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_marryid(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.marryid=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_soulpt(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.soulpt);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_soulpt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.soulpt=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_shoppt(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.shoppt);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_shoppt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.shoppt=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_lotexpt(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.lotexpt);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_lotexpt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.lotexpt=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_hexp(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.hexp);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_hexp(System.IntPtr l) {
		RoleInfo o;
		int v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.hexp=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_total_cost_yb(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.total_cost_yb);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_total_cost_yb(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.total_cost_yb=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_cdol_tm(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.cdol_tm);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_cdol_tm(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.cdol_tm=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_vip_grow_val(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.vip_grow_val);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_vip_grow_val(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.vip_grow_val=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__clanid(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o._clanid);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__clanid(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o._clanid=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_cltechcnt(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.cltechcnt);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_cltechcnt(System.IntPtr l) {
		RoleInfo o;
		uint v;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			checkType(l,2,out v);
			o.cltechcnt=v;
			pushValue(l,true);
			result=1;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_cltecdtm(System.IntPtr l) {
		RoleInfo o;
		int result;
		try {
			o=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,o.cltecdtm);
			result=2;
		}
		catch(System.Exception e) {
			result=error(l,e);
		}
		return result;
	}
}
