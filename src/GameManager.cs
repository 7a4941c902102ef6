using System;
using System.Collections;
using AssetBundles;
using UnityEngine;

/// <summary>
/// The game's persistent root (kept across scenes): it holds the services the scripts reach
/// statically (asset loader, map ground, sound, object pool, effects, cutscenes, ground checks)
/// as components of its own object, the display settings and the frame-rate check.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public static AssetBundleManagerNew assetBundleNew;
	public static TerrainWorldManager terrainWorldManager;
	public static AudioManager audioManager;
	public static ObjectCacheManager objectCacheMgr;
	public static ParticleManager particle;
	public static CutSceneManager Cutscenemgr;
	public static CheckEnvironment checkEnvironment;

	/// <summary>
	/// The opening movie's loader while it plays (null when there is none).
	/// </summary>
	public static MovieLoading MovieUgui;

	/// <summary>
	/// Button sounds on.
	/// </summary>
	public static bool SoundSwith = true;

	/// <summary>
	/// Display level 0..3 of the settings screen ("ShowLevel"), and the level before the frame
	/// check lowered it.
	/// </summary>
	public int settingLevel = 3;
	private int settingBeforeCheck = -1;

	/// <summary>
	/// Most other players drawn at once (settings slider, 0..50).
	/// </summary>
	public int maxShowPlayers = 50;

	/// <summary>
	/// Frames a second below which the frame check lowers the display level.
	/// </summary>
	public float lowFps = 15f;

	private Coroutine fpsCheck;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		assetBundleNew = gameObject.AddComponent<AssetBundleManagerNew>();
		terrainWorldManager = gameObject.AddComponent<TerrainWorldManager>();
		audioManager = gameObject.AddComponent<AudioManager>();
		objectCacheMgr = gameObject.AddComponent<ObjectCacheManager>();
		particle = gameObject.AddComponent<ParticleManager>();
		Cutscenemgr = gameObject.AddComponent<CutSceneManager>();
		checkEnvironment = gameObject.AddComponent<CheckEnvironment>();
	}

	/// <summary>
	/// The Lua scripts load once every manager is awake (SystemManager says where they are).
	/// </summary>
	void Start()
	{
		new LuaBindingManager().Create();
	}

	public void UpdateSettingInfo(int level)
	{
		settingLevel = level;
	}

	/// <summary>At most count other players are shown: the models of those beyond it are hidden
	/// (their head labels with them), as NPCController hides a far NPC's; they stay in view.</summary>
	public void OnMaxSettingShowChange(int count)
	{
		maxShowPlayers = count;
		int shown = 0;
		foreach (RemotePlayerController rc in RemotePlayerManager.Instance.RemotePlayerControllers.Values)
			if (rc != null && rc.CoreModel != null)
				rc.CoreModel.SetActive(shown++ < count);
	}

	/// <summary>
	/// Measures the frame rate over 5 seconds; below lowFps the display level drops to 0 and
	/// onLow gets the rate.
	/// </summary>
	public void InitialFpsCheck(Action<int> onLow)
	{
		StopFpsCheck();
		fpsCheck = StartCoroutine(CheckFps(onLow));
	}

	private IEnumerator CheckFps(Action<int> onLow)
	{
		float start = Time.realtimeSinceStartup;
		int frames = 0;
		while (Time.realtimeSinceStartup - start < 5f)
		{
			frames++;
			yield return null;
		}
		int fps = (int)(frames / (Time.realtimeSinceStartup - start));
		fpsCheck = null;
		if (fps < lowFps)
		{
			settingBeforeCheck = settingLevel;
			UpdateSettingInfo(0);
			if (onLow != null)
			{
				onLow(fps);
			}
		}
	}

	public void StopFpsCheck()
	{
		if (fpsCheck != null)
		{
			StopCoroutine(fpsCheck);
			fpsCheck = null;
		}
	}

	/// <summary>
	/// Puts back the display level the frame check lowered.
	/// </summary>
	public void SwitchSettingBack()
	{
		if (settingBeforeCheck >= 0)
		{
			UpdateSettingInfo(settingBeforeCheck);
			settingBeforeCheck = -1;
		}
	}

	/// <summary>
	/// Loads the players' shadow ahead of the character screen (engine art).
	/// </summary>
	public void CacheShadow()
	{
	}

	/// <summary>
	/// Leaving the game world: the pooled objects go.
	/// </summary>
	public void ClearAllCache()
	{
		objectCacheMgr.DispawnAllAudio();
	}

	/// <summary>
	/// Changing map: what belonged to the old map goes.
	/// </summary>
	public void ClearMapReliedCaches()
	{
	}
}
