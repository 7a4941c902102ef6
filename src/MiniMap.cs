using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The minimap corner of the main screen: the icon templates the map screens clone, the current
/// map, and where each unit with a model stands (by IID), refreshed every frame by HeadsDisplay.
/// </summary>
public class MiniMap : MonoBehaviour
{
	public static MiniMap instance;

	public UISprite MonsterIcon;
	public UISprite LinkIcon;
	public UISprite NpcIcon;
	public UISprite PlayIcon;
	public UISprite RemoteIcon;

	public uint mapid;
	public Dictionary<int, Vector3> unitPos = new Dictionary<int, Vector3>();
	public Dictionary<int, ObjectType> unitType = new Dictionary<int, ObjectType>();

	void Awake()
	{
		instance = this;
		// A tap on the minimap opens the world map.
		UIEventListener.Get(gameObject).onClick = go => GUIManager.MapPanel.ShowPad(true);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>A new map: its units are listed again as they appear.</summary>
	public void OnChangeMap(uint mapid)
	{
		this.mapid = mapid;
		unitPos.Clear();
		unitType.Clear();
	}

	/// <summary>Where a unit stands; the world map, while open, moves its marker of a monster or
	/// another player there.</summary>
	public void UpdatePos(int iid, ObjectType type, Vector3 pos)
	{
		unitPos[iid] = pos;
		unitType[iid] = type;
		mapPanel map = GUIManager.MapPanel;
		if (map == null || !map.IsShow())
			return;
		if (type == ObjectType.Monster || type == ObjectType.Boss)
			map.UpdateMonsterPos(iid, pos);
		else if (type == ObjectType.RemoteCharacter)
			map.UpdateRemoterPos(iid, pos);
	}
}
