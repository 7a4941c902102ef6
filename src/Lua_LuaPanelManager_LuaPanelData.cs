/// <summary>
/// Exposes LuaPanelManager.LuaPanelData to Lua through SLua, so Lua scripts can build panel data
/// objects, read and write their fields, and start panel and atlas loading. Each static callback
/// reads its arguments from the Lua stack of state l, calls the matching member on the C# object,
/// then pushes true as a success flag followed by any return value, and returns how many values it
/// pushed. Any exception is handed to error, and the callback returns error's result instead.
/// Instance callbacks get the object from slot 1 through checkSelf, so their arguments start at
/// slot 2. reg must run on a Lua state before Lua code can see any of these members.
/// </summary>
public class Lua_LuaPanelManager_LuaPanelData : SLua.LuaObject {
	public Lua_LuaPanelManager_LuaPanelData() {}
	/// <summary>
	/// Builds a new panel data object from Lua and returns it as the second result after the
	/// success flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		LuaPanelManager.LuaPanelData o;
		string a1;
		int result;
		try {
			// Slot 1 is not read here; the single string argument for the C# constructor comes
			// from slot 2. A failed conversion or a throwing constructor both end in the catch
			// below.
			checkType(l, 2, out a1);
			o = new LuaPanelManager.LuaPanelData(a1);
			// The flag goes first, then the new object, so Lua gets two results, which matches
			// result = 2.
			pushValue(l, true);
			pushValue(l, o);
			result = 2;
		}
		catch(System.Exception e) {
			// The count that error returns replaces the normal count, so Lua sees its error result
			// rather than the flag and object.
			result = error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Stores a function name and its argument array on the object. The name comes from slot 2 and
	/// the object array from slot 3. Since the C# method returns nothing, only the flag is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetCallFunctionAndParams(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Object[] a2;
			checkType(l,3,out a2);
			self.SetCallFunctionAndParams(a1,a2);
			pushValue(l,true);
		}
		catch(System.Exception e)
		{
			// Unlike the value-returning callbacks, the void ones return from inside the catch, so
			// the success path can return the literal 1 for the single flag.
			result = error(l,e);
			return result;
		}
		return 1;
	}
	/// <summary>
	/// Hands the enumerator from ShowPanel back to Lua as the second result. This callback never
	/// calls MoveNext, so whoever receives the enumerator decides when it is stepped.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ShowPanel(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Collections.IEnumerator a=self.ShowPanel();
			pushValue(l,true);
			pushValue(l,a);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Calls CallFunction on the object with no arguments and reports only the success flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CallFunction(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			self.CallFunction();
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	/// <summary>
	/// Calls Show with no arguments. On success Lua receives just true.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Show(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			self.Show();
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	/// <summary>
	/// Calls Close with no arguments. An exception from Close is reported through error and never
	/// reaches the pushValue below.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Close(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			self.Close();
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	/// <summary>
	/// Passes a Transform taken from slot 2 to CollectAtlasInChildren. A value that cannot convert
	/// to Transform makes checkType fail before the object method runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CollectAtlasInChildren(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			UnityEngine.Transform a1;
			checkType(l,2,out a1);
			self.CollectAtlasInChildren(a1);
			pushValue(l,true);
		}
		catch(System.Exception e)
		{
			result = error(l,e);
			return result;
		}
		return 1;
	}
	/// <summary>
	/// Checks the state of three asset arrays and returns a boolean. The atlases come from slot 2,
	/// the fonts from slot 3 and the PopListFont entries from slot 4.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CheckUIAtlasState(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			UIAtlas[] a1;
			checkType(l,2,out a1);
			UIFont[] a2;
			checkType(l,3,out a2);
			PopListFont[] a3;
			checkType(l,4,out a3);
			// The check result is pushed after the success flag, so in Lua the first result is
			// always true on success and the second is the real answer.
			System.Boolean ret=self.CheckUIAtlasState(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Uses the same three array arguments in the same slots as CheckUIAtlasState, but returns an
	/// enumerator instead of a boolean. The enumerator is passed to Lua without being stepped.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int LoadUIAtlasList(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			UIAtlas[] a1;
			checkType(l,2,out a1);
			UIFont[] a2;
			checkType(l,3,out a2);
			PopListFont[] a3;
			checkType(l,4,out a3);
			System.Collections.IEnumerator a=self.LoadUIAtlasList(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,a);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Returns the enumerator from the no-argument LoadUIAtlas. Stepping it is left to the caller,
	/// as with the other enumerator callbacks.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int LoadUIAtlas(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Collections.IEnumerator a=self.LoadUIAtlas();
			pushValue(l,true);
			pushValue(l,a);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Returns the enumerator from LoadPanel as the second result, unstarted by this callback.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int LoadPanel(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Collections.IEnumerator a=self.LoadPanel();
			pushValue(l,true);
			pushValue(l,a);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	/// <summary>
	/// Calls InitLuaScript on the object. Only the success flag is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int InitLuaScript(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			self.InitLuaScript();
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	/// <summary>
	/// Calls UnloadLuaScript on the object. Only the success flag is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UnloadLuaScript(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			self.UnloadLuaScript();
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	/// <summary>
	/// Every get_ callback here follows one pattern: it resolves self from slot 1 and pushes the
	/// flag and the field's current value, for two results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_allCompleted(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.allCompleted);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_allCompleted(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Boolean[] v;
			checkType(l,2,out v);
			// The converted array replaces the field as a whole; this callback does not merge it
			// with the old contents.
			self.allCompleted=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_onlyInstantiate(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.onlyInstantiate);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onlyInstantiate(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.onlyInstantiate=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_luaFunctionName(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.luaFunctionName);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_luaFunctionName(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.luaFunctionName=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_paramObjs(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.paramObjs);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_paramObjs(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Object[] v;
			checkType(l,2,out v);
			self.paramObjs=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_luaFunctionNameList(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.luaFunctionNameList);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_luaFunctionNameList(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Collections.Generic.List<System.String> v;
			checkType(l,2,out v);
			self.luaFunctionNameList=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_paramObjsList(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.paramObjsList);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_paramObjsList(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Collections.Generic.List<System.Object[]> v;
			checkType(l,2,out v);
			self.paramObjsList=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_showLoadAnimation(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.showLoadAnimation);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_showLoadAnimation(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.showLoadAnimation=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelName(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelName);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelName(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.panelName=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_root(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.root);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_root(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.root=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_rootTransform(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.rootTransform);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_rootTransform(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			UnityEngine.Transform v;
			checkType(l,2,out v);
			self.rootTransform=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_path(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.path);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_path(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.path=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_padBase(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.padBase);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_padBase(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			PadBase v;
			checkType(l,2,out v);
			self.padBase=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_allAtlas(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.allAtlas);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_allAtlas(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Collections.Generic.List<UIAtlas> v;
			checkType(l,2,out v);
			self.allAtlas=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_allFonts(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.allFonts);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_allFonts(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Collections.Generic.List<UIFont> v;
			checkType(l,2,out v);
			self.allFonts=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_downloading(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.downloading);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_downloading(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.downloading=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_completed(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.completed);
			result = 2;
		}
		catch(System.Exception e) {
			result = error(l,e);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_completed(System.IntPtr l) {
		int result;
		try {
			LuaPanelManager.LuaPanelData self=(LuaPanelManager.LuaPanelData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.completed=v;
			pushValue(l,true);
		}
		catch(System.Exception e) {
			result = error(l,e);
			return result;
		}
		return 1;
	}
	/// <summary>
	/// Registers the type with a Lua state. getTypeTable starts the registration, the addMember
	/// calls add to it, and createTypeMetatable finishes it, so any new member must be added
	/// between the first and last calls.
	/// </summary>
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"LuaPanelManager.LuaPanelData");
		// Methods are registered by delegate alone, so in Lua each method keeps the name of its
		// callback here.
		addMember(l,SetCallFunctionAndParams);
		addMember(l,ShowPanel);
		addMember(l,CallFunction);
		addMember(l,Show);
		addMember(l,Close);
		addMember(l,CollectAtlasInChildren);
		addMember(l,CheckUIAtlasState);
		addMember(l,LoadUIAtlasList);
		addMember(l,LoadUIAtlas);
		addMember(l,LoadPanel);
		addMember(l,InitLuaScript);
		addMember(l,UnloadLuaScript);
		// Field names are given as strings, and each one pairs its getter with its setter, so
		// reading or assigning that name in Lua goes through these two callbacks. A name not
		// listed here is not visible in Lua.
		addMember(l,"allCompleted",get_allCompleted,set_allCompleted,true);
		addMember(l,"onlyInstantiate",get_onlyInstantiate,set_onlyInstantiate,true);
		addMember(l,"luaFunctionName",get_luaFunctionName,set_luaFunctionName,true);
		addMember(l,"paramObjs",get_paramObjs,set_paramObjs,true);
		addMember(l,"luaFunctionNameList",get_luaFunctionNameList,set_luaFunctionNameList,true);
		addMember(l,"paramObjsList",get_paramObjsList,set_paramObjsList,true);
		addMember(l,"showLoadAnimation",get_showLoadAnimation,set_showLoadAnimation,true);
		addMember(l,"panelName",get_panelName,set_panelName,true);
		addMember(l,"root",get_root,set_root,true);
		addMember(l,"rootTransform",get_rootTransform,set_rootTransform,true);
		addMember(l,"path",get_path,set_path,true);
		addMember(l,"padBase",get_padBase,set_padBase,true);
		addMember(l,"allAtlas",get_allAtlas,set_allAtlas,true);
		addMember(l,"allFonts",get_allFonts,set_allFonts,true);
		addMember(l,"downloading",get_downloading,set_downloading,true);
		addMember(l,"completed",get_completed,set_completed,true);
		// The constructor callback is attached here, so Lua can build new instances of the type
		// only after this call.
		createTypeMetatable(l,constructor, typeof(LuaPanelManager.LuaPanelData));
	}
}
