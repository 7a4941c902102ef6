using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every unit on the map (the player, remote players, monsters, NPCs, mounts, drops): its
/// ids, kind and state, the objects it is made of, and the side it stands on.
/// </summary>
public class BaseController : MonoBehaviour
{
	/// <summary>The parts that give the unit its attributes, life, mana, movement, skills, AI,
	/// equipment and pets.</summary>
	public class ControllerComponents
	{
		public Nordarix.AttributeInfo attr;
		public Nordarix.Health health;
		public Nordarix.Magic magic;
		public Locomotor locomotor;
		public SkillMgr skillmgr;
		public AImgr aiMgr;
		public Nordarix.EquipModelMgr equipModelMgr;
		public PetMgr petMgr = new PetMgr();
	}

	/// <summary>The player's pets, which follow him.</summary>
	public class PetMgr
	{
		public BaseController elfcontroller;
		public BaseController baobaocontroller;
	}

	/// <summary>What the loaded model offers: its bind points, the anchor of the head name and its
	/// skinned meshes.</summary>
	public class ModelInfo
	{
		public PartBindTransform equipBindTransform;
		public Transform nameTrans;
		public SkinnedMeshRenderer[] skinnedMeshRenders = new SkinnedMeshRenderer[0];
	}

	private static uint _nextGUID = 0;

	public ControllerComponents components = new ControllerComponents();
	[NonSerialized] public Nordarix.AnimStateHelper AnimState;
	public CharacterGene characterGene;
	public ModelInfo cacheModelInfo;
	/// <summary>Equipment models shown on the unit (item template ids).</summary>
	public List<uint> showEquips = new List<uint>();

	/// <summary>The server's id of the unit (NPCs: nid + 100000000).</summary>
	public uint IID;
	/// <summary>The client's own id of the unit, from GetGUID; head texts are keyed by it.</summary>
	public uint GUID;
	/// <summary>The unit's name as its record holds it (the player's, a remote player's, the NPC's or
	/// the monster's template); "" before the unit has one.</summary>
	public string Name
	{
		get
		{
			Nordarix.AttributeInfo a = components == null ? null : components.attr;
			if (a == null)
				return "";
			if (a.characterInfo != null)
				return a.characterInfo.name;
			if (a.RemotePlayerInfo != null)
				return a.RemotePlayerInfo.name;
			if (a.npcTemplate != null)
				return a.npcTemplate.name ?? "";
			return a.monsterTemplate != null && a.monsterTemplate.name != null ? a.monsterTemplate.name : "";
		}
	}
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

	/// <summary>Gets off the mount, keeping it to ride again (HideMount state): the rider stands
	/// where the mount stood.</summary>
	public virtual void HideMount()
	{
		if (readyState != eReadyState.Mount)
		{
			return;
		}
		readyState = eReadyState.HideMount;
		if (mountController != null && mountController.MainObject != null)
		{
			CacheTrans.SetParent(null);
			mountController.MainObject.SetActive(false);
		}
	}

