using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The player's relations: friends (type 1), enemies (2) and the blocked (3), each list as the
/// server last sent it, and the players suggested as new friends.
/// </summary>
public class BuddyData
{
	private Dictionary<uint, List<msg_buddy>> _buddys = new Dictionary<uint, List<msg_buddy>>();
	private List<msg_buddy> _recommend = new List<msg_buddy>();

	public List<msg_buddy> getBuddyList(uint type)
	{
		List<msg_buddy> list;
		if (!_buddys.TryGetValue(type, out list))
		{
			list = new List<msg_buddy>();
			_buddys[type] = list;
		}
		return list;
	}

	public int getBuddyCnt(uint type)
	{
		return getBuddyList(type).Count;
	}

	public int getOLBuddyCnt(uint type)
	{
		List<msg_buddy> list = getBuddyList(type);
		int cnt = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].online != 0)
				cnt++;
		}
		return cnt;
	}

	public bool isBuddyInList(uint type, uint cid)
	{
		List<msg_buddy> list = getBuddyList(type);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].fcid == cid)
				return true;
		}
		return false;
	}

	public List<msg_buddy> getBecomeBuddyList()
	{
		return _recommend;
	}

	// ---- server state ----

	/// <summary>A whole list of one type, as the answer to c2sGetBuddy.</summary>
	public void set_buddys(uint type, List<msg_buddy> list)
	{
		_buddys[type] = list != null ? list : new List<msg_buddy>();
	}

	public void set_recommend(List<msg_buddy> list)
	{
		_recommend = list != null ? list : new List<msg_buddy>();
	}

	/// <summary>A player added to a list (a suggested player who became a friend leaves the suggestions).</summary>
	public void on_add_buddy(msg_buddy buddy)
	{
		uint type = buddy.type;
		rmv_local(type, buddy.fcid);
		getBuddyList(type).Add(buddy);
		if (type == 1)
		{
			for (int i = 0; i < _recommend.Count; i++)
			{
				if (_recommend[i].fcid == buddy.fcid)
				{
					_recommend.RemoveAt(i);
					break;
				}
			}
		}
	}

	public void on_rmv_buddy(uint type, uint cid)
	{
		rmv_local(type, cid);
	}

	private void rmv_local(uint type, uint cid)
	{
		List<msg_buddy> list = getBuddyList(type);
		for (int i = list.Count - 1; i >= 0; i--)
		{
			if (list[i].fcid == cid)
				list.RemoveAt(i);
		}
	}

	/// <summary>Which friends are online now.</summary>
	public void on_online(uint cid, bool online)
	{
		foreach (List<msg_buddy> list in _buddys.Values)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].fcid == cid)
					list[i].online = online ? 1u : 0u;
			}
		}
	}

	// ---- requests ----

	public void c2sGetBuddy(uint type)
	{
		c2s_get_buddy msg = new c2s_get_buddy();
		msg.type = type;
		NetworkManager.ClientHandle.Send(msg);
	}

	public void queryAllOnlineBuddy()
	{
		c2sGetBuddy(1);
	}

	public void GetRecommedBuddy()
	{
		c2s_get_recommend_buddy req = new c2s_get_recommend_buddy();
		NetworkManager.ClientHandle.Send(req);
	}

	public void add_buddy(uint cid, uint type)
	{
		c2s_add_buddy msg = new c2s_add_buddy();
		msg.cid = cid;
		msg.type = type;
		NetworkManager.ClientHandle.Send(msg);
	}

	public void rmv_buddy(uint cid, uint type)
	{
		c2s_rmv_buddy msg = new c2s_rmv_buddy();
		msg.cid = cid;
		msg.type = type;
		NetworkManager.ClientHandle.Send(msg);
	}
}
