/*
 * Creates an SLua Lua state, runs the game's Lua scripts in it, and gives C# code a singleton for
 * calling global Lua functions by name. Create installs a file loader, registers the singleton and
 * starts loading. LuaSvr.init then calls back OnInited, which runs the scripts, loads the panel's
 * pad scripts, checks the Lua stack and stores the state through set_state. set_state calls the
 * Lua "oninit" function and initializes the pads. Function handles are cached in a static
 * dictionary, which reload and Destroy dispose and clear. LuaBindingPanel holds PadBase objects
 * whose scripts are loaded and initialized both in its own Awake and after each manager load.
 */
using System;
using Mogo.Util;
using System.IO;
using System.Collections.Generic;
using SLua;
using LuaInterface;
using UnityEngine;

public class LuaBindingManager
{
    private static string scriptLoadPath;

    /// <summary>
    /// Set only by Create, so Instance stays null until Create has run.
    /// </summary>
    static LuaBindingManager _instacne;
    static public LuaBindingManager Instance
    {
        get { return _instacne; }
    }

    LuaState m_l;
    public LuaState getLuaState()
    {
        return m_l;
    }

    public void Create()
    {
        // Installed before loading starts, so the state's loader hook reads script files straight
        // from the file system.
        LuaState.loaderDelegate = DefaultFileLoader;

        _instacne = this;
        load_script();
    }

