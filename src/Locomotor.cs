/*
 * Moves an entity's controller across the map along paths from MapManager.findPath. Movement can
 * be requested locally (MoveTo, moveToPoint), by server messages (onMsgMoveTo, onMsgCorrectPos),
 * or in rocker mode, which heads straight for a point. moveOnPath and _pickMoveNode load a target
 * node into move_to_x/move_to_y and set the Run state. Update then calls _handleMove each frame,
 * and _updateMove steps toward the node and picks the next one on arrival. When the path runs out,
 * _onReachPos fires the stored callback and handles map links and cross points. SetEntityScript
 * must be called before the first Update, because Update reads inst without a null check.
 */
using UnityEngine;
using System.Collections.Generic;
using NetSocket;
using System;

public class Locomotor : MonoBehaviour
{
    BaseController inst;
    /// <summary>
    /// Completion callback. Stop runs it and clears it, _onReachPos runs it only for a
    /// MajorCharacter, and StopWithoutDone discards it.
    /// </summary>
    System.Action doAction;
	/// <summary>
	/// World x and z of the node currently being walked to; move_to_y holds the z coordinate.
	/// </summary>
	private float move_to_x;
	private float move_to_y;
	public bool isRocker;
	moveTarget _target;
	Vector3 _endPos;
    public List<MapNode> _curMovePath = new List<MapNode>();
	/// <summary>
	/// Waypoints sampled from a long path by moveToPoint; moveToNextPoint consumes them one per
	/// leg.
	/// </summary>
	public List<MapNode> _movePoints = new List<MapNode>();
	/// <summary>
	/// Minimum milliseconds between move requests; moveToPoint does nothing if called sooner after
	/// the last send.
	/// </summary>
	public int _moveMsgInterval = 300;
	List<MapNode> _full_path;
	int _pathLen;
	public int _lastSendMoveMsg;

	protected bool _isFullPath;
	protected int _lastMovingTM;
	/// <summary>
	/// Catch-up distance owed for network latency; _handleMove pays it back over several frames.
	/// </summary>
	protected float _latencyMoveDistance;
	Quaternion cacheRotation;
	private float smoothSpeed = 15f;


	public System.Collections.Generic.List<MapNode> curMovePath {
		get { return _curMovePath; }
	}
	
	public void Awake()
	{
	}
	
	public void SetEntityScript( BaseController es )
	{
		inst = es;
	}
	
	void OnDestroy()
	{
		inst=null;
	}
	public void SetNpcTarget(int npcId)
	{
		if(_target == null){
			_target = new moveTarget();
		}
		_target.npcId = npcId;
		_target.finalMapId = LoadConfigManager.svrMapConfig.get_npc_map_id ((uint)npcId);
		if(_target.finalMapId == MapManager.Instance.currentId){
		}
	}
	/// <summary>
	/// Returns true if the entity is already at (x, y) or a path was started. Returns false if no
	/// path of at least two nodes exists, stopping a running entity, or if maxStep is nonzero and
	/// the path is longer. For example, maxStep 5 with an 8-node path returns false and moves
	/// nothing.
	/// </summary>
	public bool onMsgCorrectPos(int x, int y, uint maxStep = 0)
	{
		var from_pos = new Point(inst.GetReadyBc().CacheTrans.position.x, inst.GetReadyBc().CacheTrans.position.z);
		var to_pos = new Point(x, y);
		
		if (from_pos.x == to_pos.x && from_pos.y == to_pos.y)
		{
			_onReachPos();
			return true;
		}
		
		_curMovePath = MapManager.Instance.findPath(from_pos, to_pos, _curMovePath);
		if (_curMovePath == null || _curMovePath.Count <= 1)
		{
			if (this.inst.ObState == ObjectState.Run)
			{
				Stop();
			}
			return false;
		}
		
		if (_curMovePath.Count > 0)
		{
			if(maxStep > 0 && _curMovePath.Count > maxStep){
				return false;
			}
			to_pos.x = _curMovePath[0].x;
			to_pos.y = _curMovePath[0].y;
		}

		moveOnPath(_curMovePath, latencyTm_s: 0, endFace: -1);

		return true;
	}
	
