/*
 * Exposes fields of a RoleInfo object to Lua scripts as paired get_ and set_ callbacks, each a
 * static function that Lua calls through a native pointer with the Lua state l. Every callback
 * takes the RoleInfo from stack slot 1 via checkSelf. A getter pushes true followed by the field's
 * value and reports two results, while a setter reads the new value from slot 2, stores it, and
 * reports one result, the true flag. An exception thrown inside, such as from a failed cast of the
 * self object, goes to error, whose return value is passed back as the result count. The callbacks
 * share no state beyond the RoleInfo instance they are handed, so they can be called in any order.
 */
using System;
using LuaInterface;
using SLua;

public partial class Lua_RoleInfo : LuaObject
{
    /// <summary>
    /// The attribute lets native Lua code call this static method through a function pointer, which
    /// ahead-of-time compiled platforms require. The int(IntPtr) signature must match
    /// LuaCSFunction, and the returned int is how many values the function left on the Lua stack
    /// for its caller.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_tcyb_lott_cost(IntPtr l)
    {
        // Declared outside the try so that both the success path and the catch assign it, and the
        // method leaves through a single return.
        int result;
        try
        {
            // checkSelf reads the object at stack slot 1, the one on which Lua looked up the
            // field. The cast throws InvalidCastException if that object is not a RoleInfo, and
            // the catch below turns that into a Lua error rather than letting the exception leave
            // the callback.
            RoleInfo rs = (RoleInfo)checkSelf(l);
            // True goes on first as a success flag, and the field value sits after it.
            pushValue(l, true);
            // The field is read inside this call, after the flag is already on the stack, and
            // pushValue picks its overload from the field's static type.
            pushValue(l, rs.tcyb_lott_cost);
            // Two values were pushed, the flag and the field. For example, with tcyb_lott_cost
            // holding 30, the stack gains true and then 30, and the method returns 2.
            result = 2;
        }
        catch (Exception e)
        {
            // error receives the state and the exception, and whatever count it returns is what
            // the Lua side gets in place of the normal result.
            result = error(l, e);
        }
        // The one exit for both paths, so the count always comes from either the try block or
        // error.
        return result;
    }

