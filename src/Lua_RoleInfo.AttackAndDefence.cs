/*
 * Exposes a set of RoleInfo attack, defence, HP and profile fields to Lua scripts as property
 * accessors. Each get_ function reads one field from the RoleInfo passed as the call's first Lua
 * argument, and each set_ function writes the second Lua argument into that field. Every function
 * here uses one stack protocol: it pushes a boolean true to mark success, and getters then push
 * the field value. The returned integer tells Lua how many values were pushed. Any exception, such
 * as a failed cast or argument conversion, is caught and passed to error, which reports it to Lua.
 * No state is kept between calls; each call works only on the object it receives.
 */
using System;
using SLua;
using System.Collections.Generic;
using LuaInterface;
public partial class Lua_RoleInfo : LuaObject {
	/// <summary>
	/// MonoPInvokeCallback marks this static method so it can be handed to native Lua code as a
	/// LuaCSFunction, which ahead-of-time compiled Mono and IL2CPP builds need for
	/// native-to-managed callbacks; every accessor below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_extra_add_all_atk_val(IntPtr l) {
		try {
			// checkSelf fetches the receiver object, and the explicit cast throws
			// InvalidCastException if it is not a RoleInfo, which lands in the catch block instead
			// of crashing the native caller.
			RoleInfo self=(RoleInfo)checkSelf(l);
			// The success flag goes on the stack before the value, so a Lua caller receives two
			// results in that order, and the return count of 2 must match the number of pushes
			// exactly.
			pushValue(l,true);
			pushValue(l,self.extra_add_all_atk_val);
			return 2;
		}
		catch(Exception e) {
			// error turns the caught exception into a Lua-side error, and its return value is used
			// as this function's result count, so the catch block must return it rather than a
			// fixed number.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_extra_add_all_atk_val(IntPtr l) {
		try {
			// Setters fetch and cast the receiver before reading the new value, so a wrong
			// receiver type fails before any conversion is attempted.
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			// Index 2 holds the new value because index 1 holds the receiver. If checkType cannot
			// convert the argument and throws, control jumps to catch before the assignment, so
			// the field keeps its old value.
			checkType(l,2,out v);
			self.extra_add_all_atk_val=v;
			// Setters push only the success flag, so the return count is 1 rather than 2; changing
			// either the pushes or the count without the other would desynchronise the Lua stack.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			// The catch block in every setter matches the getters: the exception is reported
			// through error and nothing is assigned.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_direct_sub_def(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			// direct_sub_def is read at call time with no caching, so Lua always sees the value
			// most recently written by either C# or a setter.
			pushValue(l,self.direct_sub_def);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_direct_sub_def(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			// For example, a Lua statement setting direct_sub_def to 15 leaves stack slot 2
			// holding 15; checkType puts 15 in v, this line stores it, and Lua receives a single
			// true.
			self.direct_sub_def=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_direct_add_all_atk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.direct_add_all_atk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_direct_add_all_atk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			self.direct_add_all_atk=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mexatk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mexatk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mexatk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			// The field is uint, so the local passed to checkType is declared uint; if the field's
			// type changes, this local type must change with it or the assignment will not
			// compile.
			self.mexatk=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mexper_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mexper_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mexper_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			self.mexper_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_direct_sub_all_atk_bak(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.direct_sub_all_atk_bak);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_direct_sub_all_atk_bak(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			self.direct_sub_all_atk_bak=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_direct_sub_atker_atk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			// Like the other getters, this pushes the field directly after the true flag;
			// pushValue picks its overload from the field's static type, here uint.
			pushValue(l,self.direct_sub_atker_atk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_direct_sub_atker_atk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			self.direct_sub_atker_atk=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_matk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.matk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_matk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			// matk is written with no range or consistency check against other attack fields;
			// whatever checkType produces is stored as is.
			self.matk=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mdef(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			// Worked example: if mdef is 40, a Lua read leaves true and 40 on the stack and
			// returns 2, and the Lua side sees the value 40 as the property result.
			pushValue(l,self.mdef);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mdef(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			self.mdef=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_phoneverify(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.phoneverify);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_phoneverify(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			uint v;
			checkType(l,2,out v);
			// phoneverify uses the same uint pattern as the combat fields above it, so setting it
			// from Lua follows identical conversion and error rules.
			self.phoneverify=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_lvlsideid(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.lvlsideid);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_lvlsideid(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			// From lvlsideid onward the bound fields are int rather than uint, so the out
			// parameter is declared int; checkType is resolved by that declared type.
			int v;
			checkType(l,2,out v);
			self.lvlsideid=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_face(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.face);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_face(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// face is stored as an int just like lvlsideid, with no validation beyond the
			// conversion done by checkType.
			self.face=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_achs(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			// achs is a List of uint, and the getter passes the list field itself to pushValue,
			// using the same two-value protocol as the scalar getters.
			pushValue(l,self.achs);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_achs(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			// The local has the full generic type so that checkType resolves to its List overload
			// for slot 2.
			System.Collections.Generic.List<uint> v;
			checkType(l,2,out v);
			// The whole list reference in achs is replaced by whatever checkType produced;
			// existing entries are not merged with the new ones.
			self.achs=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_add_atker_atk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.add_atker_atk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_add_atker_atk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// add_atker_atk is an int field, so this setter uses an int local even though the
			// similarly named direct_sub_atker_atk above uses uint.
			self.add_atker_atk=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_add_def(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.add_def);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_add_def(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.add_def=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// atk_add is stored as passed; this binding performs no clamping or recalculation of
			// derived attack values.
			self.atk_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_max(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_max);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_max(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// atk_max and atk_min are set by separate calls with no check that min stays at or
			// below max, so Lua code that sets both controls their consistency.
			self.atk_max=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_min(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_min);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_min(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.atk_min=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// atk_mul is an int, so checkType converts the Lua number to an int before it is
			// stored here.
			self.atk_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_rate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_rate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_rate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.atk_rate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_rate_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_rate_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_rate_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// atk_rate_mul is set on its own, and nothing in this binding recomputes atk_rate or
			// any other field when it changes.
			self.atk_rate_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_def(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.def);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_def(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// def takes an int here while mdef above takes a uint, so each setter's local must
			// follow its own field's declared type.
			self.def=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_def_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.def_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_def_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.def_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_def_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.def_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_def_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// def_mul, like the other _mul fields here, is stored directly from the converted Lua
			// argument.
			self.def_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_exatk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.exatk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_exatk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// exatk is a plain int assignment; the uint mexatk earlier in this class is a separate
			// field with its own accessors.
			self.exatk=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_exdmg(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.exdmg);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_exdmg(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.exdmg=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_exper_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.exper_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_exper_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// exper_add is int, while the similarly named mexper_add above is uint, so the two
			// setters convert their arguments to different types.
			self.exper_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_hp_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.hp_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_hp_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// hp_add and hp_mul are independent fields; setting one from Lua leaves the other
			// unchanged.
			self.hp_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_hp_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.hp_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_hp_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.hp_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_matk_max(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			// matk_max is exposed for reading with the same success-flag-then-value protocol,
			// returning 2 on success and the result of error if the receiver is not a RoleInfo.
			pushValue(l,self.matk_max);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
