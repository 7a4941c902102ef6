namespace NetSocket.Request
{
	/// <summary>
	/// c2s_ply_msg.subtp of XyClientEvtTp.MESSAGETP_CHANGE_LVLOT.
	/// </summary>
	public enum M_LEVEL_ADD_TM_SUBTP
	{
		LVLTMSubtpAddTm = 1,
	}
}
