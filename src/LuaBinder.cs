using System;
using System.Reflection;

/// <summary>
/// Registers every Lua binding in a new Lua state: LuaSvr calls Bind when it creates the state.
/// The bindings are the Lua_* classes of this assembly, each with its static reg(IntPtr).
/// </summary>
public class LuaBinder
{
    public static void Bind(IntPtr l)
    {
        foreach (Type t in typeof(LuaBinder).Assembly.GetTypes())
        {
            if (!t.Name.StartsWith("Lua_") || !t.IsSubclassOf(typeof(SLua.LuaObject)))
                continue;
            MethodInfo reg = t.GetMethod("reg", BindingFlags.Public | BindingFlags.Static);
            if (reg != null)
                reg.Invoke(null, new object[] { l });
        }
    }
}
