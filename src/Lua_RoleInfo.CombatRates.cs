/*
 * Exposes integer combat fields of a RoleInfo object to Lua through pairs of static get_ and set_
 * callbacks, one pair per field. Each callback gets the raw Lua state pointer and takes the target
 * object from stack slot 1 through checkSelf. It reports results by pushing onto the Lua stack and
 * returning how many values it pushed. A getter pushes true and then the field value; a setter
 * reads an Int32 from slot 2, stores it and pushes true alone. Each callback catches any exception
 * and passes it to error, and none keeps state of its own.
 */
using System;
using SLua;
using LuaInterface;

public partial class Lua_RoleInfo : LuaObject {
	/// <summary>
	/// The attribute marks this static method as a native LuaCSFunction callback, which
	/// ahead-of-time compiled Mono builds need before a managed method can be marshalled to native
	/// Lua code. The same attribute precedes every accessor below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_act_v(IntPtr l) {
		// The try covers every step, including fetching the receiver and reading the argument, so
		// a bad receiver or argument ends in error(l,e) and no managed exception escapes into
		// native code.
		try {
			// Slot 1 holds the receiver. The cast throws InvalidCastException when the object
			// there is not a RoleInfo, and the catch below turns that into a Lua error.
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			// Slot 2 carries the value being assigned, read as an Int32. This read comes before
			// the assignment, so a failed read never reaches it and act_v keeps its old value.
			checkType(l,2,out v);
			// Example: with a role in slot 1 and 7 in slot 2, v is 7 and act_v becomes 7.
			self.act_v=v;
			// Setters push only the success flag, so the caller gets a single true and no echo of
			// the stored value.
			pushValue(l,true);
			// The count must match what was pushed. Lua returns the top n stack values, so a
			// larger count would also return values that sit below the flag, such as the
			// arguments.
			return 1;
		}
		catch(Exception e) {
			// The exception goes to error, and its return value is passed straight back as the
			// result count. Whatever error pushed is what the caller receives in place of the
			// success flag.
			return error(l,e);
		}
	}
	/// <summary>
	/// Getters read nothing beyond the receiver in slot 1. For example, with atktp holding 3, this
	/// pushes true and then 3, and returns 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atktp(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			// The flag is pushed before the value, so on success the first result is the flag and
			// the field value is the second.
			pushValue(l,true);
			pushValue(l,self.atktp);
			// Returning 2 exposes both pushed values. Returning 1 would keep only the topmost one,
			// the field value, and drop the flag.
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Like set_act_v, this stores any Int32 read from slot 2 in atktp, zero and negatives
	/// included. This wrapper applies no range check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atktp(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.atktp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Writing 120 through set_atk and then calling get_atk yields true and 120, because both
	/// callbacks address the same atk field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.atk=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_criatk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.criatk);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// No limits are applied here. A value such as -5 or Int32.MaxValue is stored as passed, so any
	/// range rule for criatk has to be kept outside this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_criatk(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.criatk=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_cridmg(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.cridmg);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Same contract as the other setters: the receiver is taken first, then the Int32 argument,
	/// then cridmg is assigned, and only after that is true pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_cridmg(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.cridmg=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dobrate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.dobrate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Nothing else touches the Lua stack between reading slot 2 and pushing the flag. A successful
	/// setter therefore adds exactly one value above its arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dobrate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.dobrate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// get_miss_rate and set_miss_rate both address miss_rate, so a value written by the setter is
	/// what the getter reads back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_miss_rate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.miss_rate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_miss_rate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.miss_rate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_matk_rate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.matk_rate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Only slots 1 and 2 are read. Any further arguments passed to set_matk_rate are ignored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_matk_rate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.matk_rate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mmiss_rate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mmiss_rate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mmiss_rate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.mmiss_rate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pkatkrate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pkatkrate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// pkatkrate is set in the same way, with a single Int32 taken from slot 2 and stored
	/// unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pkatkrate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.pkatkrate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pkmisrate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pkmisrate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pkmisrate(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.pkmisrate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sub_mdef(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.sub_mdef);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// An exception raised after the flag was pushed still ends in error, whose return count
	/// decides which top values the caller sees.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sub_mdef(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.sub_mdef=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_matk_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.matk_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The _mul and _add values are separate fields with separate accessor pairs. This wrapper
	/// assigns only matk_mul, so setting it to 2 does not alter matk_add here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_matk_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.matk_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_matk_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.matk_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_matk_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.matk_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The min and max fields are written independently. This code stores atk_min_add as 50 and
	/// atk_max_add as 10 without comparing them, so any ordering between them must be kept by the
	/// caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_min_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_min_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_min_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.atk_min_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_min_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_min_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_min_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.atk_min_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// atk_max_mul follows the same getter pattern: true first, then the field, and a count of 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_max_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_max_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_max_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.atk_max_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_max_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_max_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_max_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.atk_max_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_matk_rate_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.matk_rate_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// matk_rate_mul, mmiss_rate_mul, matk_rate_add and mmiss_rate_add each get their own pair
	/// below. Each setter assigns only its own field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_matk_rate_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.matk_rate_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mmiss_rate_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mmiss_rate_mul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mmiss_rate_mul(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.mmiss_rate_mul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_matk_rate_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.matk_rate_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_matk_rate_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.matk_rate_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mmiss_rate_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mmiss_rate_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mmiss_rate_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.mmiss_rate_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// atk_rate_add and miss_rate_add follow the same read and write contract as the rate fields
	/// above.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atk_rate_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atk_rate_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atk_rate_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.atk_rate_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_miss_rate_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.miss_rate_add);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_miss_rate_add(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.miss_rate_add=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// atkcdtm passes through as an Int32 with no unit conversion or scaling in this wrapper, so
	/// the caller must supply it in whatever units RoleInfo expects.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_atkcdtm(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.atkcdtm);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_atkcdtm(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.atkcdtm=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// att_pt is exposed with the same two-result getter and one-result setter as every other field
	/// here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_att_pt(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.att_pt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_att_pt(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.att_pt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// carr and carrlvl are written through separate setters, and this code changes only the field
	/// named by the callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_carr(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.carr);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_carr(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.carr=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_carrlvl(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.carrlvl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_carrlvl(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.carrlvl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// get_rev pushes true and rev. A failure anywhere in it is reported through error instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rev(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.rev);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rev(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.rev=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The last pair keeps the same contract: get_combpt yields true and the value, and set_combpt
	/// stores slot 2 and yields true alone.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_combpt(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.combpt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// A combpt of 0 is stored like any other value. No case in these setters treats zero or
	/// negative input specially.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_combpt(IntPtr l) {
		try {
			RoleInfo self=(RoleInfo)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.combpt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
