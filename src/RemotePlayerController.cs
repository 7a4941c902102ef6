using System.Collections;
using NetSocket.Request;
using UnityEngine;

/// <summary>Another player on the map, moved by the server's messages.</summary>
public class RemotePlayerController : BaseController
{
	/// <summary>Announced while a map change is under way: it stands on the map being entered, and
	/// the change's clearing of the old map's players leaves it.</summary>
	public bool forNextMap;

	void Awake()
	{
		ObType = ObjectType.RemoteCharacter;
	}

	/// <summary>
	/// A player the server announced (s2c_player_enter_zone): a new object in view at once, whose
	/// model (its class and sex, as the player's own) takes its place once the map change under
	/// way is over.
	/// </summary>
	public static RemotePlayerController Create(playersC p)
	{
		RemotePlayerInfo info = new RemotePlayerInfo();
		info.iid = p.iid;
		info.cid = p.cid;
		info.name = p.name;
		info.carr = p.carr;
		info.sex = p.sex;
		info.level = p.level;
		info.camp = p.camp;
		info.clanid = p.clanid;
		RemotePlayerController old;
		if (RemotePlayerManager.Instance.RemotePlayerControllers.TryGetValue(p.iid, out old) && old != null)
			old.RemoveFromScene();
		RemotePlayerController rc = new GameObject("player_" + p.iid).AddComponent<RemotePlayerController>();
		rc.IID = p.iid;
		rc.forNextMap = SystemManager.IsChangingMap;
		rc.components.attr = new Nordarix.AttributeInfo(rc);
		rc.components.attr.RemotePlayerInfo = info;
		RemotePlayerManager.Instance.AddPlayer(rc);
		GameManager.assetBundleNew.StartCoroutine(rc._Spawn(p));
		return rc;
	}

	IEnumerator _Spawn(playersC p)
	{
		// The map change under way clears the old map's players first; one begun since it was
		// announced takes it with the map it stood on.
		int change = SystemManager.mapChanges;
		while (SystemManager.IsChangingMap)
			yield return null;
		if (change != SystemManager.mapChanges)
		{
			RemoveFromScene();
			yield break;
		}
		forNextMap = false;
		characterGene = new CharacterGene(ObjectType.RemoteCharacter);
		characterGene.Create((int)p.carr, (int)p.sex, false);
		while (!characterGene.isDone && !IsRemoved)
			yield return null;
		if (IsRemoved)
		{
			characterGene.DestroyCha();
			yield break;
		}
		MainObject = gameObject;
		CacheTrans = transform;
		GUID = GetGUID();
		CoreModel = characterGene.normalRoot;
		characterGene.characterRoot.transform.SetParent(CacheTrans);
		characterGene.characterRoot.transform.localPosition = Vector3.zero;
		characterGene.characterRoot.SetActive(true);
		SetEntityPosition(APP.GetGamePos(new Vector3(p.x, 0f, p.y)));
		isModelSpawnedOver = true;
		IsInitial = true;
		ModelReadyInit(false);
		PlayerManager.Instance.Recipients[IID] = this;
		PlayerManager.Instance.AddHeadHudText(GUID, CacheTrans);
		if (GUIManager.headsDisplay)
		{
			mHeadInfoIndex = GUIManager.headsDisplay.AddHeadInfo(CoreModel, (int)ObType, p.name, p.camp, false, -1, 0, null, null, null, p.clanid);
			// Its name coloured as friend or foe by the player's PK mode, team and sides.
			GUIManager.headsDisplay.UpdateHeadDisplayNew(this);
		}
		AnimState.PlayIdelAnim();
		GameManager.Instance.OnMaxSettingShowChange(GameManager.Instance.maxShowPlayers);
	}

	/// <summary>It leaves the view: out of the players in view, its object gone.</summary>
	public override void RemoveFromScene()
	{
		RemotePlayerController listed;
		if (RemotePlayerManager.Instance.RemotePlayerControllers.TryGetValue(IID, out listed) && listed == this)
			RemotePlayerManager.Instance.RemovePlayer(IID);
		if (characterGene != null)
			characterGene.DestroyCha();
		base.RemoveFromScene();
	}
}
