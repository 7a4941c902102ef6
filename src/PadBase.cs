using System;
using System.Collections;
using System.Collections.Generic;
using SLua;
using UnityEngine;

/// <summary>
/// Base of every screen ("pad"). ShowPad shows or hides the screen and keeps the list of open
/// screens. A screen opened while needCallBack is set hides the screens under it; the first one
/// hidden (the caller) is kept in cachePb, and when the opened screen closes cachePb is shown again and
/// callback runs. GUIManager moves the controls off screen while a screen is open.
/// </summary>
public class PadBase : MonoBehaviour
{
	/// <summary>
	/// Screens open now (only those with isOne set: the HUD and the tip hub clear it).
	/// </summary>
	public static List<PadBase> activePadBaseList = new List<PadBase>();

	/// <summary>
	/// The open screens as of the last opening or the end of the last frame (GUIManager), so a
	/// loop that closes screens can walk it while activePadBaseList shrinks.
	/// </summary>
	public static List<PadBase> activePadBaseListClone = new List<PadBase>();

	/// <summary>
	/// Set by a caller before it opens another screen: the screens under the new one are hidden
	/// and come back (with callback) when it closes.
	/// </summary>
	public static bool needCallBack;
	public static PadBase cachePb;
	public static Action callback;

	/// <summary>A screen's step run later (CopyEndPanel's result display).</summary>
	public delegate void Callback();

	/// <summary>
	/// The screen that was opened over cachePb: its closing brings cachePb back.
	/// </summary>
	private static PadBase returnPad;

	/// <summary>
	/// False for screens that stay up under the others (HUD, tip hub): they are not counted as open.
	/// </summary>
	public bool isOne = true;

	/// <summary>
	/// Name of the Lua table of this screen ("Pad_NewServerActive"); empty when it has none.
	/// </summary>
	public string luaModelName;

	public UIAtlas[] allAtlas = new UIAtlas[0];
	public UIFont[] allFonts = new UIFont[0];
	public PopListFont[] allPopFont = new PopListFont[0];

	private LuaState luaState;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	public virtual void ShowPad(bool isShow = true)
	{
		if (isShow)
		{
			if (needCallBack && isOne)
			{
				// Each screen under this one closes while needCallBack is still set, the top one
				// first: it becomes cachePb unless the caller closed itself before.
				List<PadBase> under = new List<PadBase>(activePadBaseList);
				for (int i = under.Count - 1; i >= 0; i--)
				{
					if (under[i] != this)
					{
						under[i].ShowPad(false);
					}
				}
				needCallBack = false;
				returnPad = this;
			}
			gameObject.SetActive(true);
			if (isOne && !activePadBaseList.Contains(this))
			{
				activePadBaseList.Add(this);
			}
			activePadBaseListClone = new List<PadBase>(activePadBaseList);
			return;
		}

		gameObject.SetActive(false);
		bool wasOpen = activePadBaseList.Remove(this);
		if (needCallBack && wasOpen)
		{
			// Closed by its own screen on the way to another: remembered (the first so closed),
			// to be shown again when that one closes.
			if (cachePb == null)
				cachePb = this;
			return;
		}

		if (returnPad == this)
		{
			PadBase back = cachePb;
			Action act = callback;
			cachePb = null;
			callback = null;
			returnPad = null;
			if (back != null && back != this)
			{
				back.ShowPad(true);
			}
			if (act != null)
			{
				act();
			}
		}
	}

	/// <summary>
	/// Opens on a tab (index); screens without tabs just open.
	/// </summary>
	public virtual void ShowPad(bool isShow, int index)
	{
		ShowPad(isShow);
	}

	public bool IsShow()
	{
		return gameObject.activeSelf;
	}

	/// <summary>
	/// True when the screen has something new for the player (its HUD button shows a red point).
	/// </summary>
	public virtual bool CheckRedPoint()
	{
		return false;
	}

	/// <summary>
	/// Runs action after the given number of frames (1 = next frame), while the screen is up.
	/// </summary>
	public void DelayAction(int frames, Action action)
	{
		StartCoroutine(DoDelayAction(frames, action));
	}

	private IEnumerator DoDelayAction(int frames, Action action)
	{
		for (int i = 0; i < frames; i++)
		{
			yield return null;
		}
		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// Fills allAtlas/allFonts from the sprites and labels under the screen when its prefab left
	/// them empty, so LuaPanelManager can reload and release what the screen uses.
	/// </summary>
	public void InitialCacheLoadAtlasInfo()
	{
		if (allAtlas.Length > 0 || allFonts.Length > 0)
		{
			return;
		}
		List<UIAtlas> atlases = new List<UIAtlas>();
		UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i].atlas != null && !atlases.Contains(sprites[i].atlas))
			{
				atlases.Add(sprites[i].atlas);
			}
		}
		List<UIFont> fonts = new List<UIFont>();
		UILabel[] labels = GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < labels.Length; i++)
		{
			if (labels[i].bitmapFont != null && !fonts.Contains(labels[i].bitmapFont))
			{
				fonts.Add(labels[i].bitmapFont);
			}
		}
		allAtlas = atlases.ToArray();
		allFonts = fonts.ToArray();
	}

	/// <summary>
	/// Makes the screen reachable from its Lua table as luaModelName.padBase.
	/// </summary>
	public void LoadScript(LuaState l)
	{
		luaState = l;
		if (l != null && !string.IsNullOrEmpty(luaModelName))
		{
			l[luaModelName + ".padBase"] = this;
		}
	}

	/// <summary>
	/// Runs the table's OInit (the call the HUD makes after a Lua reload).
	/// </summary>
	public void InitScript()
	{
		if (luaState == null || string.IsNullOrEmpty(luaModelName))
		{
			return;
		}
		LuaFunction init = luaState.getFunction(luaModelName + ".OInit");
		if (init != null)
		{
			init.call();
		}
	}

	public void OnUnload()
	{
		if (luaState != null && !string.IsNullOrEmpty(luaModelName))
		{
			luaState[luaModelName + ".padBase"] = null;
		}
		luaState = null;
	}
}
