using System;
using System.Collections.Generic;
using System.Reflection;
using Cross;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The player: the character record (characterInfo) and the worn titles, and the scene object
/// (Instance) the player's model hangs under.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public static PlayerManager Instance;
	public static RoleInfo characterInfo = new RoleInfo();
	public static Chks chks = new Chks();
	public static BagPacks bagPacks = new BagPacks();

	/// <summary>Everything in view that can be targeted (the player, players, monsters, NPCs), by iid.</summary>
	public Dictionary<uint, BaseController> Recipients = new Dictionary<uint, BaseController>();
	/// <summary>The player's own controller (set when it spawns).</summary>
	public PlayController PlayerController;
	public Mission mission = new Mission();

	/// <summary>The camera the world is seen through (head bars and names are placed with it).</summary>
	public Camera cameraCurrent;

	/// <summary>The shaders of the player's and the other players' skins and weapons (set on the scene object).</summary>
	public Shader mainRoleSkinShader;
	public Shader mainRoleWeaponShader;
	public Shader remotePlayerSkinShader;
	public Shader remotePlayerWeaponShader;
	/// <summary>The mark shown where the ground was clicked to walk to.</summary>
	public GameObject clickSign;

	/// <summary>The marks under the chosen targets: slot 0 the attack target, slot 1 the clicked one.</summary>
	private Dictionary<int, GameObject> _selectRoots = new Dictionary<int, GameObject>();

	/// <summary>Attribute conditions of the configs: {name, min, max} on a character field.</summary>
	public class Chks
	{
		/// <summary>
		/// True when the character's field chk["name"] (level when unnamed; or val, when val is 0
		/// or more) lies in [chk["min"], chk["max"]]; a bound that is missing does not limit.
		/// </summary>
		public bool attchk(RoleInfo role, Variant chk, int val = -1)
		{
			if (chk == null)
				return true;
			long v = val;
			if (val < 0)
			{
				string name = chk.ContainsKey("name") ? chk["name"]._str : "level";
				FieldInfo f = typeof(RoleInfo).GetField(name);
				PropertyInfo p = typeof(RoleInfo).GetProperty(name);
				object o = f != null ? f.GetValue(role) : (p != null ? p.GetValue(role, null) : null);
				if (o == null)
					return false;
				v = System.Convert.ToInt64(o);
			}
			if (chk.ContainsKey("min") && v < chk["min"]._long)
				return false;
			if (chk.ContainsKey("max") && v > chk["max"]._long)
				return false;
			return true;
		}
	}

	void Awake()
	{
		Instance = this;
		cameraCurrent = Camera.main;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	/// <summary>Puts the selection mark of a slot under the target.</summary>
	public void AddSelectRoot(BaseController target, int slot)
	{
		GameObject mark;
		if (!_selectRoots.TryGetValue(slot, out mark) || mark == null)
		{
			mark = new GameObject("SelectRoot" + slot);
			_selectRoots[slot] = mark;
		}
		mark.transform.SetParent(target.CacheTrans != null ? target.CacheTrans : target.transform, false);
		mark.SetActive(true);
	}

	public void RemoveSelectRoot(int slot)
	{
		GameObject mark;
		if (_selectRoots.TryGetValue(slot, out mark) && mark != null)
		{
			mark.transform.SetParent(transform, false);
			mark.SetActive(false);
		}
	}

	public void HideClickSign()
	{
		if (clickSign != null)
			clickSign.SetActive(false);
	}

	public string getPlayerName()
	{
		return characterInfo.name;
	}

	/// <summary>The titles the player wears (characterInfo.achs).</summary>
	public List<uint> GetActAchives()
	{
		return characterInfo.achs;
	}

	/// <summary>A title put on: kept, and shown over the player's head (AchivesData's head-only change calls only this).</summary>
	public void AddAchive(uint id)
	{
		if (!characterInfo.achs.Contains(id))
			characterInfo.achs.Add(id);
		ShowHeadTitle(id, true);
	}

	public void RemoveAchive(uint id)
	{
		characterInfo.achs.Remove(id);
		ShowHeadTitle(id, false);
	}

	void ShowHeadTitle(uint id, bool show)
	{
		if (PlayController.Instance != null && GUIManager.headsDisplay != null)
			GUIManager.headsDisplay.UpdateTitles(PlayController.Instance, show, SystemManager.database.GetLanguagePark("achive", id.ToString()));
	}

	/// <summary>
	/// The mission track: a line (tp: the mission id, type: 2 the main story (line 1), 7 a branch,
	/// str: "name^goal counts") for each accepted mission, shown on the main screen's tracker;
	/// and each mission's goals against the player's progress.
	/// </summary>
	public class Mission
	{
		public List<Variant> _content = new List<Variant>();

		/// <summary>Builds the track from the accepted missions (line: the story line shown first, 0 for all).</summary>
		public void setMissions(int line)
		{
			RefreshMisTrack(string.Empty);
		}

		/// <summary>Rebuilds and shows the track; a non-empty color colours the goal counts.</summary>
		public void RefreshMisTrack(string color)
		{
			_content = new List<Variant>();
			foreach (uint misid in GameDataManager.missionData.get_accepted())
			{
				Variant conf = LoadConfigManager.svrMissionConfig.get_mission_conf(misid, characterInfo.camp);
				if (conf == null)
					continue;
				Variant line = get_goal_detail(conf, null, color, "trans", true);
				string name = conf.ContainsKey("name") ? conf["name"]._str : string.Empty;
				line["tp"] = (int)misid;
				line["type"] = conf["line"]._int == 1 ? 2 : 7;
				line["str"] = name + "^" + line["desc"]._str.Substring(name.Length).Trim();
				_content.Add(line);
			}
			if (GUIManager.MainGUIPanel != null)
				GUIManager.MainGUIPanel.SetTaskTrack(_content);
		}

		/// <summary>
		/// A mission's goals against the progress (info, else the accepted mission's): complete when
		/// accepted and every goal's count is reached; desc is the name and "cur/cnt" per goal.
		/// </summary>
		public Variant get_goal_detail(Variant misconf, Variant info, string color, string trans, bool accept)
		{
			Variant res = new Variant();
			uint misid = misconf["id"]._uint;
			if (info == null)
				info = GameDataManager.missionData.get_accept_mis_info(misid);
			bool complete = accept;
			string str = misconf.ContainsKey("name") ? misconf["name"]._str : string.Empty;
			if (misconf.ContainsKey("goal"))
			{
				Variant goals = misconf["goal"].isArr ? misconf["goal"] : null;
				int n = goals != null ? goals.Count : 1;
				for (int i = 0; i < n; i++)
				{
					Variant g = goals != null ? goals[i] : misconf["goal"];
					int need = g["cnt"]._int;
					int cur = info != null && info.ContainsKey("cnt") ? (info["cnt"].isArr ? info["cnt"][i]._int : info["cnt"]._int) : 0;
					if (cur < need)
						complete = false;
					string cnt = Math.Min(cur, need) + "/" + need;
					str += " " + (string.IsNullOrEmpty(color) ? cnt : "[" + color.TrimStart('#') + "]" + cnt + "[-]");
				}
			}
			res["complete"] = complete;
			res["desc"] = str;
			return res;
		}

		/// <summary>Starts the mission's auto-run (the walking is the player controller's part).</summary>
		public void AutoMis(uint misid)
		{
		}
	}

	/// <summary>The floating texts (damage, healing) over a unit of that GUID, starting from its transform.</summary>
	public void AddHeadHudText(uint guid, Transform target)
	{
		if (HeadTextEffectManager.Instance == null)
			return;
		HeadTextEffectManager.Instance.AddParticipant(guid);
		HeadTextDisplay display = HeadTextEffectManager.GetHeadTextDisplayByPlayerId(guid);
		if (display != null)
			display.target = target;
	}

	/// <summary>The player's head bar starts from the record's hp.</summary>
	public void InitialHudtext(PlayController pc)
	{
		if (HeadTextEffectManager.Instance != null)
			HeadTextEffectManager.Instance.UpdateHpShow(pc.GUID, characterInfo.hp, characterInfo.max_hp);
	}

	/// <summary>The member mark by the name over a unit (hide: not a member).</summary>
	public void SetVipName(BaseController bc, uint vip, bool hide)
	{
		if (GUIManager.headsDisplay != null)
			GUIManager.headsDisplay.UpdateVip(bc, !hide, vip);
	}

	/// <summary>The configured buff skills the player has learned, cast by themselves in a fight.</summary>
	public List<uint> GetAutoBuffSkill()
	{
		List<uint> res = new List<uint>();
		Variant conf = LoadConfigManager.clientGeneralConfig.get_buffSkill();
		if (conf == null)
			return res;
		List<Variant> ids = conf.isArr ? conf._arr : new List<Variant> { conf };
		for (int i = 0; i < ids.Count; i++)
		{
			uint skid = ids[i].ContainsKey("id") ? ids[i]["id"]._uint : ids[i]._uint;
			if (GameDataManager.skillData.isLearnSkill((int)skid))
				res.Add(skid);
		}
		return res;
	}

	/// <summary>With the whole title list in: a worn title the player no longer owns is taken off.</summary>
	public void initPlatAchives()
	{
		List<msg_achives> owned = GameDataManager.achivesData.GetAchives();
		for (int i = characterInfo.achs.Count - 1; i >= 0; i--)
		{
			bool has = false;
			for (int j = 0; j < owned.Count; j++)
			{
				if (owned[j].id == characterInfo.achs[i])
					has = true;
			}
			if (!has)
				characterInfo.achs.RemoveAt(i);
		}
	}

	/// <summary>The units whose timed states run out while they are on the map.</summary>
	private List<BaseController> _waitingStates = new List<BaseController>();

	/// <summary>A unit that entered the map: its states are dropped as their time ends.</summary>
	public void AddWaitingState(BaseController bc)
	{
		if (bc != null && !_waitingStates.Contains(bc))
			_waitingStates.Add(bc);
	}

	void Update()
	{
		for (int i = _waitingStates.Count - 1; i >= 0; i--)
		{
			if (_waitingStates[i] == null || _waitingStates[i].IsRemoved)
				_waitingStates.RemoveAt(i);
			else
				_waitingStates[i].UpdateStates();
		}
	}

	/// <summary>Leaving the map: nothing waits on the units about to go.</summary>
	public void ClearAllDelayAction()
	{
		_waitingStates.Clear();
		StopAllCoroutines();
	}

	/// <summary>The noble rank under a unit's name (its name for the rank and camp), or none.</summary>
	public void SetnNobName(BaseController bc, int noblv, int camp, bool show)
	{
		if (GUIManager.headsDisplay == null)
			return;
		string name = show && noblv > 0 ? SystemManager.database.GetLanguagePark("nobility_name", noblv + "_" + camp) : string.Empty;
		GUIManager.headsDisplay.UpdateWuxun(bc, name, show);
	}

	/// <summary>Loads the effects of the player's skill books ahead (art only: nothing to load here).</summary>
	public void CachelPlayerBookSkills()
	{
	}

	/// <summary>
	/// Whether the player's class moves onto its target in a shift attack (classes 1 and 2, as
	/// PlayController plays it); their combo skills reach as far as the skill's effect radius.
	/// </summary>
	public bool MajorShiftAttack()
	{
		return characterInfo.carr == 1 || characterInfo.carr == 2;
	}
}
