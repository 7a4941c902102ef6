public partial class Lua_RoleInfo : SLua.LuaObject {
	/// <summary>
	/// Lua getter for wingbpt. The attribute registers the static method as a native callback, so
	/// the Lua runtime can call it directly. Slot 1 on the Lua stack holds the RoleInfo the
	/// property is read from.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_wingbpt(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			// checkSelf reads slot 1. If that slot is not a usable RoleInfo, the cast or the call
			// throws, and control goes to the catch before anything is pushed.
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			// The leading true is a status flag. Lua gets two results: the flag, then the field
			// value. For example, if wingbpt is 5, the caller receives true, 5.
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.wingbpt);
			// Two matches the two values pushed above. If the count were lower, Lua would drop the
			// field value and keep only the flag.
			ret=2;
		}
		catch(System.Exception e) {
			// Any exception, whether from checkSelf, the cast or pushValue, is handed to SLua's
			// error helper. Its return value becomes the result count, so no exception crosses
			// back into native Lua code.
			ret = SLua.LuaObject.error(l,e);
		}
		// ret is declared outside the try and is set on both paths, so this single return serves
		// success and failure alike.
		return ret;
	}
	/// <summary>
	/// Lua setter for wingbpt. Slot 1 is the target object and slot 2 is the new value, which is
	/// why checkType reads index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_wingbpt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			// The out parameter's type, int here, picks the checkType overload that converts the
			// Lua argument. If the conversion throws, the assignment below is skipped and wingbpt
			// keeps its old value.
			SLua.LuaObject.checkType(l,2,out v);
			o.wingbpt=v;
			// A setter returns only the status flag, so ret is 1, unlike the getter's 2. For
			// example, calling it with an object and 7 stores 7 and yields true.
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			// A failure here, from a bad self or a bad argument, is reported through the same
			// error path as in the getters.
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for mntbpt. It follows the same order as get_wingbpt: check self, push true, push the
	/// field, return 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_mntbpt(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.mntbpt);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_mntbpt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			// The write happens only after both checks have passed, so a failing call never leaves
			// a half-applied change.
			o.mntbpt=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for meribpt, using the same two-result convention (flag, value) as the other getters
	/// in this class.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_meribpt(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.meribpt);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_meribpt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.meribpt=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for petbpt. Lua gets true followed by the current int value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_petbpt(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.petbpt);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_petbpt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.petbpt=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for eqp_cloak_bpt. The pattern is unchanged: it gives back the flag and the field,
	/// two values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_eqp_cloak_bpt(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.eqp_cloak_bpt);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_eqp_cloak_bpt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.eqp_cloak_bpt=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for tol_tm. pushValue picks its overload from the static type of o.tol_tm.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tol_tm(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.tol_tm);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_tol_tm(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.tol_tm=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for agry. Lua gets true followed by the current value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_agry(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.agry);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_agry(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.agry=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for prepo. The pushValue overload is chosen by the field's type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_prepo(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.prepo);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_prepo(System.IntPtr l) {
		RoleInfo o;
		// v is a bool here, so checkType uses its boolean overload for slot 2, unlike the int
		// setters around it.
		bool v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			// The converted bool is stored directly. A Lua call passing true for the value sets
			// prepo to true and returns true.
			o.prepo=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for clang, returning the flag and the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_clang(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.clang);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_clang(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.clang=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for respawn_tms. It produces two results like every getter in this class.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_respawn_tms(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.respawn_tms);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_respawn_tms(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.respawn_tms=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for clana, returning the flag and the value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_clana(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.clana);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_clana(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.clana=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for cur_clang. Lua receives true and then the field value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_cur_clang(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.cur_clang);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_cur_clang(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.cur_clang=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for pk_state. The field is pushed with the pushValue overload that matches its type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_pk_state(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.pk_state);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_pk_state(System.IntPtr l) {
		RoleInfo o;
		// v is declared uint, so checkType uses its unsigned overload, and the value must convert
		// to uint before pk_state is written.
		uint v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			// The assignment runs only when that conversion succeeded. Otherwise the catch reports
			// the error and pk_state is left as it was.
			o.pk_state=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for cur_clanagld, returning two values, the flag and the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_cur_clanagld(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.cur_clanagld);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_cur_clanagld(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.cur_clanagld=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for cur_clanayb. The push order is the flag first, then the value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_cur_clanayb(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.cur_clanayb);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_cur_clanayb(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.cur_clanayb=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for clan_pt. Lua receives true and the current value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_clan_pt(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.clan_pt);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_clan_pt(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.clan_pt=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for LevelChanged. Its value is pushed after the true flag, so a Lua caller must take
	/// the second result to read the field itself.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LevelChanged(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.LevelChanged);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_LevelChanged(System.IntPtr l) {
		RoleInfo o;
		// LevelChanged is set through the bool overload, like prepo. Slot 2 is converted to a
		// boolean before it is stored.
		bool v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.LevelChanged=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for map_id. It pushes the field after the status flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_map_id(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.map_id);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_map_id(System.IntPtr l) {
		RoleInfo o;
		// map_id is set through a uint, so slot 2 goes through the unsigned overload of checkType.
		uint v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.map_id=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for clothing. It returns true and the value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_clothing(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.clothing);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_clothing(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.clothing=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for foot, with the same two-result layout as the other getters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_foot(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.foot);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_foot(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.foot=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for glove. Lua receives true and the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_glove(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.glove);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_glove(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.glove=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for trousers, returning the flag and the value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_trousers(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.trousers);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_trousers(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.trousers=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for hair. It pushes the field after true.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_hair(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.hair);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_hair(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.hair=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for defaultSkillID, returning two values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_defaultSkillID(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.defaultSkillID);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_defaultSkillID(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.defaultSkillID=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for tribe. pushValue is called with the field's string type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tribe(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.tribe);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_tribe(System.IntPtr l) {
		RoleInfo o;
		// v is a string, so checkType uses its string overload for slot 2.
		string v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			// The string obtained from checkType is assigned to tribe unchanged. This setter
			// applies no length or content check.
			o.tribe=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for tribeId. Lua receives true and the value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tribeId(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.tribeId);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_tribeId(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.tribeId=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for tribeJob, returning the flag and the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tribeJob(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.tribeJob);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_tribeJob(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.tribeJob=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for tribeLevel. It pushes true and then the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tribeLevel(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.tribeLevel);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_tribeLevel(System.IntPtr l) {
		RoleInfo o;
		int v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			o.tribeLevel=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for pkValue. It pushes the field using the overload chosen by its type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_pkValue(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.pkValue);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_pkValue(System.IntPtr l) {
		RoleInfo o;
		// v is a short, so checkType uses its short overload. The Lua number in slot 2 is read as
		// a 16-bit value before it is stored.
		short v;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.checkType(l,2,out v);
			// The assignment happens only when that read succeeded. Otherwise the catch reports
			// the error and pkValue keeps its previous value.
			o.pkValue=v;
			SLua.LuaObject.pushValue(l,true);
			ret=1;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
	/// <summary>
	/// Getter for state. It checks self, pushes true and then o.state, and returns 2, or routes any
	/// exception to the error helper as the other getters do.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_state(System.IntPtr l) {
		RoleInfo o;
		int ret;
		try {
			o=(RoleInfo)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o.state);
			ret=2;
		}
		catch(System.Exception e) {
			ret = SLua.LuaObject.error(l,e);
		}
		return ret;
	}
}
