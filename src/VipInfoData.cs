using System;
using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The player's membership (CROWN): asks the server for it, keeps the answer and tells whether
/// the player is a member and for how many more days.
/// </summary>
public class VipInfoData
{
	private vip_info _vipInfo;
	private Action<vip_info> _vipCb;
	private long _expireTm;
	private Dictionary<int, int> _ltpcnt = new Dictionary<int, int>();

	/// <summary>Whole days of membership left (0 when it ran out or there is none).</summary>
	public int expireDay
	{
		get
		{
			long left = _expireTm - NetSocket.Connection.cur_server_tm / 1000;
			return left > 0 ? (int)((left + 86399) / 86400) : 0;
		}
	}

	/// <summary>The extra entries a member gets for a level, 0 when none.</summary>
	public int getLtpcntByID(int ltpid)
	{
		int cnt;
		return _ltpcnt.TryGetValue(ltpid, out cnt) ? cnt : 0;
	}

	/// <summary>When the membership ends (server seconds) and the member's extra level entries.</summary>
	public void set_expire(long expireTm, Dictionary<int, int> ltpcnt)
	{
		_expireTm = expireTm;
		if (ltpcnt != null)
			_ltpcnt = ltpcnt;
	}

	/// <summary>Asks for the membership data (awdtp/lvl: the award claimed with it, 0 for none); cb gets the answer.</summary>
	public void getVipData(uint awdtp, uint lvl, Action<vip_info> cb)
	{
		_vipCb = cb;
		c2s_get_vip msg = new c2s_get_vip();
		msg.awdtp = awdtp;
		msg.lvl = lvl;
		NetworkManager.ClientHandle.Send(msg);
	}

	public void OnGetVipRes(s2c_get_vip_res msg)
	{
		if (msg.vip_data == null)
			return;
		_vipInfo = msg.vip_data;
		set_expire(_vipInfo.expire_tm, null);
		PlayerManager.characterInfo.vip = _vipInfo.vip;
		if (_vipCb != null)
		{
			Action<vip_info> cb = _vipCb;
			_vipCb = null;
			cb(_vipInfo);
		}
	}

	public bool isVip()
	{
		return PlayerManager.characterInfo.isVip;
	}

	public uint GetVIPlvl()
	{
		return PlayerManager.characterInfo.vip;
	}
}
