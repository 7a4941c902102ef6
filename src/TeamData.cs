using System;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;

/// <summary>
/// The player's team: its id, leader and members as the server last sent them, the invitations and
/// join requests waiting for an answer, and the team requests.
/// </summary>
public class TeamData
{
	public uint team_id;
	public uint team_leader;
	public List<team_teammate> teamdata = new List<team_teammate>();
	/// <summary>Join requests are accepted without asking (the team screen's check box).</summary>
	public bool CheckBoxApplyStatus;
	/// <summary>Players may join without the leader's confirmation.</summary>
	public bool CheckBoxInvStatus;

	private List<s2c_invite_join_team> _invites = new List<s2c_invite_join_team>();
	private List<team_join_reqs> _joinReqs = new List<team_join_reqs>();
	private Action _createdCb;

	public bool selfHasTeam
	{
		get { return team_id > 0; }
	}

	public bool isLeader
	{
		get { return team_id > 0 && team_leader == PlayerManager.characterInfo.cid; }
	}

	public int TeamPlayNum()
	{
		return teamdata.Count;
	}

	// ---- server state ----

	/// <summary>The team as the server sent it; tid 0 means the player has no team. A team that ends or
	/// changes leader takes its join requests along (their tip, the red point and the request rows).</summary>
	public void set_team(uint tid, uint leader, List<team_teammate> mates)
	{
		if ((tid != team_id || leader != team_leader) && _joinReqs.Count > 0)
		{
			_joinReqs.Clear();
			ShowJoinReqs();
			GUIManager.MainGUIPanel.ShowBottomTip(6, false);
		}
		team_id = tid;
		team_leader = leader;
		teamdata = mates != null ? mates : new List<team_teammate>();
		if (tid > 0 && _createdCb != null)
		{
			Action cb = _createdCb;
			_createdCb = null;
			cb();
		}
	}

	/// <summary>An invitation: kept, and the HUD's team invite tip (bottom tip 3) shows.</summary>
	public void on_invite(s2c_invite_join_team msg)
	{
		_invites.Add(msg);
		GUIManager.MainGUIPanel.ShowBottomTip(3, true);
	}

	/// <summary>A player asks to join the player's team: kept, and the HUD's join request tip (bottom tip 6) shows.</summary>
	public void on_join_req(team_join_reqs req)
	{
		for (int i = 0; i < _joinReqs.Count; i++)
		{
			if (_joinReqs[i].cid == req.cid)
				return;
		}
		_joinReqs.Add(req);
		ShowJoinReqs();
		GUIManager.MainGUIPanel.ShowBottomTip(6, true);
	}

	/// <summary>The requests waiting, on the team screen (its red point) and the request page.</summary>
	void ShowJoinReqs()
	{
		GUIManager.Teampanel.set_join_reqs(_joinReqs);
		GUIManager.Teampanel.setApplyRed(_joinReqs.Count > 0);
		UIToolApplyPanel page = UIToolTipManager.Instance.ToolApplyPanelTip;
		page.reqs = _joinReqs;
		if (page.gameObject.activeSelf)
			page.SetApplyData();
	}

	// ---- requests ----

	/// <summary>Creates a team, then runs cb once the server has made it.</summary>
	public void create_teamToCid(int cid, Action cb)
	{
		_createdCb = cb;
		NetworkManager.ClientHandle.Send(new c2s_create_team());
	}

	public void create_teamToLtpid(uint ltpid, uint ctop, uint diff)
	{
		c2s_create_team req = new c2s_create_team();
		req.ltpid = ltpid;
		req.diff = diff;
		NetworkManager.ClientHandle.Send(req);
	}

	public void invite_join_team(uint cid, string name)
	{
		c2s_invite_join_team req = new c2s_invite_join_team();
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void JoinTeam(Variant data)
	{
		c2s_join_ply_team req = new c2s_join_ply_team();
		req.cid = data["cid"]._uint;
		NetworkManager.ClientHandle.Send(req);
	}

	public void join_team_req(uint tid, uint ltpid, uint ctop, uint diff, bool showTip = true)
	{
		c2s_join_team req = new c2s_join_team();
		req.tid = tid;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>Answers a join request; the request is settled either way.</summary>
	public void cofirm_join_team_req(uint cid, bool agree)
	{
		for (int i = 0; i < _joinReqs.Count; i++)
		{
			if (_joinReqs[i].cid == cid)
			{
				_joinReqs.RemoveAt(i);
				break;
			}
		}
		ShowJoinReqs();
		c2s_cofirm_join_team_req req = new c2s_cofirm_join_team_req();
		req.cid = cid;
		req.agree = agree;
		NetworkManager.ClientHandle.Send(req);
	}

	public void change_team_leader(uint cid)
	{
		c2s_change_team_leader req = new c2s_change_team_leader();
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void kick_team_member(uint cid)
	{
		c2s_kick_team_member req = new c2s_kick_team_member();
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void leave_team()
	{
		c2s_leave_team req = new c2s_leave_team();
		NetworkManager.ClientHandle.Send(req);
	}

	public void msg_set_chuansong(uint cid)
	{
		c2s_teammate_pos req = new c2s_teammate_pos();
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void msg_set_dir_join(bool dirJoin)
	{
		CheckBoxInvStatus = dirJoin;
		c2s_set_dir_join req = new c2s_set_dir_join();
		req.dir_join = dirJoin;
		NetworkManager.ClientHandle.Send(req);
	}

	public void change_teamType(uint ltpid, uint ctop, uint diff)
	{
		c2s_change_team_type req = new c2s_change_team_type();
		req.ltpid = ltpid;
		req.ctop = ctop;
		req.diff = diff;
		NetworkManager.ClientHandle.Send(req);
	}

	public void publish_team(uint tp, uint ltpid, uint diff)
	{
		c2s_publish_team req = new c2s_publish_team();
		req.tp = tp;
		req.ltpid = ltpid;
		req.diff = diff;
		NetworkManager.ClientHandle.Send(req);
	}

	public void AskTeamCondition(uint ltpid, uint ctop, uint diff)
	{
		c2s_ask_lvl_condition req = new c2s_ask_lvl_condition();
		req.ltpid = ltpid;
		req.ctop = ctop;
		req.diff = diff;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>Starts the team's ready check to enter the level.</summary>
	public void AskEnterCondition(uint ltpid, uint ctop, uint diff)
	{
		c2s_team_ready req = new c2s_team_ready();
		req.tp = 1;
		req.ltpid = ltpid;
		req.diff = diff;
		NetworkManager.ClientHandle.Send(req);
	}

	public void AskTeamBack(bool agree, uint cid)
	{
		c2s_team_ready req = new c2s_team_ready();
		req.tp = agree ? 2u : 3u;
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void get_pubed_team()
	{
		c2s_get_pubed_team req = new c2s_get_pubed_team();
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>The latest invitation waiting: the HUD's team notice names its inviter (a tap there joins).</summary>
	public void ShowInviteTip()
	{
		if (_invites.Count == 0)
			return;
		s2c_invite_join_team last = _invites[_invites.Count - 1];
		_invites.Clear();
		UIToolTipManager.Instance.ShowMainGuiTeamTip(2, null, last);
	}

	/// <summary>The HUD's join request tip: the team notice counts the requests (a tap opens the request page).</summary>
	public void Add_join_req()
	{
		UIToolTipManager.Instance.ShowMainGuiTeamTip(1, _joinReqs);
	}
}