	/// <summary>
	/// Outside rocker mode the callback is stored only after a path is found. An empty path reaches
	/// _onReachPos first, so act is not run in that case.
	/// </summary>
	public void MoveTo(Vector3 targetPos,bool isAutoFind=false,System.Action act=null,bool isRocker=false)
	{
		if(inst == null || inst.MainObject == null) return;
		
		// Without map data there is nothing to path over, so the entity is placed on the ground
		// found by a raycast from height 20 at the target.
		if(MapManager.Instance._mapInfo == null)
		{
			inst.CacheTrans.position = TerrainWorldManager.RaycastPos(new Vector3(targetPos.x,20,targetPos.z));
			return;
		}
		
		this.isRocker = isRocker;
		if(isRocker)
		{
			this.inst.AnimState.SetAction(0);
			this.inst.AnimState.PlayMoveAnim();
			this.inst.LookAtTargePos(new Vector2(targetPos.x,targetPos.z));
			_endPos = targetPos;
			this.inst.ObState 	= ObjectState.Run;
			_curMovePath 		= null;
			return;
		}
		
		// Targets outside the map's width and height clear the path and leave the entity where it
		// is.
		if(targetPos.x > MapManager.Instance._mapInfo.param.width || targetPos.x < 0 || targetPos.z <0 || targetPos.z > MapManager.Instance._mapInfo.param.height)
		{
			clearMovePath();
			return;
		}
		
		var from_pos = new Point(inst.GetReadyBc().CacheTrans.position.x, inst.GetReadyBc().CacheTrans.position.z);
		_curMovePath = MapManager.Instance.findPath(from_pos, new Point(targetPos.x, targetPos.z), _curMovePath);
		
		if (_curMovePath == null || _curMovePath.Count == 0)
		{
			_onReachPos();
			return;
		}
		
		_pickMoveNode();
		
		if(act != null) doAction = act;
	}

	/// <summary>
	/// Server coordinates are in hundredths of a world unit, so to_x 1250 becomes 12.5.
	/// </summary>
	public void onMsgMoveTo(NetSocket.Request.s2c_move data)
	{
		if (MapManager.Instance._mapInfo == null)
		{
			inst.GetReadyBc().CacheTrans.position = TerrainWorldManager.RaycastPos(new Vector3(data.to_x/100.0f, 20, data.to_y/100.0f));
			return;
		}
		
		var cur_cha = inst.GetReadyBc();
		if (!cur_cha.IsValid()) return;

		var from_pos = new Point(cur_cha.CacheTrans.position.x, cur_cha.CacheTrans.position.z);
		var to_pos = new Point(data.to_x/100.0f, data.to_y/100.0f);

		_curMovePath = MapManager.Instance.findPath(from_pos, to_pos, _curMovePath);
		if (_curMovePath == null || _curMovePath.Count == 0) return;


		// time since send msg
		long tm = NetSocket.Connection.cur_server_ms_tm;
		// Seconds elapsed since the server stamped the move; 1500 ms gives 1.5.
		double latencyTm_s = (tm - data.start_tm)/1000.0f;
		var frm_pos = new Point(data.frm_x/100.0f, data.frm_y/100.0f);
		// If the entity is not where the sender started, the latency is adjusted by the distance
		// difference divided by speed. For example, old_dis 10, cur_dis 6 and speed 4 give −1 s,
		// and the result is clamped at 0.
		if(frm_pos.x != from_pos.x || frm_pos.y != from_pos.y){
			double old_dis = Math.Sqrt((to_pos.x - frm_pos.x)*(to_pos.x - frm_pos.x) + (to_pos.y - frm_pos.y)*(to_pos.y - frm_pos.y));
			double cur_dis = Math.Sqrt((to_pos.x - from_pos.x)*(to_pos.x - from_pos.x) + (to_pos.y - from_pos.y)*(to_pos.y - from_pos.y));
			latencyTm_s += (cur_dis-old_dis)/inst.components.attr.mBaseAttrib.speed;
			if(latencyTm_s < 0){
				latencyTm_s = 0;
			}
		}

		// The cast truncates, so 1.9 s of latency becomes 1.
		moveOnPath(_curMovePath, (int)latencyTm_s, endFace: -1);
	}
	
