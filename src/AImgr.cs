using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;

/// <summary>
/// The player's automatic play, on the player's object: orders (walk to a cell, travel to a cell
/// of another map through the portals, kill a unit), auto-fight, and the default state that
/// takes potions. Locomotor reports arrivals (onReachPos) and crossings to it.
/// </summary>
public class AImgr : MonoBehaviour
{
	/// <summary>Seconds between two skill uses of auto-fight.</summary>
	public const float CastInterval = 0.5f;

	[NonSerialized] public BaseController inst;
	/// <summary>True while an order or auto-fight runs.</summary>
	public bool running;
	/// <summary>True while the player has a chosen target (SkillMgr.target).</summary>
	public bool isTargeKill;
	/// <summary>The cell the current walk ends on (null: none).</summary>
	public Point _curStop;
	/// <summary>True from stepping on a cross point until the crossing is sent.</summary>
	public bool _isCrossing;

	private AIAct _act;
	private bool _autoGame;
	// The walk in progress: its goal cell, the map it started on, and when a stalled walk is taken up again.
	private bool _walking;
	private int _walkX;
	private int _walkY;
	private uint _walkMap;
	private float _nextWalk;
	private float _nextCast;
	private AIStateDefault _defaultState;
	private Variant _aiStateParams = new Variant();
	private List<Point> _crossPoints = new List<Point>();

	// The travel to another map: destination map and cell, teleport or walk, and what to run on
	// arrival.
	private bool _hasRoute;
	private uint _routeMap;
	private int _routeX;
	private int _routeY;
	private bool _routeFast;
	private Action _routeArrive;
	// Set by a map change: the route goes on at the next Update, once the player stands at the landing.
	private bool _routeResume;

	/// <summary>Joins the player's object at its entry, which counts as its last action.</summary>
	public void SetInst(BaseController bc)
	{
		inst = bc;
		idle();
	}

	/// <summary>
	/// Travels the player to cell (x, y) of map mapid: walks through the portals on the way, or
	/// with fast asks the server for the map at once. onArrive runs once there.
	/// </summary>
	public static void goto_map(uint mapid, uint x, uint y, bool fast = false, Action onArrive = null)
	{
		if (PlayController.Instance == null || PlayController.Instance.components.aiMgr == null)
		{
			return;
		}
		AImgr mgr = PlayController.Instance.components.aiMgr;
		mgr.stop();
		mgr.SetRoute(mapid, (int)x, (int)y, fast, onArrive);
	}

	/// <summary>Goes to cell (x, y) of the current map for a mission goal; for "kilmon" the monsters
	/// there are then fought.</summary>
	public static void Transpos(string type, int x, int y, uint misid)
	{
		if (PlayController.Instance == null || PlayController.Instance.components.aiMgr == null)
		{
			return;
		}
		AImgr mgr = PlayController.Instance.components.aiMgr;
		mgr.stop();
		Action arrive = null;
		if (type == "kilmon")
		{
			arrive = mgr.AutoGame;
		}
		mgr.SetRoute(MapManager.Instance.currentId, x, y, false, arrive);
	}

	/// <summary>Whether the portal to point_id may be taken by walking onto it.</summary>
	public static bool can_goto_special_map(uint point_id)
	{
		return true;
	}

	/// <summary>Starts an order, replacing the one running.</summary>
	public void doAct(AIAct act)
	{
		_act = act;
		running = true;
		idle();
		act.Start(this);
	}

	/// <summary>Stops every order, the travel and auto-fight (the HUD's effect goes); a walk they started stops too.</summary>
	public void stop()
	{
		if (_autoGame && GUIManager.MainGUIPanel != null && GUIManager.MainGUIPanel.isAutoFight())
		{
			GUIManager.MainGUIPanel.SetAutoEffect(false);
		}
		bool walking = _walking;
		_walking = false;
		_act = null;
		_autoGame = false;
		_hasRoute = false;
		_routeArrive = null;
		_curStop = null;
		running = false;
		if (walking && inst != null && inst.components.locomotor != null && inst.ObState == ObjectState.Run && !inst.isJoyStick)
		{
			inst.components.locomotor.StopWithoutDone();
		}
	}