    /// <summary>
    /// Setter counterpart: the object is in slot 1 and the new value is read from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_tcyb_lott_cost(IntPtr l)
    {
        int result;
        try
        {
            // Same self lookup as the getter, so a self that is not a RoleInfo fails here before
            // slot 2 is read.
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint tcyb_lott_cost;
            // checkType converts slot 2 into a uint through its out parameter. Only after this
            // returns is anything written.
            checkType(l, 2, out tcyb_lott_cost);
            // The store comes after a successful read of slot 2, so a conversion that fails leaves
            // tcyb_lott_cost as it was.
            rs.tcyb_lott_cost = tcyb_lott_cost;
            // The flag is pushed only after the store, so it is on the stack only when the write
            // happened, and a failure never leaves a stray true ahead of error's output.
            pushValue(l, true);
            // Only the flag counts as a result; for example, assigning 45 stores 45 and returns 1
            // with true as the single value.
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads room with the flag-then-value layout; if room holds 7, Lua receives true then 7 and
    /// the count is 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_room(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.room);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes room from a uint taken from slot 2, and the returned 1 covers only the true flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_room(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint room;
            checkType(l, 2, out room);
            rs.room = room;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads uid. The value after the flag is what the field holds, passed through pushValue's
    /// overload for the field's type.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_uid(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.uid);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Takes uid as a uint from slot 2 and overwrites the field. Calling it twice with the same
    /// value simply stores that value again.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_uid(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint uid;
            checkType(l, 2, out uid);
            rs.uid = uid;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads gold. Its setter below reads a long rather than a uint, unlike most setters here.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_gold(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.gold);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// gold is read as a signed long, so a negative amount can be stored; for example, assigning
    /// -250 stores -250 and returns 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_gold(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            long gold;
            // The long overload of checkType is chosen by the type of the out variable, and that
            // type sets the range accepted here.
            checkType(l, 2, out gold);
            rs.gold = gold;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads yb with the same two-value layout as gold.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_yb(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.yb);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// yb also comes in as a long, one of three setters in this file, with gold and bndyb, that use
    /// that type.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_yb(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            long yb;
            checkType(l, 2, out yb);
            rs.yb = yb;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads ybpt. Unlike yb, its setter takes a uint.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_ybpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.ybpt);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Stores ybpt from a uint in slot 2. A negative number cannot be held in the uint local,
    /// unlike with the long setters above.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_ybpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint ybpt;
            checkType(l, 2, out ybpt);
            rs.ybpt = ybpt;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads bndyb with the flag first and the field second.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_bndyb(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.bndyb);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// bndyb is the third setter read as a long; assigning 1200 stores 1200 and returns 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_bndyb(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            long bndyb;
            checkType(l, 2, out bndyb);
            rs.bndyb = bndyb;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads batpt and returns 2 on success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_batpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.batpt);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes batpt from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_batpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint batpt;
            checkType(l, 2, out batpt);
            rs.batpt = batpt;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads nobpt; with nobpt at 0 the result is true followed by 0, so a zero field still counts
    /// as a success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_nobpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.nobpt);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes nobpt from a uint in slot 2, and the flag is pushed only after the store.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_nobpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint nobpt;
            checkType(l, 2, out nobpt);
            rs.nobpt = nobpt;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads fhpt. Its setter takes a signed int, not a uint.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_fhpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.fhpt);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// fhpt is read as an int, which can hold negatives such as -3 but is narrower than the long
    /// setters.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_fhpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            int fhpt;
            checkType(l, 2, out fhpt);
            rs.fhpt = fhpt;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads congcnt with the same two-value layout.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_congcnt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.congcnt);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes congcnt from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_congcnt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint congcnt;
            checkType(l, 2, out congcnt);
            rs.congcnt = congcnt;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads congexp and returns 2 on success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_congexp(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.congexp);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes congexp from a uint; assigning 500 stores 500 and returns 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_congexp(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint congexp;
            checkType(l, 2, out congexp);
            rs.congexp = congexp;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// This is the getter for the field named cexp_get. The get_ prefix is added to that whole
    /// name, so this is not a getter of a getter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_cexp_get(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.cexp_get);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes the field cexp_get from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_cexp_get(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint cexp_get;
            checkType(l, 2, out cexp_get);
            rs.cexp_get = cexp_get;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads exp. If exp holds 1000, Lua receives true then 1000.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_exp(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.exp);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes exp from a uint in slot 2. The field is stored as given, and nothing else on the role
    /// is recalculated in this method.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_exp(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint exp;
            checkType(l, 2, out exp);
            rs.exp = exp;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads resetlvl with the flag first.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_resetlvl(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.resetlvl);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes resetlvl from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_resetlvl(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint resetlvl;
            checkType(l, 2, out resetlvl);
            rs.resetlvl = resetlvl;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads meriv and returns 2 on success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_meriv(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.meriv);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes meriv from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_meriv(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint meriv;
            checkType(l, 2, out meriv);
            rs.meriv = meriv;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads skilv with the two-value layout.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_skilv(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.skilv);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes skilv from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_skilv(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint skilv;
            checkType(l, 2, out skilv);
            rs.skilv = skilv;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads noblv and returns 2 on success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_noblv(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.noblv);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes noblv from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_noblv(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint noblv;
            checkType(l, 2, out noblv);
            rs.noblv = noblv;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads nobshow. A false field yields true followed by false: the first value is the success
    /// flag and the second is the field, so the two must not be confused.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_nobshow(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.nobshow);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// The only setter in this file that reads a bool.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_nobshow(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            bool nobshow;
            // The bool overload of checkType fills nobshow from slot 2.
            checkType(l, 2, out nobshow);
            rs.nobshow = nobshow;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads pet_breeder_lvl with the flag first.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_pet_breeder_lvl(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.pet_breeder_lvl);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes pet_breeder_lvl from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_pet_breeder_lvl(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint pet_breeder_lvl;
            checkType(l, 2, out pet_breeder_lvl);
            rs.pet_breeder_lvl = pet_breeder_lvl;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads pet_breeder_pt. Its setter takes a signed int.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_pet_breeder_pt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.pet_breeder_pt);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// pet_breeder_pt is read as an int, so negatives such as -10 can be stored.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_pet_breeder_pt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            int pet_breeder_pt;
            checkType(l, 2, out pet_breeder_pt);
            rs.pet_breeder_pt = pet_breeder_pt;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads achpt and returns 2 on success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_achpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.achpt);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes achpt from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_achpt(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint achpt;
            checkType(l, 2, out achpt);
            rs.achpt = achpt;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads pk_v; if pk_v holds -2, Lua receives true then -2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_pk_v(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.pk_v);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// pk_v is one of three setters in this file, with fhpt and pet_breeder_pt, that read a signed
    /// int.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_pk_v(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            int pk_v;
            checkType(l, 2, out pk_v);
            rs.pk_v = pk_v;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads rednm with the flag first.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_rednm(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.rednm);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes rednm from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_rednm(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint rednm;
            checkType(l, 2, out rednm);
            rs.rednm = rednm;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads adult and returns 2 on success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_adult(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.adult);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// adult is read as a uint, not a bool, so any non-negative number can be stored.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_adult(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint adult;
            checkType(l, 2, out adult);
            rs.adult = adult;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads freelot with the two-value layout.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_freelot(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.freelot);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes freelot from a uint; assigning 3 stores 3 and returns 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_freelot(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint freelot;
            checkType(l, 2, out freelot);
            rs.freelot = freelot;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads gm and returns 2 on success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_gm(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.gm);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes gm from a uint in slot 2. The value is stored as given, with no range check here.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_gm(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint gm;
            checkType(l, 2, out gm);
            rs.gm = gm;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads platid with the flag first.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_platid(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.platid);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes platid from a uint in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_platid(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint platid;
            checkType(l, 2, out platid);
            rs.platid = platid;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads guid_gm with the two-value layout.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_guid_gm(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.guid_gm);
            result = 2;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Writes guid_gm from a uint; the store happens before the flag is pushed, as in every setter
    /// here.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_guid_gm(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            uint guid_gm;
            checkType(l, 2, out guid_gm);
            rs.guid_gm = guid_gm;
            pushValue(l, true);
            result = 1;
        }
        catch (Exception e)
        {
            result = error(l, e);
        }
        return result;
    }

    /// <summary>
    /// Reads line in the same way; with line holding 4, Lua receives true then 4, and the method
    /// returns 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_line(IntPtr l)
    {
        int result;
        try
        {
            RoleInfo rs = (RoleInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, rs.line);
            result = 2;
        }
        catch (Exception e)
        {
            // As in the other callbacks, error's count replaces the 2 when the lookup or the read
            // throws.
            result = error(l, e);
        }
        return result;
    }
}
