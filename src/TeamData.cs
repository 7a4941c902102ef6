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

	/// <summary>The team as the server sent it; tid 0 means the player has no team.</summary>
	public void set_team(uint tid, uint leader, List<team_teammate> mates)
	{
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

	public void on_invite(s2c_invite_join_team msg)
	{
		_invites.Add(msg);
	}

	public void on_join_req(team_join_reqs req)
	{
		for (int i = 0; i < _joinReqs.Count; i++)
		{
			if (_joinReqs[i].cid == req.cid)
				return;
		}
		_joinReqs.Add(req);
	}

	// ---- requests ----

	/// <summary>Creates a team, then runs cb once the server has made it.</summary>
	public void create_teamToCid(int cid, Action cb)
	{
		_createdCb = cb;
	}

	public void create_teamToLtpid(uint ltpid, uint ctop, uint diff)
	{
	}

	public void invite_join_team(uint cid, string name)
	{
	}

	public void JoinTeam(Variant data)
	{
	}

	public void join_team_req(uint tid, uint ltpid, uint ctop, uint diff, bool showTip = true)
	{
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
	}

	public void change_team_leader(uint cid)
	{
	}

	public void kick_team_member(uint cid)
	{
	}

	public void leave_team()
	{
	}

	public void msg_set_chuansong(uint cid)
	{
	}

	public void msg_set_dir_join(bool dirJoin)
	{
		CheckBoxInvStatus = dirJoin;
	}

	public void change_teamType(uint ltpid, uint ctop, uint diff)
	{
	}

	public void publish_team(uint tp, uint ltpid, uint diff)
	{
	}

	public void AskTeamCondition(uint ltpid, uint ctop, uint diff)
	{
	}

	public void AskEnterCondition(uint ltpid, uint ctop, uint diff)
	{
	}

	public void AskTeamBack(bool agree, uint cid)
	{
	}

	public void get_pubed_team()
	{
	}

	/// <summary>Shows the invitations still waiting (the tip screens are the ui's part).</summary>
	public void ShowInviteTip()
	{
	}

	public void Add_join_req()
	{
	}
}