	/// <summary>Fights the monsters around the player until stopped (the HUD shows its effect).</summary>
	public void AutoGame()
	{
		if (GUIManager.MainGUIPanel != null && !GUIManager.MainGUIPanel.isAutoFight())
		{
			GUIManager.MainGUIPanel.SetAutoEffect(true);
		}
		_act = null;
		_autoGame = true;
		_nextCast = 0f;
		running = true;
		idle();
		UIUtility.beginAutoGame = true;
	}

	/// <summary>Goes to the recommended map mapid and fights there.</summary>
	public void RecommendAuto(int mapid)
	{
		stop();
		if (mapid <= 0 || MapManager.Instance == null || (uint)mapid == MapManager.Instance.currentId)
		{
			AutoGame();
			return;
		}
		running = true;
		SetRoute((uint)mapid, -1, -1, false, AutoGame);
	}

	/// <summary>Parameters of the default state (potions, buying); true holds that step back.</summary>
	public bool GetAiStateParam(string key)
	{
		return _aiStateParams.ContainsKey(key) && _aiStateParams[key]._bool;
	}

	/// <summary>The nearest drop within dis cells of the player, or null.</summary>
	public dropItem GetNearItemDrop(int dis)
	{
		if (DropItemManager.Instance == null || inst == null || inst.GetReadyBc() == null)
		{
			return null;
		}
		Vector3 pos = inst.GetReadyBc().CacheTrans.position;
		dropItem nearest = null;
		float best = dis;
		foreach (KeyValuePair<uint, DropItemController> kv in DropItemManager.Instance._dropItems)
		{
			if (kv.Value == null || kv.Value.dpitem == null)
			{
				continue;
			}
			Vector3 p = kv.Value.transform.position;
			float d = Vector2.Distance(new Vector2(pos.x, pos.z), new Vector2(p.x, p.z));
			if (d <= best)
			{
				best = d;
				nearest = kv.Value.dpitem;
			}
		}
		return nearest;
	}

	/// <summary>Locomotor: the walk ended on _curStop (or a stop with nothing left to walk). Its check
	/// while the player still runs (PlayController.Update, every half second) is no arrival, nor for the
	/// route the end of a walk started on another map (its portal taken on the way).</summary>
	public void onReachPos()
	{
		if (inst.ObState == ObjectState.Run)
		{
			return;
		}
		_curStop = null;
		_walking = false;
		if (_act != null)
		{
			_act.OnReachPos(this);
		}
		if (_hasRoute && _walkMap == _routeMap && MapManager.Instance != null && MapManager.Instance.currentId == _routeMap)
		{
			ArriveRoute();
		}
	}

	/// <summary>A map change finished: the travel goes on from the new map, from the landing where
	/// SystemManager places the player after this call.</summary>
	public void onMapChangeFin()
	{
		_crossPoints.Clear();
		_isCrossing = false;
		_routeResume = _hasRoute && !_routeFast;
	}

	/// <summary>The map of a fast travel has loaded: the rest is walked.</summary>
	public void _fast_to_map_arrive()
	{
		if (_hasRoute && _routeFast && MapManager.Instance != null && MapManager.Instance.currentId == _routeMap)
		{
			_routeFast = false;
			ContinueRoute();
		}
	}

	/// <summary>Notes the cross point at cell (x, y) as taken on this map.</summary>
	public void _addFindCrossPoint(int x, int y)
	{
		_crossPoints.Add(new Point(x, y));
	}

	/// <summary>
	/// Jumps the player from a cross point (config id) to cell (x, y): the crossing runs on the
	/// player's controller.
	/// </summary>
	public void SendCrossCollision(int id, int x, int y)
	{
		_isCrossing = false;
		cross data = new cross();
		data.cross_id = (uint)id;
		data.to_x = (uint)x;
		data.to_y = (uint)y;
		data.tm = CrossTime;
		PlayController.Instance.CrossCollisionToPos(data);
	}

	/// <summary>Milliseconds a crossing jump takes.</summary>
	public const uint CrossTime = 1500;

