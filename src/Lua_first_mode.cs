/*
 * Binds first_mode for Lua under SLua, turning twelve first_mode members into read-write instance
 * properties in reg, plus a constructor. Every getter casts index 1 to first_mode, pushes true and
 * the member, and returns 2. Every setter converts index 2 to the member's own type (UInt32,
 * Boolean or String), assigns it, pushes true and returns 1. Exceptions from the cast, the
 * conversion or the member access are caught and handed back to Lua through error(l, e). Counts
 * have both a number member and a string member, and each binding writes only the one it names.
 */
using UnityEngine;
using System;
using LuaInterface;
using System.Security;

public class Lua_first_mode : SLua.LuaObject {
    public Lua_first_mode() {
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l) {
        // No argument is read, so a call with extra arguments still builds a default first_mode.
        try {
            first_mode o;
            o=new first_mode();
            pushValue(l,true);
            pushValue(l,o);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_tid(IntPtr l) {
        try {
            // checkSelf takes index 1; if that value is not a first_mode the cast throws, and the
            // catch reports it to Lua instead of returning a value.
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.tid);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_tid(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.UInt32 v;
            // tid arrives as UInt32 through checkType, and a failed conversion ends in the catch
            // below.
            checkType(l,2,out v);
            self.tid=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_selfgot(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.selfgot);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_selfgot(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.Boolean v;
            checkType(l,2,out v);
            // selfgot takes index 2 converted by checkType to System.Boolean.
            self.selfgot=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_left_cnt(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            // The raw UInt32 is pushed; how it shows up as a Lua number is left to pushValue.
            pushValue(l,self.left_cnt);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_left_cnt(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.UInt32 v;
            checkType(l,2,out v);
            // Sets only left_cnt; left_cnt_str is a separate member that this setter does not
            // update.
            self.left_cnt=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_mon_cnt(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.mon_cnt);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_mon_cnt(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.UInt32 v;
            checkType(l,2,out v);
            // Likewise mon_cnt is written alone, and mon_cnt_str keeps whatever it held.
            self.mon_cnt=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_canGet(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.canGet);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_canGet(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.Boolean v;
            checkType(l,2,out v);
            // canGet and isCanGet are two distinct members with their own setters here; writing
            // one through this binding does not touch the other.
            self.canGet=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_actid(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.actid);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_actid(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.UInt32 v;
            checkType(l,2,out v);
            // actid, awdid and rnk all take a UInt32 from index 2 in the same way as tid.
            self.actid=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_awdid(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.awdid);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_awdid(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.UInt32 v;
            checkType(l,2,out v);
            self.awdid=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_rnk(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.rnk);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_rnk(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.UInt32 v;
            checkType(l,2,out v);
            self.rnk=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_isCanGet(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.isCanGet);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_isCanGet(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.Boolean v;
            checkType(l,2,out v);
            self.isCanGet=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_isFin(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.isFin);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_isFin(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.Boolean v;
            checkType(l,2,out v);
            // isFin is assigned directly from index 2; nothing here checks it against canGet or
            // isCanGet.
            self.isFin=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_left_cnt_str(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.left_cnt_str);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_left_cnt_str(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.String v;
            checkType(l,2,out v);
            // left_cnt_str takes a Lua string at index 2 and stores it as given, with no parsing
            // into left_cnt.
            self.left_cnt_str=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_mon_cnt_str(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.mon_cnt_str);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_mon_cnt_str(IntPtr l) {
        try {
            first_mode self=(first_mode)checkSelf(l);
            System.String v;
            checkType(l,2,out v);
            // Same for mon_cnt_str: the new string replaces the old one, and mon_cnt stays
            // unchanged.
            self.mon_cnt_str=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    static public void reg(IntPtr l) {
        // Opens the first_mode type table; the twelve addMember calls fill it before
        // createTypeMetatable binds it to the C# type, so new members belong between these calls.
        getTypeTable(l,"first_mode");
        // Each line pairs a Lua-visible name with its getter and setter, and the trailing true
        // marks it as an instance property.
        addMember(l,"tid",get_tid,set_tid,true);
        addMember(l,"selfgot",get_selfgot,set_selfgot,true);
        addMember(l,"left_cnt",get_left_cnt,set_left_cnt,true);
        addMember(l,"mon_cnt",get_mon_cnt,set_mon_cnt,true);
        addMember(l,"canGet",get_canGet,set_canGet,true);
        addMember(l,"actid",get_actid,set_actid,true);
        addMember(l,"awdid",get_awdid,set_awdid,true);
        addMember(l,"rnk",get_rnk,set_rnk,true);
        addMember(l,"isCanGet",get_isCanGet,set_isCanGet,true);
        addMember(l,"isFin",get_isFin,set_isFin,true);
        addMember(l,"left_cnt_str",get_left_cnt_str,set_left_cnt_str,true);
        addMember(l,"mon_cnt_str",get_mon_cnt_str,set_mon_cnt_str,true);
        // Comes last, after all properties, and binds constructor as the way Lua creates
        // first_mode values.
        createTypeMetatable(l,constructor, typeof(first_mode));
    }
}
