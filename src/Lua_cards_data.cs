/*
 * Binds cards_data for Lua under SLua. reg registers a constructor and three read-write instance
 * properties, funcpar, tp and btn_state. Each is backed by a getter that pushes true and then the
 * field, and a setter that converts stack index 2 and assigns it. Getters return 2 and setters
 * return 1, and any exception becomes a Lua error through error(l, e).
 */
using System;
using LuaInterface;
using UnityEngine;

public class Lua_cards_data : SLua.LuaObject {
    public Lua_cards_data() {
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l) {
        // The constructor never looks at the stack, so arguments passed from Lua are ignored and a
        // default cards_data is built on every call.
        try {
            cards_data o;
            o=new cards_data();
            pushValue(l,true);
            pushValue(l,o);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_funcpar(IntPtr l) {
        try {
            cards_data self=(cards_data)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.funcpar);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_funcpar(IntPtr l) {
        try {
            cards_data self=(cards_data)checkSelf(l);
            System.UInt32 v;
            // checkType converts index 2 to UInt32 while index 1 holds the instance read by
            // checkSelf; a failed conversion ends in the catch.
            checkType(l,2,out v);
            self.funcpar=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_tp(IntPtr l) {
        try {
            cards_data self=(cards_data)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.tp);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_tp(IntPtr l) {
        try {
            cards_data self=(cards_data)checkSelf(l);
            System.UInt32 v;
            checkType(l,2,out v);
            self.tp=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_btn_state(IntPtr l) {
        try {
            cards_data self=(cards_data)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.btn_state);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_btn_state(IntPtr l) {
        try {
            cards_data self=(cards_data)checkSelf(l);
            System.Int32 v;
            // btn_state is read as a signed Int32, unlike funcpar and tp, which are UInt32.
            checkType(l,2,out v);
            self.btn_state=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    static public void reg(IntPtr l) {
        getTypeTable(l,"cards_data");
        // The string given here is the name Lua uses, and it must match the getter/setter pair
        // passed with it, since nothing else links them.
        addMember(l,"funcpar",get_funcpar,set_funcpar,true);
        addMember(l,"tp",get_tp,set_tp,true);
        addMember(l,"btn_state",get_btn_state,set_btn_state,true);
        createTypeMetatable(l,constructor, typeof(cards_data));
    }
}
