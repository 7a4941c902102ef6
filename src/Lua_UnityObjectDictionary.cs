/*
 * Exposes UnityObjectDictionary to Lua through SLua. reg builds a type table named
 * UnityObjectDictionary, adds each wrapper below as a method or as the keys/values property, and
 * attaches constructor as the way Lua creates instances. Each wrapper is a static callback that
 * receives the Lua state, reads the target with checkSelf from stack index 1 and its arguments
 * from index 2 onward, and calls the matching C# member. It then pushes true followed by any
 * result and returns how many values it pushed. Exceptions are caught inside every wrapper and
 * handed back to Lua through error(l, e).
 */
using UnityEngine;
using System;
using LuaInterface;

public class Lua_UnityObjectDictionary : SLua.LuaObject {
    public Lua_UnityObjectDictionary() {
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l) {
        try {
            // argc counts every value on the stack, including the one at index 1 that the
            // constructor was called on. So 1 means no user arguments and 3 means two; 2 or 4 or
            // more fall through to the "New object failed." error.
            int argc = LuaDLL.lua_gettop(l);
            UnityObjectDictionary o;
            if (argc == 1) {
                o = new UnityObjectDictionary();
                // Returns 2: the success flag true, then the new object as the value Lua receives.
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (argc == 3) {
                System.String a1;
                // Index 2 is the first user argument because index 1 is already taken; a1 is the
                // key string, and a2, read at index 3, is the Unity object passed with it.
                checkType(l, 2, out a1);
                UnityEngine.Object a2;
                checkType<UnityEngine.Object>(l, 3, out a2);
                o = new UnityObjectDictionary(a1, a2);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            return error(l, "New object failed.");
        }
        catch (Exception e) {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int AddWhithoutException(IntPtr l) {
        try {
            // checkSelf reads index 1, and the cast throws if that value is not a
            // UnityObjectDictionary; the catch turns that into a Lua error instead of a result.
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            UnityEngine.Object a2;
            checkType<UnityEngine.Object>(l,3,out a2);
            // Only true comes back to Lua, so the call reports nothing beyond not having thrown.
            self.AddWhithoutException(a1,a2);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int Add(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            UnityEngine.Object a2;
            checkType<UnityEngine.Object>(l,3,out a2);
            // Unlike the wrapper above, which calls AddWhithoutException, this calls Add; an
            // exception from Add reaches the catch and becomes a Lua error rather than a return
            // value.
            self.Add(a1,a2);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int Remove(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            // Any result of Remove is dropped, and Lua gets just the success flag.
            self.Remove(a1);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int IndexOf(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            // Returns 2 values, the flag and then ret exactly as IndexOf gave it.
            var ret=self.IndexOf(a1);
            pushValue(l,true);
            pushValue(l,ret);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int ContainsKey(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            var ret=self.ContainsKey(a1);
            pushValue(l,true);
            pushValue(l,ret);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_keys(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.keys);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_keys(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            System.String[] v;
            checkType(l,2,out v);
            // Replaces the whole keys array with the one converted from index 2 and leaves values
            // as it is, so a caller changing both must call both setters.
            self.keys=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int get_values(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.values);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int set_values(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            UnityEngine.Object[] v;
            checkType<UnityEngine.Object[]>(l,2,out v);
            // Same as set_keys but for the values array: the array converted from index 2 is
            // assigned to the field outright.
            self.values=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int getItem(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            // Goes through the C# indexer with key a1; that indexer decides what a missing key
            // yields, and any exception it throws becomes a Lua error.
            var ret=self[a1];
            pushValue(l,true);
            pushValue(l,ret);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int setItem(IntPtr l) {
        try {
            UnityObjectDictionary self=(UnityObjectDictionary)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            UnityEngine.Object a2;
            checkType<UnityEngine.Object>(l,3,out a2);
            // Writes through the indexer and returns 1, because a setter has only the success flag
            // to report.
            self[a1]=a2;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }

    static public void reg(IntPtr l) {
        // getTypeTable opens the table that the following addMember calls fill.
        // createTypeMetatable at the end binds it to the C# type and the constructor, so every
        // member must be added before that call.
        getTypeTable(l,"UnityObjectDictionary");
        addMember(l,AddWhithoutException);
        addMember(l,Add);
        addMember(l,Remove);
        addMember(l,IndexOf);
        addMember(l,ContainsKey);
        addMember(l,getItem);
        addMember(l,setItem);
        // The getter/setter pair forms a read-write property named keys; the trailing true marks
        // it as an instance member rather than one on the type.
        addMember(l,"keys",get_keys,set_keys,true);
        addMember(l,"values",get_values,set_values,true);
        createTypeMetatable(l,constructor, typeof(UnityObjectDictionary));
    }
}
