using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The NPCs of the map: the ones the map and the server list, spawned (NPCController under this
/// object) when the player's map is ready, found by NPC id, and removed when they leave.
/// </summary>
public class NpcManager : MonoBehaviour
{
	public static NpcManager Instance;

	private List<Map_npcInfo> _mapNpcs = new List<Map_npcInfo>();
	private Dictionary<uint, NPCController> _npcs = new Dictionary<uint, NPCController>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	/// <summary>An NPC of the map, spawned at the next CheckSapwnNpc.</summary>
	public void AddNPC(Map_npcInfo npc)
	{
		_mapNpcs.Add(npc);
	}

	/// <summary>Spawns the listed NPCs not spawned yet, each on its map cell (a cell is a unit of the world).</summary>
	public void CheckSapwnNpc()
	{
		for (int i = 0; i < _mapNpcs.Count; i++)
		{
			Map_npcInfo m = _mapNpcs[i];
			if (GetNpc(m.nid) != null)
				continue;
			NPCInfo info = new NPCInfo();
			info.nid = m.nid;
			info.pos = new Vector3(m.x, 0f, m.y);
			info.nr = m.nr;
			info.ctm = m.ctm;
			info.dis_tm = m.dis_tm;
			info.doAction = m.doAction;
			Spawn(info, null, false);
		}
		_mapNpcs.Clear();
	}

	/// <summary>Spawns one NPC (isFake: one that is not on the map's list); done gets it once its model is in place.</summary>
	public void Spawn(NPCInfo info, Action<NPCController> done, bool isFake)
	{
		GameObject go = new GameObject("npc_" + info.nid);
		go.transform.SetParent(transform);
		NPCController npc = go.AddComponent<NPCController>();
		npc.IsFakeNpc = isFake;
		npc.Spawn(info, done, isFake);
		uint nid = info.nid;
		UIEventListener.Get(go).onClick = g => OpenDialog(nid);
		_npcs[npc.IID] = npc;
		if (PlayerManager.Instance != null)
			PlayerManager.Instance.Recipients[npc.IID] = npc;
	}

	/// <summary>
	/// A tap on an NPC opens its dialog with its mission: an accepted one it takes in, else the
	/// first story mission it gives that the player may accept now (its premis finished).
	/// </summary>
	public void OpenDialog(uint nid)
	{
		MissionData missions = GameDataManager.missionData;
		Cross.Variant mine = missions.get_first_mis_npc((int)nid);
		uint misid = mine.Count > 0 ? mine._arr[0]._uint : 0;
		if (misid == 0)
		{
			foreach (Cross.Variant m in LoadConfigManager.svrMissionConfig.get_mis_by_line(1)._intDct)
			{
				uint premis = m.ContainsKey("accept") ? m["accept"]["premis"]._uint : 0;
				if (m["npc"]._uint == nid && missions.get_mis_state(m["id"]._uint) == 0 && (premis == 0 || missions.is_mis_has_complete(premis)))
				{
					misid = m["id"]._uint;
					break;
				}
			}
		}
		GUIManager.NpcPanel.OpenNpcFunOrMis(nid, misid);
	}

	/// <summary>The spawned NPC of that NPC id, null when none.</summary>
	public BaseController GetNpc(uint nid)
	{
		NPCController npc;
		return _npcs.TryGetValue(nid + 100000000, out npc) ? npc : null;
	}

	public void RemoveNpc(uint iid)
	{
		NPCController npc;
		if (!_npcs.TryGetValue(iid, out npc))
			return;
		_npcs.Remove(iid);
		// Out of the recipients, its head label freed and its object gone.
		if (npc != null)
			npc.RemoveFromScene();
	}

	/// <summary>Leaving the map: every NPC goes.</summary>
	public void Dispose()
	{
		List<uint> all = new List<uint>(_npcs.Keys);
		for (int i = 0; i < all.Count; i++)
			RemoveNpc(all[i]);
		_mapNpcs.Clear();
	}
}
