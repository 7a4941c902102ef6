/// <summary>Where a pop tip message shows: middle of the screen, centre lines, right bottom, or a message box.</summary>
public enum PopTipMsgType
{
	SYSMSG_TYPE_MIDMSG,
	SYSMSG_TYPE_CENTER1,
	SYSMSG_TYPE_CENTER3,
	SYSMSG_TYPE_RB1,
	SYSMSG_TYPE_MSGBOX
}
