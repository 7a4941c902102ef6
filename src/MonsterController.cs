using System.Collections;
using NetSocket.Request;
using UnityEngine;

/// <summary>A monster or boss on the map: its monster id (mid), whether it speaks lines, and
/// whether it is dead or has left. Bosses are marked ObjectType.Boss by whoever spawns them.</summary>
public class MonsterController : BaseController
{
	public int mid;
	public bool Cantalk;
	public bool left;

	void Awake()
	{
		ObType = ObjectType.Monster;
	}

	public bool isDead()
	{
		return ObState == ObjectState.Death;
	}

	/// <summary>True once the monster has left the map (removed by the server).</summary>
	public bool IsLeave()
	{
		return left || IsRemoved;
	}

	/// <summary>
	/// A monster the server announced (s2c_monster_enter_zone): a new object that takes its place
	/// on the map once the map change under way is over, with the model of its monster row.
	/// </summary>
	public static MonsterController Create(monstersC info)
	{
		MonsterController mc = new GameObject("monster_" + info.iid).AddComponent<MonsterController>();
		GameManager.assetBundleNew.StartCoroutine(mc._Spawn(info));
		return mc;
	}

	IEnumerator _Spawn(monstersC info)
	{
		IID = info.iid;
		mid = (int)info.mid;
		components.attr = new Nordarix.AttributeInfo(this);
		components.attr.monsterInfo = info;
		components.attr.monsterTemplate = SystemManager.database.GetMonster(mid);
		// The map change that brought it clears the old map's monsters first; one begun since takes
		// it with the map it stood on.
		int change = SystemManager.mapChanges;
		while (SystemManager.IsChangingMap)
			yield return null;
		if (change != SystemManager.mapChanges)
		{
			RemoveFromScene();
			yield break;
		}
		Monster row = components.attr.monsterTemplate;
		if (row != null)
		{
			// A boss is a monster whose row has the head sprite of the boss health bar.
			if (!string.IsNullOrEmpty(row.BossIcon))
				ObType = ObjectType.Boss;
			AssetBundles.ABLoadInfo abinfo = GameManager.assetBundleNew.CreateModelAB(row.modelId, false, true, true, false);
			while (!abinfo.IsDone)
				yield return null;
			CoreModel = abinfo.objInst as GameObject;
		}
		if (IsRemoved)
		{
			if (CoreModel != null)
				Destroy(CoreModel);
			yield break;
		}
		MainObject = gameObject;
		CacheTrans = transform;
		GUID = GetGUID();
		if (CoreModel != null)
		{
			CoreModel.transform.SetParent(CacheTrans);
			CoreModel.transform.localPosition = Vector3.zero;
		}
		SetEntityPosition(APP.GetGamePos(new Vector3(info.x, 0f, info.y)));
		// The things a level's guide has the player collect are not fought.
		Cross.Variant conf = GUIManager.CopyGuidePanel != null ? GUIManager.CopyGuidePanel._curClientConf : null;
		if (conf != null && conf.ContainsKey("collect_mons"))
		{
			foreach (Cross.Variant c in conf["collect_mons"]._arr)
				is_collect |= c["mid"]._uint == info.mid;
		}
		isModelSpawnedOver = true;
		IsInitial = true;
		ModelReadyInit(false);
		Cross.Variant mon = LoadConfigManager.svrMonsterConfig.get_monster_data(info.mid);
		if (mon != null && mon.ContainsKey("hp"))
			components.health.maxHp = components.health.currenthp = mon["hp"]._int;
		PlayerManager.Instance.AddHeadHudText(GUID, CacheTrans);
		if (GUIManager.headsDisplay)
		{
			mHeadInfoIndex = GUIManager.headsDisplay.AddHeadInfo(CoreModel != null ? CoreModel : MainObject, (int)ObType, Name, 0u);
			GUIManager.headsDisplay.UpdateHeadDisplay(this);
			// A monster with lines for the player's level (the monster speech table) says one.
			Cantalk = SystemManager.database.BossTalkTips((int)PlayerManager.characterInfo.level, mid) != null;
			if (Cantalk)
				GUIManager.headsDisplay.MonsterSpeak(this, true);
		}
		MonsterManager.Instance.AddMonster(this);
	}

	/// <summary>Its speech bubble follows it, and hides once it is dead or gone.</summary>
	void LateUpdate()
	{
		if (Cantalk && GUIManager.headsDisplay)
			GUIManager.headsDisplay.Updatemonstertalkpos(this);
	}

	/// <summary>Taken off the map, it takes its speech bubble with it (its LateUpdate runs no more).</summary>
	public override void RemoveFromScene()
	{
		base.RemoveFromScene();
		if (Cantalk && GUIManager.headsDisplay)
			GUIManager.headsDisplay.Updatemonstertalkpos(this);
	}

	/// <summary>Killed: it falls, and after delay seconds its body leaves the map.</summary>
	public override void OnDeath(int dieType, float delay, BaseController src)
	{
		base.OnDeath(dieType, delay, src);
		Invoke("Leave", delay);
	}

	/// <summary>The monster leaves the map (its body after death).</summary>
	public void Leave()
	{
		left = true;
		MonsterManager.Instance.RemoveMonster(IID);
		RemoveFromScene();
	}
}
