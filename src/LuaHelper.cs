using System;
using UnityEngine;

/// <summary>
/// Loads and releases the screens' big textures by name through LuaPanelManager's counted
/// cache (also reachable from the Lua scripts).
/// </summary>
public static class LuaHelper
{
	/// <summary>
	/// Loads a texture (one more reference when already loaded) and hands it to done.
	/// </summary>
	public static void LoadTexture(string name, Action<Texture2D> done)
	{
		LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadTexture2D(name, done));
	}

	/// <summary>
	/// Gives up one reference to a loaded texture or atlas; the last one releases it.
	/// </summary>
	public static void UnloadObject(string name)
	{
		LuaPanelManager.AtlasDownloadInfo info = LuaPanelManager.Instance.GetAtlas(name);
		if (info != null)
		{
			info.Unload();
		}
	}

	/// <summary>
	/// Drops the game-message listeners the Lua scripts registered, before the scripts reload or
	/// go; the scripts here register none.
	/// </summary>
	public static void RemoveAllCachedListenMessage()
	{
	}
}
