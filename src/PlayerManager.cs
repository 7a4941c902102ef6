using System.Collections.Generic;
using System.Reflection;
using Cross;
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

	/// <summary>Everything in view that can be targeted (the player, players, monsters, NPCs), by iid.</summary>
	public Dictionary<uint, BaseController> Recipients = new Dictionary<uint, BaseController>();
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

	public void AddAchive(uint id)
	{
		if (!characterInfo.achs.Contains(id))
			characterInfo.achs.Add(id);
	}

	public void RemoveAchive(uint id)
	{
		characterInfo.achs.Remove(id);
	}
}
