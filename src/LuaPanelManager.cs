/*
 * Loads UI panels from asset bundles, keeps them in a per-name cache and runs Lua functions on
 * them, while sharing and reference-counting the atlases, fonts and textures those panels draw
 * with. The static Open, InitPanel and LoadMainUI entry points find or create a LuaPanelData,
 * queue a Lua call on it, and either start LoadPanel or call Show on an already loaded panel.
 * ShowPanel checks the panel's atlases and fonts and reloads any whose material, texture or font
 * is missing through the manager's LoadAtlas and LoadDynamicFont. It then runs the queued Lua
 * functions or shows the pad. Each asset name maps to one AtlasDownloadInfo in
 * cachedAtlasDownloadInfo, which starts one load, queues callers' callbacks until it is done, and
 * counts the references that Close and UnloadResources release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLua;
using AssetBundles;

/// <summary>
/// Panel data, atlas entries and coroutines all hang off one scene instance, reached through
/// Instance, which returns the object set in Awake or the first one found by type.
/// </summary>
public class LuaPanelManager : MonoBehaviour
{
	private static LuaPanelManager instance;
	/// <summary>
	/// Per-panel state: the loaded root and PadBase, the load flags, and the Lua calls waiting to
	/// run once the panel is ready.
	/// </summary>
	public class LuaPanelData
	{

		/// <summary>
		/// When set, ShowPanel skips the atlas check and always goes to CallFunction instead of
		/// ShowPad, then clears the flag again.
		/// </summary>
		public bool onlyInstantiate;
		/// <summary>
		/// Single pending call slot; further calls queue in luaFunctionNameList and paramObjsList,
		/// whose entries pair up by index.
		/// </summary>
		public string luaFunctionName;
		public object[] paramObjs;
		public List<string> luaFunctionNameList = new List<string>();
		public List<object[]> paramObjsList = new List<object[]>();

		public bool showLoadAnimation = true;
		public string panelName;

		public GameObject root;
		public Transform rootTransform;
		public string path;
		public PadBase padBase;

		/// <summary>
		/// downloading guards LoadPanel against a second concurrent load; completed marks the panel
		/// as ready for ShowPanel.
		/// </summary>
		public bool downloading = false;
		public bool completed = false;

		public List<UIAtlas> allAtlas = new List<UIAtlas>();
		public List<UIFont> allFonts = new List<UIFont>();

		/// <summary>
		/// One slot per missing atlas or font, sized by CheckUIAtlasState and filled by load
		/// callbacks; LoadUIAtlasList sets it to null when its wait ends.
		/// </summary>
		public bool[] allCompleted = new bool[0];

		public LuaPanelData(string _panelName)
		{
			this.panelName = _panelName;
			// The bundle path starts out equal to the panel name, so callers that lowercase the
			// name also lowercase the path.
			this.path = this.panelName;
		}

		/// <summary>
		/// The single slot is used only while luaFunctionName equals string.Empty, which
		/// CallFunction sets after it runs; in every other case the call is appended to the lists,
		/// so no queued call is overwritten.
		/// </summary>
		public void SetCallFunctionAndParams(string fName, object[] pObjs)
		{
			if(this.luaFunctionName == string.Empty)
			{
				this.luaFunctionName = fName;
				this.paramObjs = pObjs;
			}
			else
			{
				this.luaFunctionNameList.Add(fName);
				this.paramObjsList.Add(pObjs);
			}
		}

		/// <summary>
		/// Runs only for a loaded panel; otherwise it defers to Show, which repeats the same check
		/// and does nothing, so a panel still loading is shown later by LoadPanel.
		/// </summary>
		public IEnumerator ShowPanel()
		{
			if (completed && padBase != null)
			{
				if (!onlyInstantiate)
				{
					// A false result means at least one resource is missing, and the panel waits
					// until LoadUIAtlasList has reloaded all of them before it is shown or called.
					if (!CheckUIAtlasState(padBase.allAtlas,padBase.allFonts,padBase.allPopFont))
					{
						if(!onlyInstantiate)
						{
							yield return LuaPanelManager.Instance.StartCoroutine(LoadUIAtlasList(padBase.allAtlas,padBase.allFonts,padBase.allPopFont));
						}
					}
				}
				// With no Lua call pending the pad itself is shown, skipping two named panels and
				// pads that are already active.
				if (!onlyInstantiate && string.IsNullOrEmpty(luaFunctionName) && luaFunctionNameList.Count == 0)
				{
                    if (panelName != "tutorial3" && panelName != "Panel_TaskTalk" && !padBase.gameObject.activeSelf)
                        padBase.ShowPad(true);
				}
				else
				{
					CallFunction();
				}
				// The flag is cleared so the next Show for this panel goes through the normal
				// atlas check and ShowPad path.
				onlyInstantiate = false;
			}
			else
			{
				Show();
			}
			
		}

		/// <summary>
		/// Looks up "&lt;luaModelName&gt;.&lt;functionName&gt;" in the shared Lua state and calls
		/// it when it is a LuaFunction, passing the parameter array only when it is non-empty. The
		/// single slot runs first, then the queued calls in the order they were added.
		/// </summary>
		public void CallFunction()
		{
			LuaState luaState = LuaBindingManager.Instance.getLuaState();
			object objectFunction = luaState[padBase.luaModelName + "." + luaFunctionName];
			if (objectFunction != null)
			{
				LuaFunction setupFunction = objectFunction as LuaFunction;
				if (setupFunction != null)
				{
					if (paramObjs.Length > 0)
					{
						setupFunction.call(paramObjs);
					}
					else
					{
						setupFunction.call();
					}
				}
			}
			// Resetting the slot to string.Empty is what lets SetCallFunctionAndParams fill the
			// slot again on the next request.
			luaFunctionName = string.Empty;
			paramObjs = new object[0];

            for (int i = 0; i < this.luaFunctionNameList.Count; i++)
            {
                object obj = luaState[padBase.luaModelName + "." + luaFunctionNameList[i]];
                if (obj != null)
                {
                    LuaFunction setupFunction = obj as LuaFunction;
                    if (setupFunction != null)
                    {
                        if (paramObjsList[i].Length > 0)
                        {
                            setupFunction.call(paramObjsList[i]);
                        }
                        else
                        {
                            setupFunction.call();
                        }
                    }
                }
            }
			// Both lists are cleared together so names and parameter arrays stay paired by index.
			luaFunctionNameList.Clear();
			paramObjsList.Clear();
		}

		public void Show()
		{
			if (completed && padBase != null)
			{
				LuaPanelManager.Instance.StartCoroutine(this.ShowPanel());
			}
		}

		/// <summary>
		/// Each atlas or font entry whose config allows unloading loses one reference. Clearing
		/// replacement first keeps sprites from holding the destroyed material once the count
		/// reaches zero. Entries that are not cached or not unloadable are left alone.
		/// </summary>
		public void Close()
		{
			if (padBase == null)
			{
				return;
			}
			//当界面销毁的时候，判断他依赖的altas是不是只有该界面再使用，并做相应的销毁

			for(int i=0; i<padBase.allAtlas.Length;i++)
			{
				var atlas = padBase.allAtlas[i];
				if(atlas == null)
					continue;
				AtlasDownloadInfo info = LuaPanelManager.Instance.GetAtlas(atlas.name);
				if(info != null)
				{
					if(info.IsUnLoad)
					{
						//脚本用Sprite会有些引用关系，并没引用在要替换的图集上，如果直接销毁的话会丢失材质，所以销毁时需要把消除些引用关系
						atlas.replacement = null;
						info.Unload();
					}
				}
			}

			for(int i=0; i<padBase.allFonts.Length;i++)
			{
				var uifont = padBase.allFonts[i];
				if(uifont == null)
					continue;
				AtlasDownloadInfo info = LuaPanelManager.Instance.GetAtlas(uifont.name);
				if(info != null)
				{
					if(info.IsUnLoad)
					{
						uifont.replacement = null;
						info.Unload();
					}
				}
			}
            
			padBase.ShowPad(false);
		}

		/// <summary>
		/// Walks the whole hierarchy depth-first and records each distinct sprite atlas, or for
		/// nodes without a sprite each distinct label font, in this object's own lists rather than
		/// in padBase's arrays.
		/// </summary>
		public void CollectAtlasInChildren(Transform tf)
		{
			UISprite us = tf.GetComponent<UISprite>();
			if(us != null)
			{
				if(us.atlas != null)
				{
					if(!allAtlas.Contains(us.atlas))
					{
						allAtlas.Add(us.atlas);
					}
				}
			}
			else
			{
				UILabel lb = tf.GetComponent<UILabel>();
				if(lb != null)
				{
					if(!allFonts.Contains(lb.bitmapFont))
					{
						allFonts.Add(lb.bitmapFont);
					}
				}
			}
			if(tf.childCount > 0)
			{
				for(int i=0; i < tf.childCount; i++)
				{
					CollectAtlasInChildren(tf.GetChild(i));
				}
			}
		}

		/// <summary>
		/// Counts the resources that need reloading, using the same conditions LoadUIAtlasList uses
		/// to start a load, so the number of slots matches the number of callbacks. Example: two
		/// atlases without a main texture and no broken fonts give count 2 and [false,false], so
		/// this returns false; with count 0 the array is empty and this returns true.
		/// </summary>
		public bool  CheckUIAtlasState(UIAtlas[] allAtlas, UIFont[] allFonts, PopListFont[] allPoplistFonts)
		{
			if (allAtlas == null || allFonts == null)
			{
				Debug.LogError("allAtlas or allFonts is null");
				return false;
			}
			int count = 0;
			if (allAtlas != null)
			{
				for (int i = 0; i < allAtlas.Length; i++)
				{
					UIAtlas atlas = allAtlas[i];
					if (atlas == null)
						continue;
					if (atlas.spriteMaterial == null || atlas.spriteMaterial.mainTexture == null)
					{
						count++;
					}
				}
			}
			if (allFonts != null)
			{
				for (int i = 0; i < allFonts.Length; i++)
				{
					UIFont font = allFonts[i];
					if (font == null)
						continue;
					if (font.isDynamic && font.dynamicFont == null)
					{
						count++;
					}
					else if(!font.isDynamic && (font.bmFont == null ||  font.material == null || font.material.mainTexture == null))
					{
						count++;
					}
				}
			}

			if (allPoplistFonts != null)
			{
				for (int i = 0; i < allPoplistFonts.Length; i++)
				{
					PopListFont popfont = allPoplistFonts[i];
					if (popfont == null)
						continue;
					if (popfont.poplist.trueTypeFont == null)
					{
						count++;
					}
				}
			}
			// The fresh array is all false, so the result is true only when nothing is missing.
			allCompleted = new bool[count];
			return CheckCompleted(allCompleted);
		}

		/// <summary>
		/// Starts one manager load per missing resource, then polls each frame until every slot in
		/// allCompleted is true. Without a prior CheckUIAtlasState the field is null or the initial
		/// empty array, so the wait ends at once while the callbacks still run later.
		/// </summary>
		public IEnumerator LoadUIAtlasList(UIAtlas[] allAtlas, UIFont[] allFonts, PopListFont[] allPopFont)
		{
			if (allAtlas == null || allFonts == null)
			{
				Debug.LogError("allAtlas or allFonts is null");
				yield break;
			}
			if (allAtlas != null)
			{
				for (int i = 0; i < allAtlas.Length; i++)
				{
					UIAtlas atlas = allAtlas[i];
					if (atlas == null)
						continue;
					if (atlas.spriteMaterial == null || atlas.spriteMaterial.mainTexture == null)
					{
						Action<UIAtlas> newCallBack = (_atlas) =>
						{
							// A failed load still fills a slot, so the wait loop below does not
							// stall on a missing asset.
							if (_atlas == null)
							{
								this.SetCompleted(ref allCompleted);
								return;
							}
							for (int k = 0; k < allAtlas.Length; k++)
							{
								UIAtlas tempAtlas = allAtlas[k];
								if (_atlas != null 
									&& tempAtlas != null 
									&& _atlas.name == tempAtlas.name)
								{
									// The loaded atlas is matched back by name and set as a
									// replacement, leaving the panel's own atlas reference in
									// place.
									tempAtlas.replacement = _atlas;
									this.SetCompleted(ref allCompleted);
									break;
								}
							}
						};
						// Names are lowercased for the cache key and the bundle lookup, while the
						// callback above compares the unmodified object names.
						LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(atlas.name.ToLower(), newCallBack));
					}
				}
			}
			if (allFonts != null)
			{
				for (int i = 0; i < allFonts.Length; i++)
				{
					UIFont font = allFonts[i];
					if (font == null)
						continue;
					if ((font.isDynamic && font.dynamicFont == null) ||
					   (!font.isDynamic && (font.bmFont == null || font.material == null || font.material.mainTexture == null)))
					{
						Action<UIFont> newCallBack = (_font) =>
						{
							if (_font == null)
							{
								this.SetCompleted(ref allCompleted);
								return;
							}
							for (int k = 0; k < allFonts.Length; k++)
							{
								UIFont tempFont = allFonts[k];
								if (tempFont != null && _font.name == tempFont.name)
								{
									tempFont.replacement = _font;
									this.SetCompleted(ref allCompleted);
									break;
								}
							}
						};
						LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIFont>(font.name.ToLower(), newCallBack));
					}
				}
			}


			if (allPopFont != null)
			{
				for (int i = 0; i < allPopFont.Length; i++)
				{
					PopListFont popfont = allPopFont[i];
					if (popfont == null)
						continue;
					if (popfont.poplist.trueTypeFont == null)
					{
						Action<Font> newCallBack = (_font) =>
						{
							// Here a null font is assigned as it comes, and the slot is filled
							// either way.
							popfont.poplist.trueTypeFont = _font;
							this.SetCompleted(ref allCompleted);
						};
						LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadDynamicFont(popfont.dynamicfontName.ToLower(), newCallBack));
					}
				}
			}
			while(this.allCompleted != null && !CheckCompleted(this.allCompleted))
			{
				yield return null;
			}
			this.allCompleted = null;
		}

		/// <summary>
		/// Marks the first unset slot; slots are not tied to a specific asset, only counted.
		/// Example: [true,false,false] becomes [true,true,false].
		/// </summary>
		private void SetCompleted(ref bool[] allCompleted)
		{
			if (allCompleted != null)
			{
				for (int i = 0; i < allCompleted.Length; i++)
				{
					if (!allCompleted[i])
					{
						allCompleted[i] = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// A null array counts as not complete and an empty one as complete, which lets the wait
		/// loop and CheckUIAtlasState tell "nothing to load" apart from "waiting".
		/// </summary>
		private bool CheckCompleted(bool[] allCompleted)
		{
			if (allCompleted == null)
				return false;
			if (allCompleted.Length == 0)
				return true;
			for (int i = 0; i < allCompleted.Length; i++)
			{
				bool bl = allCompleted[i];
				if (!bl)
					return false;
			}
			return true;
		}

		public IEnumerator LoadUIAtlas()
		{
			yield return LuaPanelManager.Instance.StartCoroutine(LoadUIAtlasList(padBase.allAtlas, padBase.allFonts, padBase.allPopFont));
		}

		/// <summary>
		/// Loads the panel bundle once, attaches its root under the UI camera, binds the Lua script
		/// and then shows it. If an exception is caught below, downloading stays true, so later
		/// calls skip the load entirely.
		/// </summary>
		public IEnumerator LoadPanel()
		{
			if (!completed && !downloading)
			{
				GameObject uiRoot = GameObject.Find("UI Root/Camera");
				if (uiRoot == null)
				{
					Debug.LogError("cannot find UI Root/Camera");
					yield break;
				}

				downloading = true;
				completed = false;

				// The load is polled each frame until done.
				AssetBundles.ABLoadInfo abinfo = GameManager.assetBundleNew.CreatUIAB(path, false,false);

				while (!abinfo.IsDone)
				{
					yield return null;	
				}

				try
				{
					// The bundle may yield the PadBase itself or a GameObject carrying one, and
					// both cases end with root and padBase set.
					this.padBase = abinfo.objInst as PadBase;

					if (this.padBase == null)
					{
						if (abinfo.objInst == null)
						{
							Debug.LogError("abinfo.objInst is null  assetBundle path is " + path);
							yield break;
						}
						this.root = abinfo.objInst as GameObject;
						this.padBase = this.root.GetComponent<PadBase>();
					}
					else
					{
						this.root = this.padBase.gameObject; 
					}

					// Reparenting through transform.parent keeps the world transform, so local
					// scale and position are saved first and restored afterwards.
					Vector3 tempScale = this.root.transform.localScale;
					Vector3 tempPos = this.root.transform.localPosition;
					rootTransform = this.root.transform;
					rootTransform.parent = uiRoot.transform;
					rootTransform.localScale = tempScale;
					rootTransform.localPosition = tempPos;
					// The Lua script must be loaded before the atlas cache info is set up and
					// before Show, because CallFunction reads padBase.luaModelName.
					InitLuaScript();
					padBase.InitialCacheLoadAtlasInfo();

					downloading = false;
					completed = true;
					Show();
				}
				catch(System.Exception error)
				{
					Debug.LogError(error.ToString());
				}
			}
		}

		public void InitLuaScript()
		{
			if (padBase == null)
			{
				Debug.LogError("LuaPanelManager:InitLuaScript padBase is null.");
				return;
			}
			// Binds the pad to the shared Lua state before running its init.
			padBase.LoadScript(LuaBindingManager.Instance.getLuaState());
			padBase.InitScript();
		}

		/// <summary>
		/// 销毁时调用
		/// </summary>
		public void UnloadLuaScript()
		{
			if (padBase != null)
			{
				padBase.OnUnload();
            }
		}


	}
    /// <summary>
    /// Counts destroyed assets in DestroyAsset and is reset to zero each time it reaches
    /// WhenUnloadUnusedAsset.
    /// </summary>
    public static int UnloadObjectCount = 0;
    public static int WhenUnloadUnusedAsset = 8;
    /// <summary>
    /// The order matters: scripts and panels are dropped before the atlases they use are
    /// force-unloaded, and the Lua memory figure is logged last.
    /// </summary>
    public void UnloadResources()
    {
        UnLoadScripts();
        UnLoadAllcachedAtlas();
        ShowLuaGCCount();
    }
    private void UnLoadScripts()
    {
        // Coroutines stop first so no panel or atlas load finishes into state that is about to be
        // cleared.
        StopAllCoroutines();
        var itr = cachedPanel.GetEnumerator();
        while (itr.MoveNext())
        {
            itr.Current.Value.UnloadLuaScript();
        }
        itr.Dispose();
        cachedPanel.Clear();
        // The panel cache is empty by now, so every later Open or InitPanel loads its panel again
        // against the reloaded Lua state.
        LuaBindingManager.Instance.reload();
    }

	public static LuaPanelManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<LuaPanelManager>();
			}
			return instance;
		}
	}

	//下载组件
	public IEnumerator LoadAtlas<T>(string atlasName, Action<T> completed = null  ) where T : Component
	{
		// Reuses the cached entry for the name or creates one with a count of 1. A cache hit adds
		// a reference only for unloadable entries, because Close releases only those. Example: two
		// panels load "x", giving count 2; one Close brings it to 1, and nothing is freed until it
		// reaches 0.
		AtlasDownloadInfo adi = null;
		if(cachedAtlasDownloadInfo.TryGetValue(atlasName,out adi))
		{
			if(adi.IsUnLoad)
				adi.referenceCount++;
		}
		else
		{
			adi = new AtlasDownloadInfo(atlasName);
			cachedAtlasDownloadInfo.Add(atlasName, adi);
			adi.CanDestroySelf = true;
		}

		yield return StartCoroutine(adi.LoadAtlas<T>(completed));
	}

	/// <summary>
	/// Same lookup and counting as LoadAtlas, but the entry loads a Texture2D bundle.
	/// </summary>
	public IEnumerator LoadTexture2D(string atlasName, Action<Texture2D> completed = null)
	{
		AtlasDownloadInfo adi = null;
		if(cachedAtlasDownloadInfo.TryGetValue(atlasName, out adi))
		{
			if(adi.IsUnLoad)
				adi.referenceCount++;
		}
		else
		{
			adi = new AtlasDownloadInfo(atlasName);
			adi.CanDestroySelf = true;
			cachedAtlasDownloadInfo.Add(atlasName, adi);
		}
		yield return StartCoroutine(adi.LoadTexture(completed));
	}

	/// <summary>
	/// Same lookup and counting as LoadAtlas, but the entry resolves a dynamic Font.
	/// </summary>
	public IEnumerator LoadDynamicFont(string fontname, Action<Font> completed = null)
	{
		AtlasDownloadInfo adi = null;
		if(cachedAtlasDownloadInfo.TryGetValue(fontname,out adi))
		{
			if(adi.IsUnLoad)
				adi.referenceCount++;
		}
		else
		{
			adi = new AtlasDownloadInfo(fontname);
			adi.CanDestroySelf = true;
			cachedAtlasDownloadInfo.Add(fontname, adi);
		}
		yield return StartCoroutine(adi.LoadDynamicFont(completed));
    }
	
	/// <summary>
	/// Registers an object that is already loaded. The new entry is marked inited and done, so
	/// later LoadAtlas calls start no loader and call back at once. dynamicPanel keeps Unload from
	/// destroying the object itself, though its material and textures are still released.
	/// </summary>
	public void SetLoadedAtlasAndFontToCache<T>(string atlasName, T obj, bool dynamicPanel = false)
	{
		AtlasDownloadInfo adi = null;
		if(cachedAtlasDownloadInfo.TryGetValue(atlasName,out adi))
		{
			if(adi.IsUnLoad)
			{
				adi.referenceCount++;         
				if(dynamicPanel) adi.CanDestroySelf = false;    
			}
		}
		else
		{
			adi = new AtlasDownloadInfo(atlasName);
			adi.inited = true;
			if(dynamicPanel) adi.CanDestroySelf = false;    
			adi.Setdone();
			adi.SetAtlas<T>(obj);
			cachedAtlasDownloadInfo.Add(atlasName, adi);
		}
	}
	/// <summary>
	/// Returns null when the name was never cached; keys are the names exactly as passed in, so
	/// callers must use the same casing used at load time.
	/// </summary>
	public AtlasDownloadInfo GetAtlas(string atlasName)
	{
		AtlasDownloadInfo adi = null;
		if(cachedAtlasDownloadInfo.TryGetValue(atlasName,out adi))
		{
		}
		return adi;
	}
	/// <summary>
	/// Shared cache entry for one atlas, font or texture name: it holds the loaded object, a
	/// reference count and the callbacks waiting for the load.
	/// </summary>
	public class AtlasDownloadInfo
	{
		private AtlasCtrlConfig atlasCtrlConfig;
		public int referenceCount;

		public string atlasName;

		public bool CanDestroySelf;
		public bool inited;

		public AtlasDownloadInfo(string atlasName)
		{
			this.atlasName = atlasName;
			this.atlasCtrlConfig = SystemManager.database.GetAtlasConfig(atlasName);
			// The creating caller holds the first reference.
			this.referenceCount = 1;
		}

		public bool IsUnLoad
		{
			get
			{
				// An entry with no config in the database is treated as unloadable.
				return atlasCtrlConfig == null ||atlasCtrlConfig.Unload;
			}
		}

		private bool done;
		public bool IsDone
		{
			get
			{
				// Before any bundle load starts, completion comes from the done flag set by
				// Setdone or by the built-in asset shortcuts; after that it follows the bundle
				// load.
				if(abinfo == null)
					return done;
				return abinfo != null && abinfo.IsDone;
			}
		}
		public void Setdone()
		{
			this.done = true;
		}
		public void SetAtlas<T>(T obj)
		{
			atlas = obj as UnityEngine.Object;
		}
		public T GetAtlas<T>()
			where T : UnityEngine.Object
		{
			if (atlas == null)
				return null;
			return atlas as T;
		}

		public List<object> actions = new List<object>();
		/// <summary>
		/// Calls the queued callbacks from last to first with the loaded object, which may be null,
		/// and removes each one. Count is read again after every call, so callbacks added meanwhile
		/// also run.
		/// </summary>
		public void PushAction<T>()
			where T : UnityEngine.Object
		{
			int i = actions.Count - 1;
			while (i >= 0)
			{
				var action = actions[i] as Action<T>;
				action(GetAtlas<T>());
				actions.RemoveAt(i);
				i = actions.Count - 1;
			}
		}

		/// <summary>
		/// Only the first call starts the loader; later callers either get the object at once or
		/// queue their callback, which PushAction in Load then invokes. This coroutine's wait loop
		/// only keeps the caller's yield pending and never invokes the callback itself.
		/// </summary>
		public IEnumerator LoadAtlas<T>(Action<T> completed = null) where T : Component
		{
			if(!inited)
			{
				inited = true;
                LuaPanelManager.Instance.StartCoroutine(Load<T>());
			}

			//图集加载完随主包释放
			if(atlasName.Equals("abobestd") || atlasName.Equals("fzcy"))
			{
				// For these two names the loader runs again on every call, reassigning the shared
				// object and flushing any queued callbacks.
				LuaPanelManager.Instance.StartCoroutine(Load<T>());
			}
			
			if (IsDone)
			{
				if (completed != null)
					completed(GetAtlas<T>());
			}
			else
			{
				if (completed != null)
				{
					actions.Add(completed);
					// With a null callback nothing is queued and the coroutine returns without
					// waiting.
					while (!IsDone)
					{
						yield return null;
					}
				}

			}
		}

		public IEnumerator LoadTexture(Action<Texture2D> completed = null)
		{
			if(!inited)
			{
				inited = true;
                LuaPanelManager.Instance.StartCoroutine(LoadTex());
			}

			if (IsDone)
			{
				if (completed != null)
					completed(GetAtlas<Texture2D>());
			}
			else
			{
				if (completed != null)
				{
					actions.Add(completed);
					while (!IsDone)
					{
						yield return null;
					}
				}

			}
		}

		/// <summary>
		/// When no texture is held yet it loads one from a bundle; the queued callbacks run either
		/// way and receive null if nothing loaded.
		/// </summary>
		private IEnumerator LoadTex()
		{
			if (atlas == null)
			{
				abinfo = GameManager.assetBundleNew.CreatTexture(atlasName.ToLower(), true);
				while (abinfo != null && !abinfo.IsDone)
				{
					yield return null;
				}
				if (abinfo != null)
				{
					atlas = abinfo.objInst as Texture2D;
				}
			}
			PushAction<Texture2D>();
		}

		public IEnumerator LoadDynamicFont(Action<Font> completed = null)
		{
			if(!inited)
			{
				inited = true;
                LuaPanelManager.Instance.StartCoroutine(Loadfont());
			}
			if (IsDone)
			{
				if (completed != null)
					completed(GetAtlas<Font>());
			}
			else
			{
				if (completed != null)
				{
					actions.Add(completed);
					while (!IsDone)
					{
						yield return null;
					}
				}

			}
		}

		/// <summary>
		/// Two names resolve to fonts already held by running managers and are marked done without
		/// a bundle load; any other name loads a Font from a UI bundle.
		/// </summary>
		private IEnumerator Loadfont()
		{
			if(atlasName.Equals("adobeheitistd-regular (v5.010)"))		//POPUP，ALERT使用的字体
			{
				atlas = UIToolTipManager.Instance.allFonts[0].dynamicFont;
				done = true;
			}

			if(atlasName.Equals("fzcy"))		//头顶飘字使用的字体
			{
				atlas = GUIManager.headsDisplay.mFont.dynamicFont;
				done = true;
			}


			if(atlas == null)
			{
				abinfo = GameManager.assetBundleNew.CreatUIAB(atlasName.ToLower(), true);
				while (abinfo != null && !abinfo.IsDone)
				{
					yield return null;
				}
				if (abinfo != null)
				{
					atlas = abinfo.objInst  as Font;
				}
			}
			// Flushing always happens, so waiting callers are answered even when the font could
			// not be loaded.
			PushAction<Font>();
		}

		/// <summary>
		/// Resolves the component of type T for this name from an existing object or from a UI
		/// bundle's GameObject. Every path ends in PushAction, so queued callbacks always run and
		/// get null on failure.
		/// </summary>
		private IEnumerator Load<T>() where T : Component
		{
			if(atlasName.Equals("abobestd"))			//默认字体
			{
				atlas = UIToolTipManager.Instance.allFonts[0];
				done = true;
			}

			if(atlasName.Equals("fzcy"))				//头顶飘字使用的字体
			{
				atlas = GUIManager.headsDisplay.mFont;
				done = true;
			}

			// This font is taken from an existing object, and the entry is marked done at once.
			if(atlasName.Equals("headwords"))
            {
				atlas = HeadTextEffectManager.Instance.comboHud.bitmapFont;
				done = true;
			}
			
			

			if (atlas == null)
			{
				// Unlike textures and fonts, the atlas name is passed to the bundle loader without
				// lowercasing here; callers lowercase it before the cache lookup.
				abinfo = GameManager.assetBundleNew.CreatUIAB(atlasName, true);
				if (abinfo != null)
				{
					while (abinfo != null && !abinfo.IsDone)
					{
						yield return null;
					}
					if (abinfo != null && abinfo.objInst != null)
					{
						atlas = (abinfo.objInst as GameObject).GetComponent<T>() as UnityEngine.Object;
					}
					else
					{
						Debug.LogError("cannot CreateUIAtlas " + atlasName);
					}
				}
            }
			PushAction<T>();
		}

		public AssetBundles.ABLoadInfo abinfo;
		private UnityEngine.Object atlas;

		/// <summary>
		/// 释放Atlas/Texture2D相关资源
		/// </summary>
		/// <param name="force">强制释放该材质</param>
		public void Unload(bool force = false)
		{
			// Only the last release frees anything unless force is set. Example: count 2, the
			// first Unload leaves 1 and returns; the second reaches 0 and frees.
			referenceCount--;
			if (referenceCount > 0 && !force)
			{
				return;
			}

			// Clearing inited makes the next LoadAtlas or LoadTexture start a fresh load instead
			// of reusing the freed object.
			inited = false;
			if (atlas != null)
			{

				UnloadRefObject(atlas);
				if (CanDestroySelf)
				{
					DestroyAsset(atlas, true);
				}
			}
			abinfo = null;
			atlas = null;
            // After a forced unload the count is reset to zero, whatever it was.
            referenceCount = 0;
        }

		/// <summary>
		/// 释放AtlasRef相关材质资源
		/// </summary>
		/// <param name="obj"></param>
		private void UnloadRefObject(UnityEngine.Object obj)
		{
			// The type is compared exactly, so only objects whose runtime type is UIAtlas or
			// UIFont release their material and textures. Dynamic fonts are skipped because they
			// have no owned bitmap material.
			if (obj != null)
			{
				System.Type type = obj.GetType();
				if (type == typeof(UIAtlas))
				{
					UIAtlas uia = obj as UIAtlas;
					if (uia.spriteMaterial != null)
					{
						// Materials with this shader also carry a separate alpha texture under
						// "_AlphaTex", which is released along with the main texture.
						if (uia.spriteMaterial.shader.name.Equals("Welrovo/Transparent Colored"))
						{
							Texture alphaTexture = uia.spriteMaterial.GetTexture("_AlphaTex");
							if (alphaTexture != null)
								DestroyAsset(alphaTexture, true);
						}
						DestroyAsset(uia.spriteMaterial.mainTexture, true);
						DestroyAsset(uia.spriteMaterial, true);
					}
				}
				else if (type == typeof(UIFont))
				{
					UIFont uif = obj as UIFont;
					if (uif.material != null && !uif.isDynamic)
					{
						if (uif.material.shader.name.Equals("Welrovo/Transparent Colored"))
						{
							Texture alphaTexture = uif.material.GetTexture("_AlphaTex");
							if (alphaTexture != null)
								DestroyAsset(alphaTexture, true);
						}
						DestroyAsset(uif.material.mainTexture, true);
						DestroyAsset(uif.material, true);
					}
				}
			}
		}

		/// <summary>
		/// 销毁一个文件或是UI资源通用方法,销毁之前的文件和资源都会通过 Resources.UnloadAsset 卸载一次
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="allowDestroyingAssets">是否不仅仅销毁场景对象，同时还销毁文件</param>
		private void DestroyAsset(UnityEngine.Object obj, bool allowDestroyingAssets)
		{
			// Both calls run on the same reference: the object is destroyed first, then handed to
			// Resources.UnloadAsset.
			UnityEngine.Object.DestroyImmediate(obj, allowDestroyingAssets);
			Resources.UnloadAsset(obj);
            UnloadObjectCount += 1;
            // With the default threshold of 8, the eighth call puts the counter back to 0.
            if (UnloadObjectCount >= WhenUnloadUnusedAsset)
            {
                UnloadObjectCount = 0;
            }
		}
	}

    //缓存资源
    public Dictionary<string, LuaPanelData> cachedPanel = new Dictionary<string, LuaPanelData>();
	//图集
	
    public Dictionary<string,AtlasDownloadInfo> cachedAtlasDownloadInfo = new Dictionary<string, AtlasDownloadInfo>();

#region  调用API
	/// <summary>
	/// 加载界面
	/// </summary>
	/// <param name="panelName"></param>
	public IEnumerator LoadMainUI(string panelName, Action<LuaPanelData> completed, bool onlyInstantiate = false)
	{
        LuaPanelData lpd = null;
		if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
		{
#region 这里处理缓存的麻烦事
			try {
                lpd.onlyInstantiate = onlyInstantiate;
				lpd.Show();
			}catch(Exception error)
            {
				Debug.LogError(error.ToString());
            }
#endregion
		}
		else
		{
			lpd = new LuaPanelData(panelName);
			// The cache key is the name as given, not lowercased as in the one-argument InitPanel.
			lpd.showLoadAnimation = false;
			Instance.cachedPanel.Add(panelName, lpd);
			lpd.onlyInstantiate = onlyInstantiate;
			yield return Instance.StartCoroutine(lpd.LoadPanel());
		}
		if (completed != null)
		{
			completed(lpd);
		}
	}

	/// <summary>
	/// Lowercases the name for both the cache key and the path, unlike the other overloads, so a
	/// panel opened here and through Open with mixed case ends up under two keys.
	/// </summary>
	public static void InitPanel(string panelName)
	{
		LuaPanelData lpd = null;
		if (Instance.cachedPanel.TryGetValue(panelName.ToLower(), out lpd))
		{
			if (lpd == null)
			{
				Debug.LogError("luaPanelData is nil  panelName is " + panelName);
				return;
			}
			lpd.onlyInstantiate = true;
			lpd.Show();
		}
		else
		{
			lpd = new LuaPanelData(panelName.ToLower());
			lpd.onlyInstantiate = true;
			Instance.StartCoroutine(lpd.LoadPanel());
			Instance.cachedPanel.Add(panelName.ToLower(), lpd);
		}
	}

	/// <summary>
	/// Preloads or reuses a panel and queues a Lua call with no arguments; onlyInstantiate makes
	/// ShowPanel run the call instead of showing the pad.
	/// </summary>
	public static void InitPanel(string panelName, string functionName)
	{
		LuaPanelData lpd = null;
		if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
		{
			lpd.onlyInstantiate = true;
			lpd.SetCallFunctionAndParams(functionName, new object[0]);
			lpd.Show();
		}
		else
		{
			lpd = new LuaPanelData(panelName);
			lpd.onlyInstantiate = true;
			lpd.SetCallFunctionAndParams(functionName, new object[0]);
			Instance.StartCoroutine(lpd.LoadPanel());
			Instance.cachedPanel.Add(panelName, lpd);
		}
	}


	/// <summary>
	/// Force-unloads every cached entry except the two built-in names, ignoring reference counts,
	/// then clears the whole dictionary, including those two entries.
	/// </summary>
	private void UnLoadAllcachedAtlas()
	{
		var itr = this.cachedAtlasDownloadInfo.Keys.GetEnumerator();
		while (itr.MoveNext())
		{
			var itrName = itr.Current;
			if(itrName == "abobestd" || itrName == "fzcy")
			{
				continue;
			}
			AtlasDownloadInfo download = GetAtlas(itrName);
			if (download != null)
			{
				download.Unload(true);
			}
		}
		itr.Dispose();
		cachedAtlasDownloadInfo.Clear();
	}

	/// <summary>
	/// Same as the two-argument InitPanel, but the queued call gets one argument.
	/// </summary>
	public static void InitPanel(string panelName, string functionName, object arg1)
	{
		LuaPanelData lpd = null;
		if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
		{
			lpd.onlyInstantiate = true;
			lpd.SetCallFunctionAndParams(functionName, new object[]{arg1});
			lpd.Show();
		}
		else
		{
			lpd = new LuaPanelData(panelName);
			lpd.onlyInstantiate = true;
			lpd.SetCallFunctionAndParams(functionName, new object[]{arg1});
			Instance.StartCoroutine(lpd.LoadPanel());
			Instance.cachedPanel.Add(panelName, lpd);
		}
	}

	/// <summary>
	/// Same as the two-argument InitPanel, but the queued call gets two arguments.
	/// </summary>
	public static void InitPanel(string panelName, string functionName, object arg1, object arg2)
	{
		LuaPanelData lpd = null;
		if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
		{
			lpd.onlyInstantiate = true;
			lpd.SetCallFunctionAndParams(functionName, new object[]{arg1, arg2});
			lpd.Show();
		}
		else
		{
			lpd = new LuaPanelData(panelName);
			lpd.onlyInstantiate = true;
			lpd.SetCallFunctionAndParams(functionName, new object[]{arg1, arg2});
			Instance.StartCoroutine(lpd.LoadPanel());
			Instance.cachedPanel.Add(panelName, lpd);
		}
	}

	/// <summary>
	/// 加载界面, 界面加载完成后直接打开
	/// </summary>
	/// <param name="panelName"></param>
	public static void Open(string panelName)
	{
        // When dynamic loading is disabled, panels are expected to exist already in Lua, and the
        // pad is read from "<panelName>.padBase" and shown directly.
        if (!SystemManager.instance.disableDynamicLoadAtlas)
        {
            LuaPanelData lpd = null;
            if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
            {
                lpd.Show();
            }
            else
            {
                // The cache key keeps the given casing while the bundle path is lowercased.
                lpd = new LuaPanelData(panelName.ToLower());
                Instance.StartCoroutine(lpd.LoadPanel());
                Instance.cachedPanel.Add(panelName, lpd);
            }
        }
        else
        {
            LuaState luaState = LuaBindingManager.Instance.getLuaState();
            object objectFunction = luaState[panelName + ".padBase"];
            if (objectFunction != null)
            {
                (objectFunction as PadBase).ShowPad(true);
            }
        }
	}

	/// <summary>
	/// 加载界面, 函数
	/// </summary>
	/// <param name="panelName"></param>
	public static void Open(string panelName, string functionName)
	{
        // With dynamic loading, the no-argument call is queued and runs on Show; otherwise the Lua
        // function "<panelName>.<functionName>" is called at once.
        if (!SystemManager.instance.disableDynamicLoadAtlas)
        {
            LuaPanelData lpd = null;
            if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
            {
                lpd.SetCallFunctionAndParams(functionName, new object[0]);
                lpd.Show();
            }
            else
            {
                // This overload does not lowercase the path, unlike the one-argument and
                // three-argument forms.
                lpd = new LuaPanelData(panelName);
                lpd.SetCallFunctionAndParams(functionName, new object[0]);
                Instance.StartCoroutine(lpd.LoadPanel());
                Instance.cachedPanel.Add(panelName, lpd);
            }
        }
        else
        {
            LuaState luaState = LuaBindingManager.Instance.getLuaState();
            object objectFunction = luaState[panelName + "." + functionName];
            if (objectFunction != null)
            {
                LuaFunction setupFunction = objectFunction as LuaFunction;
                if (setupFunction != null)
                {
                    setupFunction.call();
                }
            }
        }
    }

	/// <summary>
	/// 加载界面, 函数
	/// </summary>
	/// <param name="panelName"></param>
	public static void Open(string panelName, string functionName, object arg1)
	{
        // Same as the two-argument Open, passing one argument to the Lua function.
        if (!SystemManager.instance.disableDynamicLoadAtlas)
        {
            LuaPanelData lpd = null;
            if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
            {
                lpd.SetCallFunctionAndParams(functionName, new object[]{arg1});
                lpd.Show();
            }
            else
            {
                lpd = new LuaPanelData(panelName.ToLower());
                lpd.SetCallFunctionAndParams(functionName, new object[]{arg1});
                Instance.StartCoroutine(lpd.LoadPanel());
                Instance.cachedPanel.Add(panelName, lpd);
            }
        }
        else
        {
            LuaState luaState = LuaBindingManager.Instance.getLuaState();
            object objectFunction = luaState[panelName + "." + functionName];
            if (objectFunction != null)
            {
                LuaFunction setupFunction = objectFunction as LuaFunction;
                if (setupFunction != null)
                {
                    setupFunction.call(arg1);
                }
            }
        }
    }

    /// <summary>
    /// 加载界面, 函数
    /// </summary>
    /// <param name="panelName"></param>
    public static void Open(string panelName, string functionName, object arg1, object arg2)
	{
		LuaState luaState = LuaBindingManager.Instance.getLuaState();
		object objectFunction = luaState[panelName + "." + functionName];
		if (objectFunction != null)
		{
			LuaFunction setupFunction = objectFunction as LuaFunction;
			if (setupFunction != null)
			{
				setupFunction.call(arg1, arg2);
			}
		}
	}
	/// <summary>
	/// Same as the four-argument Open, with three arguments.
	/// </summary>
	public static void Open(string panelName, string functionName, object arg1, object arg2, object arg3)
	{
		LuaState luaState = LuaBindingManager.Instance.getLuaState();
		object objectFunction = luaState[panelName + "." + functionName];
		if (objectFunction != null)
		{
			LuaFunction setupFunction = objectFunction as LuaFunction;
			if (setupFunction != null)
			{
				setupFunction.call(arg1, arg2, arg3);
			}
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	/// <param name="panelName"></param>
	public static void Close(string panelName)
	{
		LuaPanelData lpd = null;
		if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
		{
			lpd.Close();
		}
	}

	/// <summary>
	/// 检索图集
	/// </summary>
	public static void CheckAtlas(string panelName)
	{
		LuaPanelData lpd = null;
		if (Instance.cachedPanel.TryGetValue(panelName, out lpd))
		{
			Instance.StartCoroutine(lpd.LoadUIAtlas());
		}
	}

	/// <summary>
	/// Runs each loaded pad's unload hook but leaves the cache entries in place.
	/// </summary>
	public void ClearPanelInfos()
	{
		var itr = cachedPanel.GetEnumerator();
		while (itr.MoveNext())
		{
			var pair = itr.Current;
			if (pair.Value.padBase != null)
			{
				itr.Current.Value.padBase.OnUnload();
            }
		}
		itr.Dispose();
	}
#endregion

    // Use this for initialization
    void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		// Coroutines stop before teardown; the atlas cache is cleared without unloading its
		// objects.
		StopAllCoroutines();
		ClearPanelInfos();
		cachedPanel.Clear();
		cachedAtlasDownloadInfo.Clear();
	}

    private void ShowLuaGCCount()
    {
        // lua_gc with LUA_GCCOUNT returns the Lua heap size in kilobytes.
        Debug.LogWarning(string.Format("Time :  {0}, Lua Gc Count : {1} Kb", Time.time, LuaInterface.LuaDLL.lua_gc(LuaBindingManager.Instance.getLuaState().L, LuaInterface.LuaGCOptions.LUA_GCCOUNT, 0)));
    }
}