	/// <summary>
	/// Compares pos with the next pending waypoint if one exists, otherwise with the last node of
	/// the current path.
	/// </summary>
	public bool _isCurrMoveEndPos(Point pos)
	{
		Point pos0 = null;
		if (_movePoints.Count > 0)
		{
			var node = _movePoints[0];
			pos0 = new Point(node.x, node.y);
		}
		else if (this.curMovePath != null && this.curMovePath.Count > 0)
		{
			var node = this.curMovePath[this.curMovePath.Count - 1];
			pos0 = new Point(node.x, node.y);
		}
		
		if (pos0 != null)
		{
			return pos0.x == pos.x && pos0.y == pos.y;
		}
		
		return false;
	}

	/// <summary>
	/// Paths longer than 20 nodes are sent in legs. One node is popped, every 15th index below
	/// Count-5 becomes a waypoint, and the first leg starts. A 31-node path becomes 30 nodes, which
	/// gives waypoints at 0 and 15. Shorter paths send their first node and are walked directly.
	/// </summary>
	public void moveToPoint(List<MapNode> full_path, System.Action act = null)
	{
		if(act!=null) doAction = act;
		_clearMovePoints();
		if(full_path == null) return;
		_full_path = full_path;
		_pathLen = full_path.Count;
		if(APP.Instance.timer.getTimer() - _lastSendMoveMsg >= _moveMsgInterval){
			if(full_path.Count > 20)
			{
				full_path.Pop();
				for(int i =0; i<full_path.Count-5; i+=15)
				{
					_movePoints.Push(full_path[i]);
				}
				_pathLen -= 6;
				moveToNextPoint();
			}
			else
			{
				if(full_path.Count >= 1){
					_sendMoveMsg(full_path[0]);
				}
				moveOnPath(full_path,0, endFace : -1, isFullPath : false);
			}			
		}
	}

	public void MoveToCharacter(BaseController tar, System.Action on_reach, bool tonear)
	{
		MoveTo(tar.GetReadyBc().CacheTrans.position, isAutoFind : true, act : on_reach, isRocker : false);
	}
	/// <summary>
	/// Paths from PlayController's character position, not inst's. If no path is found, the
	/// remaining waypoints are dropped and the method returns false.
	/// </summary>
	protected bool moveToNextPoint()
	{
		if(_movePoints.Count <= 0) return false;
		var node = _movePoints.Pop();
		var from_pos = new Point(PlayController.Instance.GetReadyBc().CacheTrans.position.x, PlayController.Instance.GetReadyBc().CacheTrans.position.z);
		var path = MapManager.Instance.findPath(from_pos, new Point(node.x, node.y), null);
		if(path == null || path.Count <= 0)
		{
			_clearMovePoints();
			return false;
		}
		
		_pathLen -= 15;
		_sendMoveMsg(node);
		moveOnPath(path, 0, endFace : -1);
		return true;
	}
	/// <summary>
	/// Only a MajorCharacter sends move messages. The send time is recorded even while the level
	/// waits to start and the send is skipped.
	/// </summary>
	protected void _sendMoveMsg(MapNode pos)
	{
		if(inst.ObType == ObjectType.MajorCharacter){
			this._lastSendMoveMsg = APP.Instance.timer.getTimer();
			if(GameDataManager.levelData.IsWaitingStart () == false){
	            PlayController.Instance.SendMoveMsg(new Vector3(pos.x, 0, pos.y), false, false, false);
			}
		}
	}

	/// <summary>
	/// Needs at least two nodes, because the popped start node is taken to be the current position.
	/// Latency seconds become distance using base speed only, without add_speed.
	/// </summary>
	public void moveOnPath(List<MapNode> path, int latencyTm_s = 0, int endFace = -1, bool isFullPath = true)
	{
		_curMovePath = path;
		if (_curMovePath == null || _curMovePath.Count <= 1)
		{
			clearMovePath();
			return;
		}

		var start_node = _curMovePath.Pop();
		if(!isFullPath) _pathLen --;
		_isFullPath = isFullPath;
		_lastMovingTM = APP.Instance.timer.getTimer();
		if(latencyTm_s > 0) _latencyMoveDistance = inst.components.attr.mBaseAttrib.speed * latencyTm_s;
		_pickMoveNode();
	}
	
