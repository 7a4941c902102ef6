using System;
using NetSocket.Request;

/// <summary>
/// The player's membership (CROWN): asks the server for it, keeps the answer and tells whether
/// the player is a member and for how many more days.
/// </summary>
public class VipInfoData
{
	private vip_info _vipInfo;
	private Action<vip_info> _vipCb;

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
