namespace NetSocket.Request
{
	/// <summary>
	/// c2s_ply_msg.tp values assigned straight to the int field.
	/// </summary>
	public static class XyClientEvtTp
	{
		/// <summary>Level time change (buying extra time); subtp is an M_LEVEL_ADD_TM_SUBTP.</summary>
		public const int MESSAGETP_CHANGE_LVLOT = 29;
	}
}