    /// <summary>
    /// Reads the whole file into one byte array; FileMode.Open throws if the path does not exist,
    /// so the caller sees a missing script as an exception.
    /// </summary>
    private byte[] DefaultFileLoader(string filepath)
    {
        byte[] data = null;
        using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            data = new byte[fs.Length];
            fs.Read(data, 0, data.Length);
            fs.Close();
        }
        return data;
    }

    /// <summary>
    /// Keyed by global Lua function name. Only non-null lookups are stored, so a missing function
    /// is looked up again on every call.
    /// </summary>
    public static Dictionary<string, LuaFunction> functions = new Dictionary<string, LuaFunction>();

    /// <summary>
    /// When streaming-asset loading is off, OnInited runs each entry with doBuffer, using the key
    /// as the chunk name.
    /// </summary>
    public static Dictionary<string, byte[]> scriptBytes = new Dictionary<string, byte[]>();

    public static string[] scriptDirs = { "common", "core", "logic", "lua-csv", "maps", "ui" };


    /// <summary>
    /// Set just before the call, so it still names the function if that call throws.
    /// </summary>
    public static string cacheLuaFuncName;
    

    /// <summary>
    /// Returns null if there is no manager, no state yet, or no function of that name. Otherwise it
    /// returns whatever func.call gives back. A failure is logged with the function name and
    /// rethrown.
    /// </summary>
    public static object CallLuaFunction(string funcName, params object[] args)
    {
        if (Instance == null || Instance.IsInit == false)
        {
            return null;
        }
        try
        {
            LuaFunction func = null;

            if (functions.ContainsKey(funcName) == false)
            {
                func = Instance.getLuaState().getFunction(funcName);
                if (func != null)
                {
                    functions[funcName] = func;
                }
            }
            else
            {
                func = functions[funcName];
            }

            if (func != null)
            {
                cacheLuaFuncName = funcName;
                object result = func.call(args);
                return result;
            }
            return null;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("CallLuaFunction Error,funcName : " + funcName);
            throw e;
        }
    }

    public void reload()
    {
        load_script();
    }

    /// <summary>
    /// Shared scratch lists that LoadRecursiveFiles clears on each run, so a nested load would wipe
    /// the outer one's list.
    /// </summary>
    private static List<string> paths = new List<string>();//文件夹  
    private static List<string> files = new List<string>();//文件  

    /// <summary>
    /// Collects the tree's files through Recursive, then runs each one ending in ".txt". For
    /// example, "ui/a.lua.txt" passes both filters. An error in one file is logged, and the
    /// remaining files still load.
    /// </summary>
    private void LoadRecursiveFiles(SLua.LuaState luaState, string path)
    {
        files.Clear();
        paths.Clear();
        Recursive(path);
        foreach (var item in files)
        {
            if (item.EndsWith(".txt"))
            {
                try
                {
                    luaState.doFile(item);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(item);
                    UnityEngine.Debug.LogError(e.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Last Lua stack height seen. A warning fires only when the height changes, so a steady leak
    /// is reported once.
    /// </summary>
    int errorReported = 0;
    /// <summary>
    /// Warns when the stack height differs from the last recorded one, records the new height, then
    /// runs the state's reference check.
    /// </summary>
    void tick()
    {
        if (m_l == null)
        {
            return;
        }

        if (LuaDLL.lua_gettop(m_l.L) != errorReported)
        {
            UnityEngine.Debug.LogError("Some function not remove temp value from lua stack. You should fix it.");
            errorReported = LuaDLL.lua_gettop(m_l.L);
        }

        m_l.checkRef();
    }


    /// <summary>
    /// Cached handles are disposed and cleared so that calls after a reload look up fresh ones. The
    /// LuaSvr is created once and reused, and loading completes asynchronously in OnInited.
    /// </summary>
    private void load_script()
    {
        LuaHelper.RemoveAllCachedListenMessage();
        foreach (KeyValuePair<string, LuaFunction> pair in functions)
        {
            if (pair.Value != null)
                pair.Value.Dispose();
        }
        functions.Clear();

        LoggerHelper.Info("---------- load_script begin -------------");
        if (svr == null)
            svr = new SLua.LuaSvr();
        svr.init(null, OnInited, false);
    }


    /// <summary>
    /// Depth-first walk. A file is kept only if its name contains "lua.txt" and its extension is
    /// not ".meta", so "x.lua.txt.meta" is skipped. Backslashes are turned into forward slashes.
    /// </summary>
    private static void Recursive(string path)
    {
        string[] names = Directory.GetFiles(path);
        string[] dirs = Directory.GetDirectories(path);
        foreach (string filename in names)
        {
            if (!filename.Contains("lua.txt"))
                continue;

            string ext = Path.GetExtension(filename);
            if (ext.Equals(".meta"))
                continue;
            files.Add(filename.Replace('\\', '/'));
        }
        foreach (string dir in dirs)
        {
            paths.Add(dir.Replace('\\', '/'));// 获取所有文件夹中的文件路径
            Recursive(dir);
        }
    }

    /// <summary>
    /// True only between a set_state with a non-null state and the next Destroy.
    /// </summary>
    public bool IsInit
    {
        get { return m_l != null; }
    }

    SLua.LuaSvr svr;

    /// <summary>
    /// A null state is ignored and the previous one kept. m_l must be assigned before "oninit" is
    /// called, because CallLuaFunction returns null while IsInit is false.
    /// </summary>
    public void set_state(LuaState l)
    {
        if (l == null)
        {
            return;
        }

        m_l = l;

        CallLuaFunction("oninit");
        LuaBindingPanel.InitPanelScripts();
    }

    /// <summary>
    /// Logs the value lua_gc returns for the given option, passing 0 as its data argument.
    /// </summary>
    public static void lua_gc(LuaGCOptions option)
    {
        if (Instance != null)
            UnityEngine.Debug.Log(LuaDLL.lua_gc(Instance.getLuaState().L, option, 0));
    }

    public  static void GcCollect()
    {
        if (Instance != null)
            LuaDLL.lua_gc(Instance.getLuaState().L, LuaGCOptions.LUA_GCCOLLECT, 0);
    }

    /// <summary>
    /// Disposes the cached handles and clears m_l, so IsInit becomes false and CallLuaFunction
    /// returns null. The LuaSvr itself is kept.
    /// </summary>
    public void Destroy()
    {
        LoggerHelper.Info("LuaBindingManager OnDestroy");
        LuaHelper.RemoveAllCachedListenMessage();
        foreach (KeyValuePair<string, LuaFunction> pair in functions)
        {
            if (pair.Value != null)
                pair.Value.Dispose();
        }
        functions.Clear();
        m_l = null;
    }

    /// <summary>
    /// Directories run in a fixed order: common, lua-csv, core, logic, maps, ui. set_state comes
    /// last, so "oninit" runs only after all scripts and pad scripts are loaded.
    /// </summary>
    private void OnInited()
    {
        LuaState luaState = svr.luaState;

        object ret;

        if (SystemManager.instance != null && SystemManager.instance.loadLuaScriptFromStreamingAsset == true)
        {
            scriptLoadPath = UnityEngine.Application.streamingAssetsPath;
            LoggerHelper.Info("---------- load_script begin from streamingAssetsPath ----------");
            LoadRecursiveFiles(luaState, scriptLoadPath + "/scripts/common/");
            LoadRecursiveFiles(luaState, scriptLoadPath + "/scripts/lua-csv/");
            LoadRecursiveFiles(luaState, scriptLoadPath + "/scripts/core/");
            LoadRecursiveFiles(luaState, scriptLoadPath + "/scripts/logic/");
            LoadRecursiveFiles(luaState, scriptLoadPath + "/scripts/maps/");
            LoadRecursiveFiles(luaState, scriptLoadPath + "/scripts/ui/");
            
        }
        else
        {
            LoggerHelper.Info("---------- load_script begin from asset bundle ----------");
            foreach (var item in scriptBytes)
            {
                try
                {
                    luaState.doBuffer(item.Value, item.Key, out ret);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(item.Key);
                    UnityEngine.Debug.LogError(e.ToString());
                }
            }
        }

        LuaBindingPanel.LoadPanelScripts(luaState);

        LoggerHelper.Info("---------- load_script end ----------");

        // A nonzero stack height left after loading means some script call left values on the
        // stack.
        if (LuaDLL.lua_gettop(luaState.L) != errorReported)
        {
            UnityEngine.Debug.LogError("Some function not remove temp value from lua stack. You should fix it.");
            errorReported = LuaDLL.lua_gettop(luaState.L);
        }

        set_state(luaState);
    }
}



public class LuaBindingPanel : MonoBehaviour
{
    public List<PadBase> luaPanel = new List<PadBase>();

    private static LuaBindingPanel _instance;
    public static LuaBindingPanel Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// True from the end of Awake until OnDestroy.
    /// </summary>
    public static bool luaBindingPanelLoadReady = false;


    /// <summary>
    /// Loads pads with the manager's current state. If that state is still null, LoadPanelScripts
    /// returns early, but InitPanelScripts still runs.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        LoadPanelScripts(LuaBindingManager.Instance.getLuaState());
        InitPanelScripts();
        luaBindingPanelLoadReady = true;
    }


    /// <summary>
    /// Lets each non-null pad unload before the singleton is cleared.
    /// </summary>
    void OnDestroy()
    {
        luaBindingPanelLoadReady = false;

        if (Instance != null && luaPanel != null)
        {
            foreach (PadBase item in Instance.luaPanel)
            {
                if (item != null)
                {
                    item.OnUnload();
                }
            }
        }

        _instance = null;
    }

    /// <summary>
    /// Does nothing without a panel instance or a state. set_state later calls InitPanelScripts on
    /// the same pads.
    /// </summary>
    public static void LoadPanelScripts(LuaState newL)
    {
        if (Instance == null)
        {
            return;
        }

        if (newL == null)
        {
            return;
        }
        LoggerHelper.Info("LoadPanelScripts");
        foreach (PadBase item in Instance.luaPanel)
        {
            item.LoadScript(newL);
        }
    }

    public static void InitPanelScripts()
    {
        if (Instance == null)
        {
            return;
        }

        LoggerHelper.Info("InitPanelScripts");
        foreach (PadBase item in Instance.luaPanel)
        {
            item.InitScript();
        }
    }

    /// <summary>
    /// Editor context-menu action that removes every null entry from luaPanel, one per loop pass.
    /// </summary>
    [ContextMenu("Remove Null PadBase")]
    public void RemoveNullPadBase()
    {
        while (luaPanel.IndexOf(null) != -1)
        {
            luaPanel.Remove(null);
        }
    }




}