	/// <summary>Gets back on the mount hidden by HideMount: the mount stands where the rider
	/// stands, the rider on its bind point.</summary>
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
			mountController.CacheTrans.position = CacheTrans.position;
			mountController.CacheTrans.rotation = CacheTrans.rotation;
			Transform seat = mountController.cacheModelInfo.equipBindTransform.GetBindParent(mountBindPoint) ?? mountController.CacheTrans;
			CacheTrans.SetParent(seat);
			CacheTrans.localPosition = Vector3.zero;
			CacheTrans.localRotation = Quaternion.identity;
		}
	}

	/// <summary>The model of the mount the unit has (0: none) and the bind point of its model the rider sits on.</summary>
	int mountModelId;
	string mountBindPoint;

	/// <summary>
	/// The unit's mount is of model modelId (mountModelAsset; 0: none): a unit of its own
	/// (ObjectType.Mount) that carries the rider and moves for it (GetReadyBc). The unit gets on a
	/// new mount, unless it had got off the old one (HideMount); a mount taken away sets it down.
	/// A unit not yet set up gets it with its model (ModelReadyInit).
	/// </summary>
	public void SetMount(int modelId)
	{
		if (modelId == mountModelId || !IsCompInitialed_get)
		{
			return;
		}
		bool off = readyState == eReadyState.HideMount;
		if (mountController != null)
		{
			HideMount();
			Destroy(mountController.MainObject);
			mountController = null;
			readyState = eReadyState.Normal;
		}
		mountModelId = modelId;
		if (modelId > 0)
		{
			StartCoroutine(_SpawnMount(modelId, off));
		}
	}

	System.Collections.IEnumerator _SpawnMount(int modelId, bool off)
	{
		AssetBundles.ABLoadInfo ab = GameManager.assetBundleNew.CreateModelAB(modelId, false, true, true, false);
		while (!ab.IsDone)
		{
			yield return null;
		}
		if (modelId != mountModelId || mountController != null || IsRemoved)
		{
			Destroy(ab.objInst);
			yield break;
		}
		BaseController mount = new GameObject("mount_" + modelId).AddComponent<BaseController>();
		mount.ObType = ObjectType.Mount;
		mount.MainObject = mount.gameObject;
		mount.CacheTrans = mount.transform;
		mount.CoreModel = ab.objInst as GameObject;
		if (mount.CoreModel != null)
		{
			mount.CoreModel.transform.SetParent(mount.CacheTrans);
			mount.CoreModel.transform.localPosition = Vector3.zero;
		}
		mount.components.attr = components.attr;
		mount.IsInitial = true;
		mount.isModelSpawnedOver = true;
		mount.ModelReadyInit(false);
		BaseModelTemplate model = SystemManager.database.GetModle(modelId);
		mountBindPoint = model != null ? model.bindPoint : null;
		mountController = mount;
		mount.MainObject.SetActive(false);
		readyState = eReadyState.HideMount;
		if (!off)
		{
			ShowMount();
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

	/// <summary>
	/// Sets the unit's parts up once its model (CoreModel) is in place: model info, animation,
	/// life, mana, movement, skills and equipment.
	/// </summary>
	public void ModelReadyInit(bool isFake)
	{
		cacheModelInfo = new ModelInfo();
		if (characterGene != null && characterGene.partBindTransform != null)
		{
			cacheModelInfo.equipBindTransform = characterGene.partBindTransform;
		}
		else
		{
			cacheModelInfo.equipBindTransform = new PartBindTransform();
			cacheModelInfo.equipBindTransform.StartBindTransform(CoreModel != null ? CoreModel.transform : CacheTrans);
		}
		cacheModelInfo.nameTrans = cacheModelInfo.equipBindTransform.GetBindParent("name");
		if (CoreModel != null)
		{
			cacheModelInfo.skinnedMeshRenders = CoreModel.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		}

		GameObject animObj = CoreModel != null ? CoreModel : MainObject;
		// The model is ready: shown (CharacterGene leaves a new body hidden), so its Animator and skin are found.
		animObj.SetActive(true);
		AnimState = animObj.GetComponent<Nordarix.AnimStateHelper>();
		if (AnimState == null)
		{
			AnimState = animObj.AddComponent<Nordarix.AnimStateHelper>();
		}
		AnimState.SetController(this, animObj.GetComponentInChildren<Animator>());

		if (components.health == null)
		{
			components.health = new Nordarix.Health(this);
		}
		if (components.magic == null)
		{
			components.magic = new Nordarix.Magic(this);
		}
		if (isFake)
		{
			return;
		}
		if (components.locomotor == null)
		{
			components.locomotor = MainObject.GetComponent<Locomotor>();
			if (components.locomotor == null)
			{
				components.locomotor = MainObject.AddComponent<Locomotor>();
			}
			components.locomotor.SetEntityScript(this);
		}
		if (components.skillmgr == null)
		{
			components.skillmgr = new SkillMgr(this);
		}
		// The player's worn ride (BagPacks) is his mount.
		if (ObType == ObjectType.MajorCharacter)
		{
			SetMount(PlayerManager.bagPacks.GetRideModelId());
		}
		if (components.equipModelMgr == null && characterGene != null &&
			(ObType == ObjectType.MajorCharacter || ObType == ObjectType.RemoteCharacter))
		{
			components.equipModelMgr = new Nordarix.EquipModelMgr();
			components.equipModelMgr.SetEntityScript(this);
		}
	}

	/// <summary>Shows the model of equipment tpid on the unit (refresh: redraw at once).</summary>
	public void AddShowEquip(uint tpid, bool refresh)
	{
		if (!showEquips.Contains(tpid))
		{
			showEquips.Add(tpid);
		}
	}

	/// <summary>True when the unit may cast now: alive and set up, not jumping, stunned, knocked
	/// down, carrying an NPC or flying on the dragon.</summary>
	public bool CanCastSkill()
	{
		if (!IsValid())
		{
			return false;
		}
		if (ObState == ObjectState.Jump || ObState == ObjectState.Stun || ObState == ObjectState.Knockdown)
		{
			return false;
		}
		return readyState != eReadyState.HugNpc && !isMountFly;
	}

	/// <summary>
	/// The unit died (dieType: how it falls, after delay seconds; src: the killer or null): it
	/// stops, plays its death and runs DieAction.
	/// </summary>
	public virtual void OnDeath(int dieType, float delay, BaseController src)
	{
		ObState = ObjectState.Death;
		if (components.locomotor != null)
		{
			components.locomotor._clearMovePoints();
		}
		if (AnimState != null)
		{
			AnimState.OnDead();
		}
		if (DieAction != null)
		{
			Action a = DieAction;
			DieAction = null;
			a();
		}
	}

	/// <summary>Back to life where the unit stands, with full hp.</summary>
	public void BaseRelive()
	{
		if (ObState == ObjectState.Death)
		{
			ObState = ObjectState.Idel;
		}
		CanShowName = true;
		if (components.health != null)
		{
			components.health.currenthp = components.health.maxHp;
		}
		if (AnimState != null)
		{
			AnimState.OnRelive();
		}
	}

	/// <summary>The player tells the server he stands at pos (a move that ends where it starts).</summary>
	public void SendStopMsg(Vector3 pos)
	{
		if (ObType != ObjectType.MajorCharacter)
		{
			return;
		}
		NetSocket.Request.c2s_move req = new NetSocket.Request.c2s_move();
		req.frm_x = (uint)(pos.x * 100f);
		req.frm_y = (uint)(pos.z * 100f);
		req.to_x = req.frm_x;
		req.to_y = req.frm_y;
		req.start_tm = (uint)NetSocket.Connection.cur_server_ms_tm;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>Drops the states on the unit whose time is over.</summary>
	public void UpdateStates()
	{
		if (components.attr == null || components.attr.mBaseAttrib == null)
		{
			return;
		}
		List<msg_state_par> states = components.attr.mBaseAttrib._selfStates;
		long now = NetSocket.Connection.cur_server_tm / 1000L;
		for (int i = states.Count - 1; i >= 0; i--)
		{
			if (states[i].end_tm > 0 && now > states[i].end_tm)
			{
				states.RemoveAt(i);
			}
		}
	}

	/// <summary>Redraws the effects of every state on the unit (after a map change).</summary>
	public void RecreateAllStateEff()
	{
		if (components.attr != null && components.attr.mBaseAttrib != null)
		{
			components.attr.mBaseAttrib.UpdateStateEffect();
		}
	}

	/// <summary>Refreshes the apprentice mark over the unit (drawing only).</summary>
	public void UpdateEduShow()
	{
	}

	public bool HasBaoBao()
	{
		return components.petMgr.baobaocontroller != null;
	}

	public bool HasElf()
	{
		return components.petMgr.elfcontroller != null;
	}

	/// <summary>Shows or hides the unit's pets (hidden on maps that hide pets).</summary>
	public void ShowHidePets(bool show)
	{
		BaseController[] pets = { components.petMgr.elfcontroller, components.petMgr.baobaocontroller };
		for (int i = 0; i < pets.Length; i++)
		{
			if (pets[i] != null && pets[i].MainObject != null)
			{
				pets[i].MainObject.SetActive(show);
			}
		}
	}

	/// <summary>Stops the state effects drawn on unit iid (before a map load; drawing only).</summary>
	public void StopAllStateEff(uint iid)
	{
	}

	/// <summary>Drops every state on the unit (showTip: tell the player).</summary>
	public void RemoveAllState(bool showTip)
	{
		if (components.attr != null && components.attr.mBaseAttrib != null)
		{
			components.attr.mBaseAttrib._selfStates.Clear();
		}
	}

	/// <summary>Places the unit on the ground at pos.</summary>
	public void SetEntityPosition(Vector3 pos)
	{
		if (CacheTrans != null)
		{
			CacheTrans.position = TerrainWorldManager.RaycastPos(pos);
		}
	}

	/// <summary>Takes the unit off the map: out of the recipients, its head label freed, its object
	/// deactivated at once (none of its behaviours runs again) and destroyed.</summary>
	public virtual void RemoveFromScene()
	{
		IsRemoved = true;
		gameObject.SetActive(false);
		BaseController listed;
		if (PlayerManager.Instance != null && PlayerManager.Instance.Recipients.TryGetValue(IID, out listed) && listed == this)
		{
			PlayerManager.Instance.Recipients.Remove(IID);
		}
		if (mHeadInfoIndex >= 0 && GUIManager.headsDisplay != null)
		{
			GUIManager.headsDisplay.RemoveHeadInfo(mHeadInfoIndex);
			mHeadInfoIndex = -1;
		}
		Destroy(gameObject);
	}
}