	public void SetRoute(uint mapid, int x, int y, bool fast, Action onArrive)
	{
		_hasRoute = true;
		_routeMap = mapid;
		_routeX = x;
		_routeY = y;
		_routeFast = fast;
		_routeArrive = onArrive;
		running = true;
		if (fast && MapManager.Instance.currentId != mapid)
		{
			MsgManager.instance.reqChangeMap(mapid);
			return;
		}
		_routeFast = false;
		ContinueRoute();
	}

	public bool HasRoute()
	{
		return _hasRoute;
	}

	/// <summary>Walks toward the route's end: its cell on the destination map, else the portal to
	/// the next map on the way.</summary>
	private void ContinueRoute()
	{
		if (MapManager.Instance.currentId == _routeMap)
		{
			if (_routeX < 0 || _routeY < 0)
			{
				ArriveRoute();
				return;
			}
			WalkTo(_routeX, _routeY);
			return;
		}
		List<uint> path = MapManager.Instance.get_map_path(_routeMap);
		uint next = path.Count >= 2 ? path[path.Count - 2] : _routeMap;
		List<LinkInfo> links = MapManager.Instance.GetAllLinks();
		for (int i = 0; i < links.Count; i++)
		{
			if (links[i].goto_pos == next)
			{
				WalkTo(links[i].x, links[i].y);
				return;
			}
		}
		// No portal leads on: the travel ends here.
		_hasRoute = false;
		running = _act != null || _autoGame;
	}

	private void ArriveRoute()
	{
		_hasRoute = false;
		running = _act != null || _autoGame;
		if (_routeArrive != null)
		{
			Action a = _routeArrive;
			_routeArrive = null;
			a();
		}
	}

	/// <summary>
	/// Walks the player to cell (x, y) of the current map along MapManager's path (a blocked goal
	/// ends on the nearest walkable cell toward the player). Locomotor sends the moves to the
	/// server; a long path is walked 15 nodes at a time, so Update takes a stalled walk up again.
	/// </summary>
	public void WalkTo(int x, int y)
	{
		_walking = true;
		_walkX = x;
		_walkY = y;
		_walkMap = MapManager.Instance.currentId;
		StartWalk();
	}

	private void StartWalk()
	{
		_nextWalk = Time.time + WalkRetry;
		BaseController bc = inst.GetReadyBc();
		if (bc == null)
		{
			return;
		}
		Vector3 p = bc.CacheTrans.position;
		List<MapNode> path = MapManager.Instance.findPath(new Point(p.x, p.z), new Point(_walkX, _walkY));
		if (path == null || path.Count <= 1)
		{
			// Already there, or no way there: the walk ends where the player stands.
			onReachPos();
			return;
		}
		_curStop = new Point(path[0].x, path[0].y);
		inst.components.locomotor.moveToPoint(path);
	}

	/// <summary>Seconds before a walk that stopped short is taken up again.</summary>
	public const float WalkRetry = 0.5f;

	private void idle()
	{
		if (inst != null)
		{
			inst.idelTime = Time.realtimeSinceStartup;
		}
	}

	void Update()
	{
		if (inst == null || !inst.IsValid())
		{
			return;
		}
		if (inst.ObType == ObjectType.MajorCharacter && GameDataManager.systemData != null)
		{
			if (_defaultState == null)
			{
				_defaultState = new AIStateDefault(GameDataManager.systemData._defaultData);
			}
			_defaultState.process();
		}
		if (!running)
		{
			return;
		}
		idle();
		if (_routeResume)
		{
			_routeResume = false;
			if (_hasRoute)
			{
				ContinueRoute();
			}
		}
		if (_walking && inst.ObState == ObjectState.Idel && Time.time >= _nextWalk)
		{
			StartWalk();
		}
		if (_act != null)
		{
			if (_act.Update(this))
			{
				_act = null;
				running = _autoGame || _hasRoute;
			}
			return;
		}
		if (_autoGame && !_hasRoute && Time.time >= _nextCast)
		{
			_nextCast = Time.time + CastInterval;
			SkillMgr sm = inst.components.skillmgr;
			sm.UseSkill(sm.getNextSkillId(), true);
		}
	}
}
