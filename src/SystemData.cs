using Cross;
using UnityEngine;

/// <summary>
/// The player's settings: auto-fight and pick-up choices (_autoData), potion thresholds
/// (_defaultData), sound (_systemData), kept in PlayerPrefs under the key of each setting.
/// </summary>
public class SystemData
{
	public Variant _autoData = new Variant();
	public Variant _defaultData = new Variant();
	public Variant _systemData = new Variant();

	public SystemData()
	{
		string[] autoKeys = { "autoPickAll", "autoPickAllEqp", "autoPickExt", "autoPickExtpurple", "autoPickStone",
			"autoPickMater", "autoPickOther", "autoPickDrugs", "autoPickGold", "autoUseAngerySkil", "autoUseCloakSkil",
			"autoReauto", "autoRespawn" };
		// The settings screen keeps "true"/"false", its "pick up all" tap "True"/"False".
		for (int i = 0; i < autoKeys.Length; i++)
			_autoData[autoKeys[i]] = PlayerPrefs.GetString(autoKeys[i], "false").ToLower() == "true";
		_autoData["autoMap"] = (int)_prefFloat("autoMap", 0);
		_defaultData["autoHp"] = PlayerPrefs.GetString("autoHp", "true") == "true";
		_defaultData["autoMp"] = PlayerPrefs.GetString("autoMp", "true") == "true";
		_defaultData["autoBuyAll"] = PlayerPrefs.GetString("autoBuyAll", "false") == "true";
		_defaultData["autoHpValue"] = _prefFloat("autoHpValue", 0.5f);
		_defaultData["autoMpValue"] = _prefFloat("autoMpValue", 0.5f);
		_systemData["music"] = PlayerPrefs.GetString("music", "true") == "true";
		_systemData["sound"] = PlayerPrefs.GetString("sound", "true") == "true";
		_systemData["musicValue"] = _prefFloat("musicValue", 1f);
		_systemData["soundValue"] = _prefFloat("soundValue", 1f);
	}

	private static float _prefFloat(string key, float def)
	{
		float v;
		return float.TryParse(PlayerPrefs.GetString(key, string.Empty), out v) ? v : def;
	}

	/// <summary>Share of max hp under which a potion is taken.</summary>
	public float autoHp
	{
		get { return _defaultData["autoHpValue"]._float; }
		set { _defaultData["autoHpValue"] = value; }
	}

	public float autoMp
	{
		get { return _defaultData["autoMpValue"]._float; }
		set { _defaultData["autoMpValue"] = value; }
	}

	/// <summary>Auto-fight starts again by itself after a map change.</summary>
	public bool autoReauto
	{
		get { return _autoData["autoReauto"]._bool; }
		set { _autoData["autoReauto"] = value; }
	}

	public string get_cache_data(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public void set_cache_data(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