	public void _clearMovePoints()
	{
		_movePoints.Clear();
		_isFullPath = true;
		_pathLen = 0;
	}
	public void clearMovePath()
	{
		_isFullPath = true;
		_pathLen = 0;
		_curMovePath = null;
	}
	/// <summary>
	/// Precondition: _curMovePath has a node left. Other entity types face the node at once, while
	/// a MajorCharacter turns gradually in _updateMove.
	/// </summary>
	protected void _pickMoveNode()
	{
		var node = _curMovePath.Pop();
		if(! _isFullPath){
			_pathLen --;
		}
		move_to_x = node.x;
		move_to_y = node.y;
		
		if (inst.ObType != ObjectType.MajorCharacter)
		{
			inst.LookAtTargePos(new Vector2(move_to_x,move_to_y));
		}
		
		// change status
		if (inst.ObState != ObjectState.Run)
		{
			inst.AnimState.PlayMoveAnim();
			inst.ObState 	= ObjectState.Run;
		}
	}
	/// <summary>
	/// Distance this frame is (speed + add_speed) × elapsed ms / 1000. Half of that distance is
	/// added again while latency debt remains. With 2 per frame and a debt of 3, the frames add 1,
	/// 1 and 1, and the debt ends at 0.
	/// </summary>
	protected void _handleMove()
	{
		if (inst == null || inst.components == null || inst.components.attr == null || inst.ObState != ObjectState.Run) return;
		
		int curTm = APP.Instance.timer.getTimer();
		float movDist= (inst.components.attr.mBaseAttrib.speed + inst.components.attr.mBaseAttrib.add_speed) * (curTm - _lastMovingTM) / 1000.0f;
		
		if(_latencyMoveDistance > 0){
			var half_move = (float)(movDist*0.5);
			if(half_move > _latencyMoveDistance){
				movDist += _latencyMoveDistance;
				_latencyMoveDistance = 0;
			}else{
				movDist += half_move;
			   	_latencyMoveDistance -= half_move;
			}
		}

        _updateMove(movDist);
		_lastMovingTM = curTm;
	}
	/// <summary>
	/// Advances toward a single node per call, snapping exactly onto it when within reach. The
	/// exact float comparisons below depend on that snap.
	/// </summary>
	protected double _updateMove(float movDist)
	{
		var cha = inst.GetReadyBc();
		
		float left_dis = movDist;
		var cur_pos = cha.CacheTrans.position;
		float vx = move_to_x - cur_pos.x;
		float vy = move_to_y - cur_pos.z;
		float len_v = (float)Math.Sqrt(vx*vx + vy*vy);
		

		if(len_v <= left_dis){
			cur_pos = new Vector3(move_to_x, cha.CacheTrans.position.y, move_to_y);
			left_dis -= len_v;
		}else{
			cur_pos = new Vector3(cur_pos.x + vx/len_v * left_dis, cur_pos.y, cur_pos.z + vy/len_v * left_dis);
			left_dis = 0;
		}

		if (inst.ObType == ObjectType.MajorCharacter) {
			cha.components.locomotor.SmoothRotate(cur_pos);
		}
		
        cha.CacheTrans.position = cur_pos;
		
        if (move_to_x == cha.CacheTrans.position.x)
        {
			if (move_to_y == cha.CacheTrans.position.z)
			{
				// At the end of the path, a MajorCharacter only reaches _onReachPos and resets
				// add_speed when aiMgr._curStop is this node. Otherwise it just enters Idel.
				if (this._curMovePath == null || this._curMovePath.Count <= 0){
					if (inst.ObType == ObjectType.MajorCharacter){
						if (inst.components.aiMgr._curStop != null && inst.components.aiMgr._curStop.x == move_to_x && inst.components.aiMgr._curStop.y == move_to_y){
							inst.components.attr.mBaseAttrib.add_speed = 0;
							_onReachPos();
							if(inst.readyState != eReadyState.Mount)inst.AnimState.SetAction(88);
						}
						inst.ObState = ObjectState.Idel;
					}else{
						inst.components.attr.mBaseAttrib.add_speed = 0;
						inst.AnimState.PlayIdelAnim();
						inst.ObState 	= ObjectState.Idel;
					}
				}else{
					_pickMoveNode();
				}
			}
        }
		
		return left_dis;
	}
	
