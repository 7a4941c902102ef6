using System;
using UnityEngine;

/// <summary>
/// Base of every unit on the map (the player, remote players, monsters, NPCs, mounts, drops): its
/// ids, kind and state, the objects it is made of, and the side it stands on.
/// </summary>
public class BaseController : MonoBehaviour
{
	private static uint _nextGUID = 0;

	/// <summary>The server's id of the unit (NPCs: nid + 100000000).</summary>
	public uint IID;
	/// <summary>The client's own id of the unit, from GetGUID; head texts are keyed by it.</summary>
	public uint GUID;
	public string Name = "";
	public ObjectType ObType;
	public ObjectState ObState = ObjectState.Idel;
	public eReadyState readyState = eReadyState.Normal;
	public AllianceType allianceType = AllianceType.None;

	/// <summary>The object the controller sits on, its transform and the visible model under it
	/// (set when the unit spawns, not from the prefab).</summary>
	[NonSerialized] public GameObject MainObject;
	[NonSerialized] public Transform CacheTrans;
	[NonSerialized] public GameObject CoreModel;
	[NonSerialized] public Transform shadow;
	/// <summary>The mount's controller while riding (GetReadyBc moves it instead of the rider).</summary>
	[NonSerialized] public BaseController mountController;

	/// <summary>Index of the head label in HeadsDisplay (-1: none).</summary>
	public int mHeadInfoIndex = -1;
	public int Carr;
	public bool IsInitial;
	public bool isModelSpawnedOver;
	public bool IsRemoved;
	public bool isJoyStick;
	public bool isMountFly;
	public bool is_collect;
	public bool CanShowName = true;
	/// <summary>Realtime of the last action; auto-play restarts after a long idle.</summary>
	public float idelTime;
	/// <summary>Run once when this unit dies (a locked-on attacker stops its AI).</summary>
	public Action DieAction;

	/// <summary>State-driven move action ("a11", "a13"), or "" for none.</summary>
	protected string stateMvaction = "";
	protected bool shieldOn;
	protected bool cutsceneHide;

	/// <summary>A new client id, one higher than the last.</summary>
	public static uint GetGUID()
	{
		_nextGUID++;
		return _nextGUID;
	}

	/// <summary>True once the model is in place and the unit has been set up.</summary>
	public bool IsCompInitialed_get
	{
		get { return IsInitial && isModelSpawnedOver && !IsRemoved && CacheTrans != null; }
	}

	/// <summary>True while the unit is set up, in the scene and alive.</summary>
	public bool IsValid()
	{
		return IsCompInitialed_get && MainObject != null && ObState != ObjectState.Death;
	}

	/// <summary>
	/// The controller that moves: the mount while riding, else the unit itself; null while dead or
	/// not set up.
	/// </summary>
	public BaseController GetReadyBc()
	{
		if (!IsCompInitialed_get || ObState == ObjectState.Death)
		{
			return null;
		}
		if (readyState == eReadyState.Mount && mountController != null)
		{
			return mountController;
		}
		return this;
	}

	/// <summary>Turns the unit (or its mount) to face a map position on the ground plane.</summary>
	public void LookAtTargePos(Vector2 pos)
	{
		BaseController bc = GetReadyBc();
		if (bc == null)
		{
			return;
		}
		Vector3 p = bc.CacheTrans.position;
		if (pos.x == p.x && pos.y == p.z)
		{
			return;
		}
		bc.CacheTrans.LookAt(new Vector3(pos.x, p.y, pos.y));
	}

	/// <summary>Gets off the mount, keeping it to ride again (HideMount state).</summary>
	public virtual void HideMount()
	{
		if (readyState != eReadyState.Mount)
		{
			return;
		}
		readyState = eReadyState.HideMount;
		if (mountController != null && mountController.MainObject != null)
		{
			mountController.MainObject.SetActive(false);
		}
	}

	/// <summary>Gets back on the mount hidden by HideMount.</summary>
	public virtual void ShowMount()
	{
		if (readyState != eReadyState.HideMount)
		{
			return;
		}
		readyState = eReadyState.Mount;
		if (mountController != null && mountController.MainObject != null)
		{
			mountController.MainObject.SetActive(true);
		}
	}

	/// <summary>
	/// True when target is a unit this one may attack: monsters and bosses against players, players
	/// against monsters, and players marked as enemies (camp, guild or PK) against each other.
	/// </summary>
	public bool isEnemy(BaseController target)
	{
		if (target == null || target == this || !IsFightUnit(target.ObType) || !IsFightUnit(ObType))
		{
			return false;
		}
		bool selfMonster = IsMonsterType(ObType);
		bool targetMonster = IsMonsterType(target.ObType);
		if (selfMonster != targetMonster)
		{
			return true;
		}
		if (selfMonster)
		{
			return false;
		}
		if (ObType == ObjectType.MajorCharacter)
		{
			return target.allianceType == AllianceType.EnemyCharacter;
		}
		if (target.ObType == ObjectType.MajorCharacter)
		{
			return allianceType == AllianceType.EnemyCharacter;
		}
		return false;
	}

	/// <summary>
	/// True when target stands on this unit's side: itself (when includeSelf), teammates, or
	/// non-enemy units of the same kind.
	/// </summary>
	public bool isFriend(BaseController target, bool includeSelf = true)
	{
		if (target == null)
		{
			return false;
		}
		if (target == this)
		{
			return includeSelf;
		}
		if (!IsFightUnit(target.ObType) || IsMonsterType(target.ObType) != IsMonsterType(ObType))
		{
			return false;
		}
		return !isEnemy(target);
	}

	static bool IsMonsterType(ObjectType t)
	{
		return t == ObjectType.Monster || t == ObjectType.Boss;
	}

	static bool IsFightUnit(ObjectType t)
	{
		return t == ObjectType.MajorCharacter || t == ObjectType.RemoteCharacter || t == ObjectType.Monster || t == ObjectType.Boss;
	}

	/// <summary>True while a state gives the unit its own run action (see GetStateMvaction).</summary>
	public bool IsMvaction()
	{
		return !string.IsNullOrEmpty(stateMvaction);
	}

	public string GetStateMvaction()
	{
		return stateMvaction;
	}

	/// <summary>True while a shield state absorbs hits.</summary>
	public bool IsShield()
	{
		return shieldOn;
	}

	/// <summary>A hit broke the shield: the shield state ends.</summary>
	public void OnShieldStateExit()
	{
		shieldOn = false;
	}

	/// <summary>True while a cutscene hides the unit; hidden units are not targeted.</summary>
	public bool isCutsceneHide()
	{
		return cutsceneHide;
	}
}