    /// <summary>
    /// Mount, Elf and Baobao entities are not moved here, and nothing moves while isJoyStick is
    /// set.
    /// </summary>
    void Update()
    {	
		if(inst.ObType == ObjectType.Mount || inst.ObType == ObjectType.Elf || inst.ObType == ObjectType.Baobao){
			return;
		}
		if(inst.ObState == ObjectState.Run && !inst.isJoyStick)
		{
			if(isRocker)
			{
				// ROCKER
				BaseController cha = inst.GetReadyBc();
				if (cha == null || cha.CacheTrans == null) return;
				Vector3 dest = new Vector3(_endPos.x, cha.CacheTrans.position.y, _endPos.z);
				// Rocker mode moves in a straight line using frame time and base speed, and stops
				// on exact arrival at _endPos.
				cha.CacheTrans.position = Vector3.MoveTowards(cha.CacheTrans.position, dest, Time.deltaTime*inst.components.attr.mBaseAttrib.speed);
				if (cha.CacheTrans.position == dest)
				{
					this.inst.components.locomotor.Stop();
				}
				
			}
			else
			{
                _handleMove();
			}
			return;
		}
    }
	
	/// <summary>
	/// Within 5 degrees it snaps with LookAt. Otherwise it lerps by smoothSpeed × deltaTime, which
	/// is about 0.25 of the remaining turn at 60 fps.
	/// </summary>
	public void SmoothRotate(Vector3 targetPos)
	{
		Vector3 delta = (targetPos - inst.MainObject.transform.position).normalized;
		if (Mathf.Abs(delta.x) > 0 || Mathf.Abs(delta.z) > 0)
		{
			float angle = Mathf.Abs(Vector3.Angle(inst.CacheTrans.forward, delta));
			if (angle > 5f)
			{
				var from = targetPos - inst.CacheTrans.position;
				var towards = Quaternion.LookRotation( from,  Vector3.up );
				inst.CacheTrans.rotation = Quaternion.Lerp(inst.CacheTrans.rotation, towards, smoothSpeed * Time.deltaTime);
			}
			else
			{
				inst.CacheTrans.LookAt(targetPos);
			}
		}
	}

	
	/// <summary>
	/// Does nothing unless running. The callback fires before the idle state is set, and a
	/// MajorCharacter reports its stop position to the server.
	/// </summary>
	public void Stop()
	{
		if(this.inst.ObState != ObjectState.Run) {
			return;
		}
			
		isRocker = false;
		_clearMovePoints();
		clearMovePath();
		if(doAction != null){
			doAction();
			doAction = null;
		}

		StopAndSetIdleState();
		if(inst.ObType == ObjectType.MajorCharacter){
			this.inst.SendStopMsg(this.inst.GetReadyBc().CacheTrans.position);
		}
	}
	/// <summary>
	/// Works in any state and keeps _movePoints and isRocker as they are.
	/// </summary>
	public void StopWithoutDone(){
		clearMovePath();
		doAction = null;
		StopAndSetIdleState();
		if(inst.ObType == ObjectType.MajorCharacter){
			this.inst.SendStopMsg(this.inst.GetReadyBc().CacheTrans.position);
		}
	}
	/// <summary>
	/// Jump and Death states are left untouched so idle does not override them.
	/// </summary>
	void StopAndSetIdleState(){
		if(inst.ObState == ObjectState.Jump)return;
		if(inst.ObState == ObjectState.Death)return;

		inst.AnimState.PlayIdelAnim();
		inst.ObState 	= ObjectState.Idel;
	}
	/// <summary>
	/// If waypoints remain, walking continues to the next one. Otherwise the entity goes idle
	/// unless isUpdate is set, and then the callback, joystick auto-pickup, map-link entry and
	/// cross points are handled in that order.
	/// </summary>
	public void _onReachPos(bool isUpdate = false)
	{
		if( _movePoints.Count <= 0)
		{
			if(! isUpdate){
				StopAndSetIdleState();
			}
			if(inst.ObType == ObjectType.MajorCharacter){
				if(doAction != null){
					doAction();
					doAction = null;
				}
			}

			if(PlayController.IsJoyStickMoving && inst.ObType == ObjectType.MajorCharacter)
			{
				dropItem mb = PlayController.Instance.components.aiMgr.GetNearItemDrop(1);//get nearest dropitem by distance => 1
				if(mb!=null) GameDataManager.itemData.pick_drop_item(mb.dpid);
			}

			// if mapcell is link
			var pos = new Point(inst.GetReadyBc().CacheTrans.position.x, inst.GetReadyBc().CacheTrans.position.z);
			var link = MapManager.Instance.get_map_link((int)inst.GetReadyBc().CacheTrans.position.x, (int)inst.GetReadyBc().CacheTrans.position.z);
			string strPark = string.Empty;
			if (link != null){
				
				uint point_id = link.goto_pos;
				Cross.Variant enterdata = LoadConfigManager.svrGeneralConfig.get_entermaplvl(point_id);
				
				// Meeting the single reset-level requirement skips the remaining level checks.
				if( enterdata.ContainsKey("resetlvl_single") && enterdata["resetlvl_single"]._int <= inst.components.attr.mBaseAttrib.resetlvl)
				{

				}
				else if(enterdata.ContainsKey("resetlvl") && enterdata["resetlvl"]._int > inst.components.attr.mBaseAttrib.resetlvl)
				{
					// fail
					strPark = SystemManager.database.GetLanguagePark("mapneedLvl","enter_map_resetlvl");
					UIToolTipManager.Instance.ShowPopTipMessage(DebugTrace.Printf(strPark, new string[] {(string)enterdata["resetlvl"]}),PopTipMsgType.SYSMSG_TYPE_RB1);
					return;
				}
				else if(enterdata.ContainsKey("lvl") && enterdata["lvl"]._int > inst.components.attr.mBaseAttrib.level)
				{
					// fail
					strPark = SystemManager.database.GetLanguagePark("mapneedLvl","enter_map_lvl");
					UIToolTipManager.Instance.ShowPopTipMessage(DebugTrace.Printf(strPark, new string[]{(string)enterdata["lvl"]}),PopTipMsgType.SYSMSG_TYPE_RB1);
					return;
				}
				else if(enterdata.ContainsKey("carrlvl") &&  (int)enterdata["carrlvl"] > inst.components.attr.mBaseAttrib.carrlvl)
				{
					strPark = SystemManager.database.GetLanguagePark("mapneedLvl","enter_map_carrlvl");
					UIToolTipManager.Instance.ShowPopTipMessage(DebugTrace.Printf(strPark, new string[]{(string)enterdata["carrlvl"]}),PopTipMsgType.SYSMSG_TYPE_RB1);
					return;
				}

				if(AImgr.can_goto_special_map(point_id))
				{
					MsgManager.instance.reqChangeMap(point_id);
				}
			}
			
			// Cross points are checked even after a map link was handled.
			Cross.Variant cfgPosData = MapManager.Instance.GetMapCrossPoint(pos.x,pos.y);
			if(cfgPosData != null)
			{
				inst.components.aiMgr._addFindCrossPoint(pos.x,pos.y);
				inst.components.aiMgr._isCrossing = true;
				Point to = new Point((float)cfgPosData["to_x"],(float)cfgPosData["to_y"]);

				inst.components.aiMgr.SendCrossCollision((int)cfgPosData["id"],to.x,to.y);
			}
			
			inst.components.aiMgr.onReachPos();
		}
		else
		{
			moveToNextPoint();
		}
	}
}
